/*
 * Checks the company and opportunity tables and the activity split against a fixture that the
 * constructor builds in memory. xUnit makes a new instance for each test, so writes made in one
 * test never reach another. The tests cover typed reads and writes at a position, sorting by a
 * field, moving onto an opportunity's products with the SubRecord flag, finding a manager, and the
 * log lines that the activity split writes.
 */
using System;
using System.IO;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Opportunities;
using Xunit;

// TableTests implementation...

/// <summary>
/// Companies with 3, 50 and 7 employees; an open opportunity with two products and a closed one
/// with none.
/// </summary>
public class TableTests
{
    private ActFramework m_pActFW = new ActFramework();
    /// <summary>
    /// Kept in a field so a test can inspect the records that the table wrote to; it sits at
    /// position 0 of the opportunity list.
    /// </summary>
    private Opportunity m_pOpportunity = new Opportunity();

    public TableTests()
    {
        // Only these names resolve through GetFieldDescriptor; any other name gives a null
        // descriptor, so writes such as "Unknown" or "Employees" on opportunities return false.
        m_pActFW.Companies.FieldNames.AddRange(new[] { "Employees", "Revenue", "Active", "Founded" });
        m_pActFW.Opportunities.FieldNames.AddRange(new[] { "Amount", "Closed", "Stage" });
        m_pActFW.Products.FieldNames.AddRange(new[] { "Price", "Taxable" });
        foreach (int iEmployees in new[] { 3, 50, 7 })
        {
            Company pCompany = new Company();
            pCompany.Fields["Employees"] = iEmployees;
            m_pActFW.Companies.Records.Add(pCompany);
        }
        m_pOpportunity.Products.Add(new OpportunityProduct());
        m_pOpportunity.Products.Add(new OpportunityProduct());
        Opportunity pClosed = new Opportunity();
        // Only the second opportunity has Closed; the first has no value, which reads back as
        // false through default(T).
        pClosed.Fields["Closed"] = true;
        m_pActFW.Opportunities.Records.AddRange(new[] { m_pOpportunity, pClosed });
    }

    [Fact]
    public void CompanyFieldsAreWrittenAndReadAtAPosition()
    {
        SellazaAct7CompanyTable pTable = new SellazaAct7CompanyTable(m_pActFW);
        int iValue = 120;
        double dValue = 2.5;
        bool bValue = true;
        DateTime dtValue = new DateTime(2020, 5, 1);

        // Position 1 is the 50-employee company.
        Assert.True(pTable.SetPos(1));
        Assert.True(pTable.SetField("Employees", ref iValue));
        Assert.True(pTable.SetField("Revenue", ref dValue));
        Assert.True(pTable.SetField("Active", ref bValue));
        Assert.True(pTable.SetField("Founded", ref dtValue));
        Assert.Equal(120, pTable.GetFieldAsInt("Employees"));
        // Read from the record itself because the table has no double getter; the boxed value is
        // the double 2.5.
        Assert.Equal(2.5, m_pActFW.Companies.Records[1].Fields["Revenue"]);
        Assert.True(pTable.GetFieldAsBool("Active"));
        Assert.Equal(dtValue, pTable.GetFieldAsDate("Founded"));

        Assert.True(pTable.SetPos(0));
        Assert.Equal(3, pTable.GetFieldAsInt("Employees"));
        // Active was never set at position 0, so the null value gives default(bool).
        Assert.False(pTable.GetFieldAsBool("Active"));
        Assert.False(pTable.SetField("Unknown", ref iValue));
        // Three companies make 0 to 2 the valid positions.
        Assert.False(pTable.SetPos(3));
    }

    [Fact]
    public void SortOrdersTheListsByAField()
    {
        SellazaAct7CompanyTable pCompanies = new SellazaAct7CompanyTable(m_pActFW);
        SellazaAct7OpportunityTable pOpportunities = new SellazaAct7OpportunityTable(m_pActFW);

        // Descending gives 50, 7, 3, so position 2 holds 3.
        Assert.True(pCompanies.Sort("", "Employees", false));
        Assert.True(pCompanies.SetPos(2));
        Assert.Equal(2, pCompanies.GetPos());
        Assert.Equal(3, pCompanies.GetFieldAsInt("Employees"));
        Assert.True(pCompanies.Sort("", "Employees", true));
        // The failed sort leaves the ascending order 3, 7, 50 from the line above, so position 2
        // then holds 50.
        Assert.False(pCompanies.Sort("", "Unknown", false));
        pCompanies.SetPos(2);
        Assert.Equal(50, pCompanies.GetFieldAsInt("Employees"));

        // Descending by Closed is expected to put the closed opportunity first, and ascending the
        // open one with no value.
        Assert.True(pOpportunities.Sort("", "Closed", false));
        pOpportunities.SetPos(0);
        Assert.True(pOpportunities.GetFieldAsBool("Closed"));
        Assert.True(pOpportunities.Sort("", "Closed", true));
        pOpportunities.SetPos(0);
        Assert.False(pOpportunities.GetFieldAsBool("Closed"));
        // Employees is a company field, not one of the opportunity names.
        Assert.False(pOpportunities.Sort("", "Employees", true));
    }

    [Fact]
    public void OpportunityFieldsAreWrittenOnTheOpportunity()
    {
        SellazaAct7OpportunityTable pTable = new SellazaAct7OpportunityTable(m_pActFW);
        double dValue = 900.5;
        bool bValue = true;
        int iValue = 2;

        Assert.True(pTable.SetPos(0));
        Assert.True(pTable.SetField("Amount", ref dValue));
        Assert.True(pTable.SetField("Closed", ref bValue));
        Assert.True(pTable.SetField("Stage", ref iValue));
        Assert.Equal(900.5, m_pOpportunity.Fields["Amount"]);
        Assert.Equal(2, m_pOpportunity.Fields["Stage"]);
        Assert.True(pTable.GetFieldAsBool("Closed"));
        Assert.False(pTable.SetField("Employees", ref iValue));
        Assert.True(pTable.EditRecord());
    }

    [Fact]
    public void SubRecordFlagMovesOntoTheProducts()
    {
        SellazaAct7OpportunityTable pTable = new SellazaAct7OpportunityTable(m_pActFW);
        double dPrice = 9.5;
        bool bTaxable = true;

        pTable.SetPos(0);
        // At position 0 the flag moves the positions onto that opportunity's two products.
        Assert.True(pTable.SetFlag("SubRecord", true));
        Assert.True(pTable.SetPos(1));
        Assert.Equal(1, pTable.GetPos());
        Assert.True(pTable.SetField("Price", ref dPrice));
        Assert.True(pTable.SetField("Taxable", ref bTaxable));
        Assert.True(pTable.GetFieldAsBool("Taxable"));
        Assert.Equal(9.5, m_pOpportunity.Products[1].Fields["Price"]);
        // The product writes left the opportunity's own fields empty.
        Assert.Empty(m_pOpportunity.Fields);
        Assert.False(pTable.SetPos(2));

        // Clearing the flag returns to the opportunity list at position 0, even though the product
        // position was 1.
        Assert.True(pTable.SetFlag("SubRecord", false));
        Assert.Equal(0, pTable.GetPos());
        Assert.True(pTable.SetPos(1));
        // The closed opportunity has no products, so the flag is refused and the table stays on
        // it, where Closed reads true.
        Assert.False(pTable.SetFlag("SubRecord", true));
        Assert.True(pTable.GetFieldAsBool("Closed"));
        // The company table knows no flags, so the base SetFlag gives false.
        Assert.False(new SellazaAct7CompanyTable(m_pActFW).SetFlag("SubRecord", true));
    }

    [Fact]
    public void GetManagerGivesTheLastManagingUser()
    {
        SellazaAct7OpportunityTable pTable = new SellazaAct7OpportunityTable(m_pActFW);
        // Of three users, the first two manage the opportunity; the expected ID is the later of
        // those two.
        m_pActFW.Users.Users = new[] { new User(), new User(), new User() };
        m_pOpportunity.Managers.AddRange(new[] { m_pActFW.Users.Users[0], m_pActFW.Users.Users[1] });

        pTable.SetPos(0);
        Assert.Equal(m_pActFW.Users.Users[1].ID.ToString(), pTable.GetManager());
        pTable.SetPos(1);
        // The closed opportunity has no managers, which gives an empty string.
        Assert.Equal("", pTable.GetManager());
    }

    [Fact]
    public void ActivitySplitLogsOneListItemPerType()
    {
        DateTime dtStart = new DateTime(2026, 1, 1);
        DateTime dtEnd = new DateTime(2026, 3, 31);
        // File.Delete does nothing if the file is absent; clearing it makes the line count belong
        // to this test alone.
        File.Delete(SellazaLog.m_sLogFile);

        new SellazaActivityListSplit(null, null, "", null, m_pActFW, dtStart, dtEnd);
        // An empty type list writes nothing, so the log file is never created.
        Assert.False(File.Exists(SellazaLog.m_sLogFile));
        new SellazaActivityListSplit(null, null, "4,7", null, m_pActFW, dtStart, dtEnd);
        string[] aLines = File.ReadAllLines(SellazaLog.m_sLogFile);
        Assert.Equal(2, aLines.Length);
        // Each line starts with the time stamp from SellazaLogWrite, and the dates are
        // concatenated with their default ToString.
        Assert.EndsWith("Adding list item: 4, Min = " + dtStart + ", Max = " + dtEnd, aLines[0]);
        Assert.Contains("item: 7,", aLines[1]);
    }
}
