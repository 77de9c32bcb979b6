/*
 * Builds a list of activity query items, one per activity type, each spanning a shared date range.
 * The constructor stores the filter, sort, list manager, framework and range. It then splits the
 * comma-separated type string into SellazaListItem entries, logging each one as it is added.
 * SellazaListItem is a plain holder of a type ID with its start and end dates.
 */
using System;
using Act.Framework;
using Act.Framework.Activities;
using SellazaAct7Lists;

// SellazaActivityListSplit implementation...

internal partial class SellazaActivityListSplit
{
    protected IFilterCriteria[] m_pFilter;
    protected string m_sTypes;
    protected ActivitySortCriteria m_pSort;
    protected ListManager m_pList;
    protected System.Collections.ArrayList m_aList;
    protected ActFramework m_pActFW;

    protected DateTime m_dtStart;
    protected DateTime m_dtEnd;

    public SellazaActivityListSplit(IFilterCriteria[] pFilter, ActivitySortCriteria pSort, string sTypes, ListManager pList, ActFramework pActFW, DateTime dtStart, DateTime dtEnd)
    {
        m_pFilter = pFilter;
        m_sTypes = sTypes;
        m_pSort = pSort;
        m_pList = pList;
        // Holds SellazaListItem entries, one per activity type and date range added.
        m_aList = new System.Collections.ArrayList();
        m_pActFW = pActFW;

        m_dtStart = dtStart;
        m_dtEnd = dtEnd;

        // Runs last because it reads m_sTypes, m_dtStart and m_dtEnd, which are set above.
        CreateBaseListItems();
    }

    /// <summary>
    /// Adds one list item over the whole date range for each comma-separated activity type ID in
    /// m_sTypes; an empty string adds none.
    /// </summary>
    protected void CreateBaseListItems()
    {
        // "3,,7" yields items for 3 and 7; int.Parse throws FormatException on a non-numeric entry
        // such as "x".
        foreach (string sType in m_sTypes.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            AddListItem(int.Parse(sType), m_dtStart, m_dtEnd);
        }
    }

    protected void AddListItem(int iActivityTypeId, DateTime dtStart, DateTime dtEnd)
    {
        // The log line is written before the item is added, so every added item has a matching
        // entry.
        SellazaLog.SellazaLogWrite("Adding list item: " + iActivityTypeId.ToString() + ", Min = " + dtStart.ToString() + ", Max = " + dtEnd.ToString());

        m_aList.Add(new SellazaListItem(iActivityTypeId, dtStart, dtEnd));
    }

    /// <summary>
    /// Only suppresses finalization; no resources are released here.
    /// </summary>
    public void Dispose()
    {
        System.GC.SuppressFinalize(this);
    }
}

internal class SellazaListItem
{
    public int m_iActivityTypeId;
    public DateTime m_dtStart;
    public DateTime m_dtEnd;

    public SellazaListItem(int iActivityTypeId, DateTime dtStart, DateTime dtEnd)
    {
        m_iActivityTypeId = iActivityTypeId;
        m_dtStart = dtStart;
        m_dtEnd = dtEnd;
    }

    /// <summary>
    /// Only suppresses finalization; the item holds plain values.
    /// </summary>
    public void Dispose()
    {
        System.GC.SuppressFinalize(this);
    }
}
