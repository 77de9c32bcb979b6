/*
 * Presents Act framework companies as a positioned table. The constructor builds a ListManager for
 * the companies, and SetPos makes one of them current. Every typed field getter and setter then
 * works on that current company. Each one first turns the field name into a descriptor through the
 * framework's company manager, then hands off to the shared base-class helpers.
 */
using System;
using Act.Framework;
using Act.Framework.Companies;
using Act.Data;
using SellazaAct7Lists;

// SellazaAct7CompanyTable implementation...

internal partial class SellazaAct7CompanyTable : SellazaAct7Table
{
    /// <summary>
    /// Source that positions index into; null when the table is built with the parameterless
    /// constructor.
    /// </summary>
    protected ListManager m_pCompanies;
    /// <summary>
    /// Current company, changed only by a successful SetPos; before the first one, field access
    /// passes null to the base helpers.
    /// </summary>
    protected Company m_pCompany;

    public SellazaAct7CompanyTable(ActFramework pActFW) : base(pActFW)
    {
        m_pCompany = null;
        m_pCompanies = new ListManager(pActFW, 'Y');
    }

    public SellazaAct7CompanyTable()
    {
        m_pCompanies = null;
        m_pCompany = null;
    }

    /// <summary>
    /// The type list is ignored; only the field name and direction reach the company list.
    /// </summary>
    public override bool Sort(string sTypes, string sField, bool bAscending)
    {
        return Sort(sField, bAscending);
    }

    public bool Sort(string sField, bool bAscending)
    {
        return m_pCompanies.Sort(sField, bAscending);
    }

    /// <summary>
    /// Returns the last position that SetPos accepted.
    /// </summary>
    public override int GetPos()
    {
        return m_iDBPos;
    }

    /// <summary>
    /// Makes the company at iPos current; false outside the list.
    /// </summary>
    public override bool SetPos(int iPos)
    {
        // The bounds check uses the live list count, so with 3 companies only 0 to 2 are accepted;
        // on failure neither the current company nor m_iDBPos changes.
        if (iPos < 0 || iPos >= m_pCompanies.GetCount())
        {
            return false;
        }

        m_pCompany = (Company)m_pCompanies.GetItem(iPos);
        m_iDBPos = iPos;

        return true;
    }

    public override DateTime GetFieldAsDate(string sFieldName)
    {
        return InternalGetFieldAsDate(GetFieldDescriptor(sFieldName), m_pCompany);
    }

    public override int GetFieldAsInt(string sFieldName)
    {
        return InternalGetFieldAsInt(GetFieldDescriptor(sFieldName), m_pCompany);
    }

    public override bool GetFieldAsBool(string sFieldName)
    {
        return InternalGetFieldAsBool(GetFieldDescriptor(sFieldName), m_pCompany);
    }

    public override bool SetField(string sFieldName, ref double dValue)
    {
        return InternalSetField(GetFieldDescriptor(sFieldName), m_pCompany, ref dValue);
    }

    public override bool SetField(string sFieldName, ref bool bValue)
    {
        return InternalSetField(GetFieldDescriptor(sFieldName), m_pCompany, ref bValue);
    }

    public override bool SetField(string sFieldName, ref int iValue)
    {
        return InternalSetField(GetFieldDescriptor(sFieldName), m_pCompany, ref iValue);
    }

    public override bool SetField(string sFieldName, ref DateTime dValue)
    {
        return InternalSetField(GetFieldDescriptor(sFieldName), m_pCompany, ref dValue);
    }

    /// <summary>
    /// No preparation is done here; editing is always reported as allowed.
    /// </summary>
    public override bool EditRecord()
    {
        return true;
    }

    public override bool SetFlag(string sFlag, bool bValue)
    {
        return base.SetFlag(sFlag, bValue);
    }

    /// <summary>
    /// Every getter and setter in this class resolves its field name through the framework's
    /// company field descriptors here.
    /// </summary>
    protected DBFieldDescriptor GetFieldDescriptor(string sFieldName)
    {
        return m_pActFW.Companies.GetFieldDescriptor(sFieldName);
    }
}
