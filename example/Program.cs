/*
 * Builds a small in-memory framework, then drives each table against it and prints the results to
 * the console. It holds three companies with 40, 5 and 12 employees, one user, and one opportunity
 * with one product that the user manages. The company table is sorted ascending, walked, and
 * written at a position. The opportunity table is moved onto its product and asked for its
 * manager. Last, an activity split over types 1 and 2 is run for the coming week.
 */
using System;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Opportunities;

// Program implementation...

internal static class Program
{
    private static void Main()
    {
        ActFramework pActFW = new ActFramework();
        pActFW.Companies.FieldNames.Add("Employees");
        // Price is registered on the product field list, the list a write is resolved against once
        // the opportunity table is on its products.
        pActFW.Products.FieldNames.Add("Price");
        foreach (int iEmployees in new[] { 40, 5, 12 })
        {
            Company pCompany = new Company();
            pCompany.Fields["Employees"] = iEmployees;
            pActFW.Companies.Records.Add(pCompany);
        }
        pActFW.Users.Users = new[] { new User() };
        Opportunity pOpportunity = new Opportunity();
        pOpportunity.Products.Add(new OpportunityProduct());
        pOpportunity.Managers.Add(pActFW.Users.Users[0]);
        pActFW.Opportunities.Records.Add(pOpportunity);

        SellazaAct7CompanyTable pCompanies = new SellazaAct7CompanyTable(pActFW);
        Console.WriteLine("Sort by Employees: " + pCompanies.Sort("", "Employees", true));
        // SetPos returning false ends the walk, so every position is visited without asking for a
        // count; after the ascending sort this prints 5, 12, 40.
        for (int iPos = 0; pCompanies.SetPos(iPos); iPos++)
        {
            Console.WriteLine("  " + iPos + ": " + pCompanies.GetFieldAsInt("Employees"));
        }
        int iValue = 13;
        // Position 1 holds the 12-employee company, so the write replaces 12 with 13.
        pCompanies.SetPos(1);
        Console.WriteLine("Employees = 13 at 1: " + pCompanies.SetField("Employees", ref iValue) + ", reads " + pCompanies.GetFieldAsInt("Employees"));

        SellazaAct7OpportunityTable pOpportunities = new SellazaAct7OpportunityTable(pActFW);
        double dPrice = 99.5;
        pOpportunities.SetPos(0);
        Console.WriteLine("Onto the product: " + pOpportunities.SetFlag("SubRecord", true));
        Console.WriteLine("Price = 99.5: " + pOpportunities.SetField("Price", ref dPrice) + ", product holds " + pOpportunity.Products[0].Fields["Price"]);
        // Gives the user's ID as text, since that user manages the opportunity at position 0.
        Console.WriteLine("Manager: " + pOpportunities.GetManager());

        // Built only for its effect: it appends one line per comma-separated type to the log file.
        new SellazaActivityListSplit(null, null, "1,2", null, pActFW, DateTime.Today, DateTime.Today.AddDays(7));
        Console.WriteLine("Activity split over types 1,2 logged to " + SellazaLog.m_sLogFile);
    }
}
