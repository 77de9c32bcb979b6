/*
 * Presents Act framework opportunities as a positioned table, with a second level for each
 * opportunity's products. A sub-record mode, switched by the "SubRecord" flag, redirects SetPos,
 * GetPos, the bool getter and the setters from the current opportunity to one of its products. In
 * that mode field names are resolved through the product descriptors instead of the opportunity
 * ones. SetPos must have made an opportunity current before sub-record mode is switched on,
 * because product positions index into that opportunity's Products. GetManager reports a manager's
 * user ID for the current opportunity.
 */
using Act.Framework;
using Act.Framework.Opportunities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Processes;
using Act.Framework.ComponentModel;
using SellazaAct7Lists;

// SellazaAct7OpportunityTable implementation...

internal partial class SellazaAct7OpportunityTable : SellazaAct7Table
{
    protected ListManager m_pOpportunities;
    protected Opportunity m_pOpportunity;
    protected OpportunityProduct m_pOpportunityProduct;

    /// <summary>
    /// While true, positioning and field access work on m_pOpportunityProduct instead of
    /// m_pOpportunity, and m_iOnSubRecord holds the product index.
    /// </summary>
    protected bool m_bSubRecord;
    protected int m_iOnSubRecord;

    protected bool m_bFilterCleared;
    protected ListManager m_pProducts;

    protected Contact m_pContact;
    /// <summary>
    /// Both names are cleared back to null by EditRecord.
    /// </summary>
    protected string m_sProcessName;
    protected string m_sStageName;

    protected string m_psSyncManagerId;

    public SellazaAct7OpportunityTable(ActFramework pActFW)
        : base(pActFW)
    {
        m_pOpportunity = null;
        m_pOpportunityProduct = null;
        m_pOpportunities = new ListManager(pActFW, 'O');
        m_bSubRecord = false;
        m_iOnSubRecord = 0;
        m_pContact = null;
        m_sProcessName = null;
        m_sStageName = null;
        m_bFilterCleared = false;
        m_psSyncManagerId = null;
        m_pProducts = null;
    }

    public SellazaAct7OpportunityTable()
    {
        m_pOpportunities = null;
        m_pOpportunity = null;
        m_pOpportunityProduct = null;
        m_bSubRecord = false;
        m_iOnSubRecord = 0;
        m_pContact = null;
        m_sProcessName = null;
        m_sStageName = null;
        m_bFilterCleared = false;
        m_psSyncManagerId = null;
        m_pProducts = null;
    }

    /// <summary>
    /// The type list is ignored; only the field name and direction reach the opportunity list.
    /// </summary>
    public override bool Sort(string sTypes, string sField, bool bAscending)
    {
        return Sort(sField, bAscending);
    }

    public bool Sort(string sField, bool bAscending)
    {
        return m_pOpportunities.Sort(sField, bAscending);
    }

    /// <summary>
    /// Reports the product index in sub-record mode, otherwise the opportunity index; the two are
    /// kept separately, so leaving sub-record mode brings back the opportunity position.
    /// </summary>
    public override int GetPos()
    {
        if (m_bSubRecord)
        {
            return m_iOnSubRecord;
        }
        else
        {
            return m_iDBPos;
        }
    }

    /// <summary>
    /// Makes the opportunity at iPos current or, while on a sub-record, the current opportunity's
    /// product at iPos; false outside the list.
    /// </summary>
    public override bool SetPos(int iPos)
    {
        if (m_bSubRecord)
        {
            // Product bounds come from the current opportunity's Products collection, not from the
            // opportunity list.
            if (iPos < 0 || iPos >= m_pOpportunity.Products.Count)
            {
                return false;
            }

            m_pOpportunityProduct = m_pOpportunity.Products[iPos];
            m_iOnSubRecord = iPos;

            return true;
        }

        if (iPos < 0 || iPos >= m_pOpportunities.GetCount())
        {
            return false;
        }

        m_pOpportunity = (Opportunity)m_pOpportunities.GetItem(iPos);
        m_iDBPos = iPos;

        return true;
    }

    /// <summary>
    /// "SubRecord" set true moves onto the current opportunity's first product (false, and it stays
    /// off, when there is none); set false it moves back to the opportunity.
    /// </summary>
    public override bool SetFlag(string sFlag, bool bValue)
    {
        if (sFlag != "SubRecord")
        {
            return base.SetFlag(sFlag, bValue);
        }

        // The flag is set before SetPos(0) so that call takes the product branch; if the
        // opportunity has no products, SetPos fails and the mode is switched back off.
        m_bSubRecord = bValue;
        if (bValue)
        {
            m_bSubRecord = SetPos(0);
        }

        // True when the requested state was reached: switching off always succeeds, while
        // switching on fails when there are zero products.
        return m_bSubRecord == bValue;
    }

    public override bool GetFieldAsBool(string sFieldName)
    {
        if (m_bSubRecord)
        {
            return GetProductFieldAsBool(sFieldName);
        }

        return InternalGetFieldAsBool(GetFieldDescriptor(sFieldName), m_pOpportunity);
    }

    /// <summary>
    /// Goes to the product setter while on a sub-record.
    /// </summary>
    public override bool SetField(string sFieldName, ref double dValue)
    {
        if (m_bSubRecord)
        {
            return SetProductField(sFieldName, ref dValue);
        }

        return InternalSetField(GetFieldDescriptor(sFieldName), m_pOpportunity, ref dValue);
    }

    public override bool SetField(string sFieldName, ref bool bValue)
    {
        if (m_bSubRecord)
        {
            return SetProductField(sFieldName, ref bValue);
        }

        return InternalSetField(GetFieldDescriptor(sFieldName), m_pOpportunity, ref bValue);
    }

    public override bool SetField(string sFieldName, ref int iValue)
    {
        if (m_bSubRecord)
        {
            return SetProductField(sFieldName, ref iValue);
        }

        return InternalSetField(GetFieldDescriptor(sFieldName), m_pOpportunity, ref iValue);
    }

    /// <summary>
    /// Clears the cached process and stage names; editing is always reported as allowed.
    /// </summary>
    public override bool EditRecord()
    {
        m_sProcessName = null;
        m_sStageName = null;

        return true;
    }

    /// <summary>
    /// Returns, as a string, the ID of a user whom the current opportunity reports as a manager, or
    /// an empty string when no user matches.
    /// </summary>
    public string GetManager()
    {
        int iCnt;
        int iLoop;

        string sManager = "";

        iCnt = m_pActFW.Users.Users.Length;
        // Every user is checked and later matches overwrite earlier ones, so with users A, B, C
        // where A and C are managers, the result is C's ID.
        for (iLoop = 0; iLoop < iCnt; iLoop++)
        {
            if (m_pOpportunity.IsManager(m_pActFW.Users.Users[iLoop]))
            {
                sManager = m_pActFW.Users.Users[iLoop].ID.ToString();
            }
        }

        return sManager;
    }

    protected DBFieldDescriptor GetFieldDescriptor(string sFieldName)
    {
        return m_pActFW.Opportunities.GetFieldDescriptor(sFieldName);
    }

    protected bool GetProductFieldAsBool(string sFieldName)
    {
        return InternalGetFieldAsBool(m_pActFW.Products.GetFieldDescriptor(sFieldName), m_pOpportunityProduct);
    }

    /// <summary>
    /// Generic so that the double, bool and int setters share one path through the product field
    /// descriptors and the current product.
    /// </summary>
    protected bool SetProductField<T>(string sFieldName, ref T pValue)
    {
        return InternalSetField(m_pActFW.Products.GetFieldDescriptor(sFieldName), m_pOpportunityProduct, ref pValue);
    }
}
