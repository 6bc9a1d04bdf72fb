/*
 * Holds a battle's result: the victory flag, a results list, the replay string and both sides'
 * badge counts. ClearData resets each of these for reuse.
 */
using System.Collections.Generic;

public class BattleOutput
{
    public bool victory;
    public List<int> results = new List<int>();
    public string ReplayString;
    public int selfBadgeCount;
    public int enemyBadgeCount;

    public BattleOutput()
    {
    }

    public void ClearData()
    {
        victory = false;
        results.Clear();
        ReplayString = null;
        selfBadgeCount = 0;
        enemyBadgeCount = 0;
    }
}
