/// <summary>
/// Called once when the FAQ window closes.
/// </summary>
public delegate void FAQWindowDelegate();
