using System;
using System.Collections.Generic;

/// <summary>
/// The steps of a battle written down while it is recorded, and again while its replay plays: the two lists side by side
/// show where a replay went another way than the battle.
/// </summary>
[Serializable]
public class ReplayDebugger
{
    [Serializable]
    public class ReplayDebugItem
    {
        public int index;
        public string item;

        public ReplayDebugItem()
        {
        }

        public ReplayDebugItem(int index, string item)
        {
            this.index = index;
            this.item = item;
        }
    }

    public List<ReplayDebugItem> debugList = new List<ReplayDebugItem>();

    public void AddDebugItem(string item)
    {
        debugList.Add(new ReplayDebugItem(debugList.Count, item));
    }
}
