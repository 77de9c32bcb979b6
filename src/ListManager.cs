using System.Collections.Generic;
using System.Linq;
using Act.Framework;

// ListManager implementation...

namespace SellazaAct7Lists
{
    /// <summary>
    /// A copy, in list order, of the framework's records of one type code: 'Y' companies,
    /// 'O' opportunities.
    /// </summary>
    internal class ListManager
    {
        protected RecordManager m_pRecords;
        protected List<Record> m_aItems;

        public ListManager(ActFramework pActFW, char cType)
        {
            m_pRecords = cType == 'Y' ? pActFW.Companies : pActFW.Opportunities;
            m_aItems = new List<Record>(m_pRecords.Records);
        }

        public int GetCount()
        {
            return m_aItems.Count;
        }

        public Record GetItem(int iPos)
        {
            return m_aItems[iPos];
        }

        /// <summary>
        /// Reorders the list by the field's value; false, order unchanged, when the field does not
        /// resolve.
        /// </summary>
        public bool Sort(string sField, bool bAscending)
        {
            DBFieldDescriptor pDescriptor = m_pRecords.GetFieldDescriptor(sField);

            if (pDescriptor == null)
            {
                return false;
            }

            m_aItems = bAscending ? m_aItems.OrderBy(pDescriptor.GetValue).ToList() : m_aItems.OrderByDescending(pDescriptor.GetValue).ToList();

            return true;
        }
    }
}
