using System;
using Act.Framework;

// SellazaAct7Table implementation...

/// <summary>
/// Base of the company and opportunity tables: a list position over the framework's records.
/// </summary>
internal abstract class SellazaAct7Table
{
    protected ActFramework m_pActFW;
    protected int m_iDBPos;

    protected SellazaAct7Table(ActFramework pActFW)
    {
        m_pActFW = pActFW;
        m_iDBPos = 0;
    }

    protected SellazaAct7Table()
    {
        m_pActFW = null;
        m_iDBPos = 0;
    }

    public abstract bool Sort(string sTypes, string sField, bool bAscending);
    public abstract int GetPos();
    public abstract bool SetPos(int iPos);
    public abstract bool GetFieldAsBool(string sFieldName);
    public abstract bool SetField(string sFieldName, ref double dValue);
    public abstract bool SetField(string sFieldName, ref bool bValue);
    public abstract bool SetField(string sFieldName, ref int iValue);
    public abstract bool EditRecord();

    public virtual DateTime GetFieldAsDate(string sFieldName)
    {
        return DateTime.MinValue;
    }

    public virtual int GetFieldAsInt(string sFieldName)
    {
        return 0;
    }

    public virtual bool SetField(string sFieldName, ref DateTime dValue)
    {
        return false;
    }

    /// <summary>
    /// No flag is known at this level.
    /// </summary>
    public virtual bool SetFlag(string sFlag, bool bValue)
    {
        return false;
    }

    protected DateTime InternalGetFieldAsDate(DBFieldDescriptor pDescriptor, Record pRecord)
    {
        return InternalGetField<DateTime>(pDescriptor, pRecord);
    }

    protected int InternalGetFieldAsInt(DBFieldDescriptor pDescriptor, Record pRecord)
    {
        return InternalGetField<int>(pDescriptor, pRecord);
    }

    protected bool InternalGetFieldAsBool(DBFieldDescriptor pDescriptor, Record pRecord)
    {
        return InternalGetField<bool>(pDescriptor, pRecord);
    }

    /// <summary>
    /// A null descriptor (a field name that does not resolve) and an empty field give the empty value.
    /// </summary>
    private T InternalGetField<T>(DBFieldDescriptor pDescriptor, Record pRecord)
    {
        object pValue = pDescriptor == null ? null : pDescriptor.GetValue(pRecord);

        return pValue == null ? default(T) : (T)Convert.ChangeType(pValue, typeof(T));
    }

    /// <summary>
    /// Gives false, writing nothing, for a null descriptor.
    /// </summary>
    protected bool InternalSetField<T>(DBFieldDescriptor pDescriptor, Record pRecord, ref T pValue)
    {
        if (pDescriptor == null)
        {
            return false;
        }

        pDescriptor.SetValue(pRecord, pValue);

        return true;
    }
}
