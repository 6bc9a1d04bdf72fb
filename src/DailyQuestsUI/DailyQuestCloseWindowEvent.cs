/// <summary>
/// Closes the daily quests window from one of its cells.
/// </summary>
public delegate void DailyQuestCloseWindowEvent();
