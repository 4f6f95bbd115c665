-- Schema of the crm_demo database that CrmDemoDataSet loads and saves.
DROP TABLE IF EXISTS "Orders", "Person Contact", "Company";

CREATE TABLE "Company" (
  "CompanyID" integer PRIMARY KEY,
  "CompanyName" varchar(40) NOT NULL,
  "PrimaryContact" integer,
  "Web" varchar(50),
  "Email" varchar(50),
  "AddressTitle" varchar(50),
  "Address" varchar(60),
  "City" varchar(30),
  "Region" varchar(20),
  "PostalCode" varchar(15),
  "Country" varchar(30),
  "Phone" varchar(25),
  "Fax" varchar(25)
);

CREATE TABLE "Person Contact" (
  "ContactID" integer PRIMARY KEY,
  "Title" varchar(5),
  "FirstName" varchar(30),
  "MiddleName" varchar(30),
  "LastName" varchar(30),
  "CompanyID" integer,
  "HomePhone" varchar(25),
  "MobilePhone" varchar(25),
  "AddressTitle" varchar(50),
  "Address" varchar(60),
  "City" varchar(30),
  "Region" varchar(20),
  "PostalCode" varchar(15),
  "Country" varchar(30),
  "Phone" varchar(25),
  "Fax" varchar(25)
);

CREATE TABLE "Orders" (
  "OrderID" integer PRIMARY KEY,
  "CompanyID" integer,
  "ContactID" integer,
  "OrderDate" date NOT NULL,
  "Freight" numeric(15,2),
  "ShipDate" date,
  "ShipCompanyID" integer,
  "Discount" numeric(4,2)
);
