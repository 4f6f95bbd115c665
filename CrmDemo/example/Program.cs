/*
 * The first Update stores both new rows, so the City edit and the Delete that follow act on saved
 * rows and are what the second Update saves. Rows.Find needs the table's primary key. The reload
 * into a new data set shows what the database holds, not the cache.
 */
using System;
using System.Data;
using CrmDemo;

// Loads Company from crm_demo, adds, edits and deletes rows, saves the cached changes, and prints
// what the database then holds.
class Program {
    static void Main() {
        CrmDemoDataSet dataSet = new CrmDemoDataSet();
        dataSet.Company.Fill();
        Console.WriteLine("Loaded {0} companies", dataSet.Company.Rows.Count);

        // Starts at 1 for an empty table; ids 3 and 7 give 8.
        int id = 1;
        foreach (DataRow row in dataSet.Company)
            id = Math.Max(id, (int)row["CompanyID"] + 1);
        dataSet.Company.Rows.Add(id, "Northwind Software", null, "www.example.com", null, null, null, "Oslo");
        dataSet.Company.Rows.Add(id + 1, "Temporary Ltd");
        dataSet.Company.Update();

        dataSet.Company.Rows.Find(id)["City"] = "Bergen";
        dataSet.Company.Rows.Find(id + 1).Delete();
        Console.WriteLine("Saved {0} changes", dataSet.Company.Update());

        CrmDemoDataSet reloaded = new CrmDemoDataSet();
        reloaded.Company.Fill();
        foreach (DataRow row in reloaded.Company)
            Console.WriteLine("{0}: {1}, {2}", row["CompanyID"], row["CompanyName"], row["City"]);
    }
}
