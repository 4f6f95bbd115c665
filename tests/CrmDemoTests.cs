/*
 * Checks that the typed CrmDemoDataSet works against a PostgreSQL database: it loads the Company,
 * Orders and Person Contact tables, writes cached inserts, edits and deletes back, refuses to
 * overwrite rows changed since loading, and rejects bad rows in memory. xUnit builds a new
 * instance of the class for each test, so the constructor runs before every fact. It points
 * CRM_DEMO_CONNECTION at the test database, hands the text of crm_demo.sql to TestDatabase.Create,
 * and seeds two companies, one contact and one order. Each test loads through Load, then checks
 * both the DataSet and the rows read back through TestDatabase.Scalar.
 */
using System;
using System.Data;
using System.IO;
using CrmDemo;
using Xunit;

namespace Tests
{
  public class CrmDemoTests
  {
    const string Db = "crm_demo";

    public CrmDemoTests()
    {
      Environment.SetEnvironmentVariable("CRM_DEMO_CONNECTION", TestDatabase.ConnectionString(Db));
      TestDatabase.Create(Db, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "crm_demo.sql")));
      TestDatabase.Execute(Db, @"
INSERT INTO ""Company"" (""CompanyID"", ""CompanyName"", ""City"") VALUES (1, 'Alpha', 'Oslo'), (2, 'Beta', NULL);
INSERT INTO ""Person Contact"" (""ContactID"", ""FirstName"", ""LastName"", ""CompanyID"") VALUES (10, 'Ann', 'Lee', 1);
INSERT INTO ""Orders"" (""OrderID"", ""CompanyID"", ""ContactID"", ""OrderDate"", ""Freight"", ""Discount"")
  VALUES (100, 1, 10, '2026-03-04', 12.50, NULL);");
    }

    /// <summary>
    /// Each table is filled on its own through its select command, so all three seeded tables are
    /// in memory before a test changes anything.
    /// </summary>
    static CrmDemoDataSet Load()
    {
      CrmDemoDataSet dataSet = new CrmDemoDataSet();
      dataSet.Company.Fill();
      dataSet.Orders.Fill();
      dataSet.Person_Contact.Fill();
      return dataSet;
    }

    [Fact]
    public void LoadsEachTable()
    {
      CrmDemoDataSet dataSet = Load();
      Assert.Equal(2, dataSet.Company.Rows.Count);
      // Rows.Find needs a primary key on the table, so these lookups also show that the keys are
      // set up; company 2's null City arrives as DBNull.Value, not null.
      DataRow company = dataSet.Company.Rows.Find(1);
      Assert.Equal("Alpha", company["CompanyName"]);
      Assert.Equal(DBNull.Value, dataSet.Company.Rows.Find(2)["City"]);
      DataRow order = dataSet.Orders.Rows.Find(100);
      // The date column comes back as a DateTime at midnight, which is the reader's DateOnly
      // conversion at work; 12.50 from numeric equals 12.50m as a decimal.
      Assert.Equal(new DateTime(2026, 3, 4), order["OrderDate"]);
      Assert.Equal(12.50m, order["Freight"]);
      Assert.Equal("Person Contact", dataSet.Person_Contact.TableName);
      Assert.Equal("Lee", dataSet.Person_Contact.Rows.Find(10)["LastName"]);
      int enumerated = 0;
      // DataTable itself is not enumerable, so this foreach compiles only because the typed table
      // supplies its own enumerator; it must yield both company rows.
      foreach (DataRow row in dataSet.Company)
        enumerated++;
      Assert.Equal(2, enumerated);
    }

    [Fact]
    public void WritesInsertedEditedAndDeletedRowsOfEachTable()
    {
      CrmDemoDataSet dataSet = Load();
      // Pending changes are Company with one insert, one edit and one delete (3); Orders with
      // insert 101 and edit 100 (2); Person Contact with insert 11 and delete 10 (2). These give
      // the counts that Update returns below.
      dataSet.Company.Rows.Add(3, "Gamma");
      dataSet.Company.Rows.Find(1)["City"] = "Bergen";
      dataSet.Company.Rows.Find(2).Delete();
      dataSet.Orders.Rows.Add(101, 3, null, new DateTime(2026, 5, 6), 7.25m, null, null, 0.15m);
      dataSet.Orders.Rows.Find(100)["Freight"] = 99.99m;
      dataSet.Person_Contact.Rows.Add(11, "Ms", "Eve");
      dataSet.Person_Contact.Rows.Find(10).Delete();

      // Company is written first, so company 3 is already in the database when order 101, which
      // names it, is inserted.
      Assert.Equal(3, dataSet.Company.Update());
      Assert.Equal(2, dataSet.Orders.Update());
      Assert.Equal(2, dataSet.Person_Contact.Update());

      Assert.Equal("Bergen", TestDatabase.Scalar(Db, "SELECT \"City\" FROM \"Company\" WHERE \"CompanyID\" = 1"));
      // "1,3": company 2 was deleted and company 3 inserted. The DateTime written for order 101
      // reads back as the date text 2026-05-06, and only Eve is left after Ann's row is deleted.
      Assert.Equal("1,3", TestDatabase.Scalar(Db, "SELECT string_agg(\"CompanyID\"::text, ',' ORDER BY 1) FROM \"Company\""));
      Assert.Equal(99.99m, TestDatabase.Scalar(Db, "SELECT \"Freight\" FROM \"Orders\" WHERE \"OrderID\" = 100"));
      Assert.Equal("2026-05-06", TestDatabase.Scalar(Db, "SELECT \"OrderDate\"::text FROM \"Orders\" WHERE \"OrderID\" = 101"));
      Assert.Equal("Eve", TestDatabase.Scalar(Db, "SELECT string_agg(\"FirstName\", ',') FROM \"Person Contact\""));
      // DbDataAdapter.Update accepts the changes of each row it writes, so nothing is pending
      // afterwards and GetChanges gives null.
      Assert.Null(dataSet.GetChanges());
    }

    [Fact]
    public void RowChangedInTheDatabaseSinceLoadingIsNotOverwritten()
    {
      CrmDemoDataSet dataSet = Load();
      // These edits change rows behind the loaded set. An update or delete that matches no row
      // because an original value differs makes DbDataAdapter throw DBConcurrencyException.
      TestDatabase.Execute(Db, "UPDATE \"Company\" SET \"CompanyName\" = 'Changed' WHERE \"CompanyID\" = 1");
      TestDatabase.Execute(Db, "UPDATE \"Orders\" SET \"Discount\" = 0.5 WHERE \"OrderID\" = 100");

      dataSet.Company.Rows.Find(1)["City"] = "Bergen";
      Assert.Throws<DBConcurrencyException>(() => dataSet.Company.Update());
      Assert.Equal("Oslo", TestDatabase.Scalar(Db, "SELECT \"City\" FROM \"Company\" WHERE \"CompanyID\" = 1"));

      // Order 100 was loaded with a NULL Discount that is now 0.5, so the delete matches nothing.
      // This shows the delete also compares that nullable column, and the order count stays 1.
      dataSet.Orders.Rows.Find(100).Delete();
      Assert.Throws<DBConcurrencyException>(() => dataSet.Orders.Update());
      Assert.Equal(1L, TestDatabase.Scalar(Db, "SELECT count(*) FROM \"Orders\""));
    }

    [Fact]
    public void RowWithNullOriginalValueStillMatches()
    {
      CrmDemoDataSet dataSet = Load();
      // Beta's original City is NULL, and in SQL "= NULL" is never true. The update writing
      // exactly one row therefore shows that a null original value is compared as matching.
      dataSet.Company.Rows.Find(2)["City"] = "Rome";
      Assert.Equal(1, dataSet.Company.Update());
      Assert.Equal("Rome", TestDatabase.Scalar(Db, "SELECT \"City\" FROM \"Company\" WHERE \"CompanyID\" = 2"));
    }

    [Fact]
    public void DuplicateKeyOrMissingRequiredValueIsRefusedInMemory()
    {
      CrmDemoDataSet dataSet = Load();
      // A second row with key 1 breaks the primary key, and a row with its second value null is
      // refused, both before any database call.
      Assert.Throws<ConstraintException>(() => dataSet.Company.Rows.Add(1, "Again"));
      Assert.Throws<NoNullAllowedException>(() => dataSet.Company.Rows.Add(5, null));
      // The order is created but only OrderID is set, so adding it fails on a required column, and
      // no row is left pending in any table.
      DataRow order = dataSet.Orders.NewRow();
      order["OrderID"] = 102;
      Assert.Throws<NoNullAllowedException>(() => dataSet.Orders.Rows.Add(order));
      Assert.Null(dataSet.GetChanges());
      Assert.Equal(2L, TestDatabase.Scalar(Db, "SELECT count(*) FROM \"Company\""));
    }
  }
}
