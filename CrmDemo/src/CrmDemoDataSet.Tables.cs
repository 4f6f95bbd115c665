/*
 * Builds a typed DataSet holding three tables, Company, Orders and Person Contact, each a
 * DataTable subclass that names itself and runs InitClass in its constructor. The data set creates
 * one instance of each and adds it to its Tables collection in that order. It hands the same
 * instance out through the matching read-only property, so code that uses the property and code
 * that looks in Tables see one table. Each table also has a public GetEnumerator over its Rows,
 * which lets foreach walk the table directly.
 */
namespace CrmDemo {
    
    
    public partial class CrmDemoDataSet {
        
        /// <summary>
        /// Set only in the constructor here; Company returns this instance, which is also the one
        /// in Tables.
        /// </summary>
        private CompanyDataTable tableCompany;
        
        private OrdersDataTable tableOrders;
        
        private Person_ContactDataTable tablePerson_Contact;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public CrmDemoDataSet() {
            this.DataSetName = "CrmDemoDataSet";
            this.tableCompany = new CompanyDataTable();
            // Adding the table makes it part of this DataSet, and a DataTable can belong to only
            // one DataSet at a time, which is why each data set builds its own tables rather than
            // sharing them.
            base.Tables.Add(this.tableCompany);
            this.tableOrders = new OrdersDataTable();
            base.Tables.Add(this.tableOrders);
            this.tablePerson_Contact = new Person_ContactDataTable();
            base.Tables.Add(this.tablePerson_Contact);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public CompanyDataTable Company {
            get {
                return this.tableCompany;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public OrdersDataTable Orders {
            get {
                return this.tableOrders;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Person_ContactDataTable Person_Contact {
            get {
                return this.tablePerson_Contact;
            }
        }
        
        public partial class CompanyDataTable {
            
            /// <summary>
            /// One field per column of Company; Rows.Add in the example fills columns by position,
            /// so its values follow the table's column order.
            /// </summary>
            private global::System.Data.DataColumn columnCompanyID;
            
            private global::System.Data.DataColumn columnCompanyName;
            
            private global::System.Data.DataColumn columnPrimaryContact;
            
            private global::System.Data.DataColumn columnWeb;
            
            private global::System.Data.DataColumn columnEmail;
            
            private global::System.Data.DataColumn columnAddressTitle;
            
            private global::System.Data.DataColumn columnAddress;
            
            private global::System.Data.DataColumn columnCity;
            
            private global::System.Data.DataColumn columnRegion;
            
            private global::System.Data.DataColumn columnPostalCode;
            
            private global::System.Data.DataColumn columnCountry;
            
            private global::System.Data.DataColumn columnPhone;
            
            private global::System.Data.DataColumn columnFax;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompanyDataTable() {
                // The name is set before InitClass runs and is the key by which Tables finds this
                // table.
                this.TableName = "Company";
                this.InitClass();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
        }
        
        public partial class OrdersDataTable {
            
            private global::System.Data.DataColumn columnOrderID;
            
            private global::System.Data.DataColumn columnCompanyID;
            
            private global::System.Data.DataColumn columnContactID;
            
            private global::System.Data.DataColumn columnOrderDate;
            
            private global::System.Data.DataColumn columnFreight;
            
            private global::System.Data.DataColumn columnShipDate;
            
            private global::System.Data.DataColumn columnShipCompanyID;
            
            private global::System.Data.DataColumn columnDiscount;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public OrdersDataTable() {
                this.TableName = "Orders";
                this.InitClass();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
        }
        
        public partial class Person_ContactDataTable {
            
            private global::System.Data.DataColumn columnContactID;
            
            private global::System.Data.DataColumn columnTitle;
            
            private global::System.Data.DataColumn columnFirstName;
            
            private global::System.Data.DataColumn columnMiddleName;
            
            private global::System.Data.DataColumn columnLastName;
            
            private global::System.Data.DataColumn columnCompanyID;
            
            private global::System.Data.DataColumn columnHomePhone;
            
            private global::System.Data.DataColumn columnMobilePhone;
            
            private global::System.Data.DataColumn columnAddressTitle;
            
            private global::System.Data.DataColumn columnAddress;
            
            private global::System.Data.DataColumn columnCity;
            
            private global::System.Data.DataColumn columnRegion;
            
            private global::System.Data.DataColumn columnPostalCode;
            
            private global::System.Data.DataColumn columnCountry;
            
            private global::System.Data.DataColumn columnPhone;
            
            private global::System.Data.DataColumn columnFax;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Person_ContactDataTable() {
                // The table name has a space where the class and property use an underscore, so
                // lookups by name must use "Person Contact".
                this.TableName = "Person Contact";
                this.InitClass();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
        }
        
    }
}
