using System;
using System.Collections.Generic;

// Stand-in for the Act.Framework CRM host library, which no registry serves: records held in
// memory, with only the members that the tables, their tests and the example call.

namespace Act.Framework
{
    public class ActFramework
    {
        public RecordManager Companies = new RecordManager();
        public RecordManager Opportunities = new RecordManager();
        public RecordManager Products = new RecordManager();
        public UserManager Users = new UserManager();
    }

    public class RecordManager
    {
        public List<string> FieldNames = new List<string>();
        public List<Record> Records = new List<Record>();

        /// <summary>
        /// Null for a name that is not one of FieldNames.
        /// </summary>
        public DBFieldDescriptor GetFieldDescriptor(string sName)
        {
            return FieldNames.Contains(sName) ? new DBFieldDescriptor(sName) : null;
        }
    }

    /// <summary>
    /// Field values by name; a field never set is null.
    /// </summary>
    public class Record
    {
        public Dictionary<string, object> Fields = new Dictionary<string, object>();
    }

    public class DBFieldDescriptor
    {
        private string m_sName;

        public DBFieldDescriptor(string sName)
        {
            m_sName = sName;
        }

        public object GetValue(Record pRecord)
        {
            return pRecord.Fields.GetValueOrDefault(m_sName);
        }

        public void SetValue(Record pRecord, object pValue)
        {
            pRecord.Fields[m_sName] = pValue;
        }
    }

    public class UserManager
    {
        public User[] Users = new User[0];
    }

    public class User
    {
        public Guid ID = Guid.NewGuid();
    }
}

namespace Act.Framework.Companies
{
    public class Company : Act.Framework.Record
    {
    }
}

namespace Act.Framework.Opportunities
{
    public class Opportunity : Act.Framework.Record
    {
        public List<Act.Framework.User> Managers = new List<Act.Framework.User>();
        public List<OpportunityProduct> Products = new List<OpportunityProduct>();

        public bool IsManager(Act.Framework.User pUser)
        {
            return Managers.Contains(pUser);
        }
    }

    public class OpportunityProduct : Act.Framework.Record
    {
    }
}

namespace Act.Framework.Contacts
{
    public class Contact : Act.Framework.Record
    {
    }
}

namespace Act.Framework.Activities
{
    public interface IFilterCriteria
    {
    }

    public class ActivitySortCriteria
    {
    }
}

namespace Act.Data { }
namespace Act.Framework.Processes { }
namespace Act.Framework.ComponentModel { }
