/*
 * Defines the in-memory shape of the PostgreSQL "Company" table and how its rows are read from and
 * written back to the database through a PgSql data table. InitClass declares thirteen columns,
 * makes CompanyID the primary key and CompanyName required, and then takes a connection. On that
 * connection it builds the select, insert, update and delete statements and binds each placeholder
 * to a column and a row version. Update and delete match a row on every original value, so an edit
 * is written only if the stored row still holds the values that were read. The columns must exist
 * before the key constraint, and the connection must exist before the commands that capture it.
 */
namespace CrmDemo {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Devart.Common.DataSetGenerator.TypedDataSetGenerator", "5.0.85.0")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("CrmDemoDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class CrmDemoDataSet : global::Devart.Data.PostgreSql.PgSqlDataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Devart.Common.DataSetGenerator.TypedDataSetGenerator", "5.0.85.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.Serializable()]
        public partial class CompanyDataTable : global::Devart.Data.PostgreSql.PgSqlDataTable, global::System.Collections.IEnumerable {
            /// <summary>
            /// Builds the whole table definition in one pass: schema, constraints, database
            /// commands, column mapping and fetch options. The steps run top to bottom because
            /// later ones read what earlier ones set. The unique constraint needs columnCompanyID
            /// already created, and each PgSqlCommand is constructed with this.Connection, so the
            /// connection check has to come before the first command. Adding a column means
            /// changing the column list, the three write statements, their parameter blocks and the
            /// mapping together, because these lists are kept in step only by hand.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                // Each column is created with no XML namespace and MappingType.Element, so it is
                // written as a child element when the data set is serialized to XML. The add order
                // fixes each column's index, with CompanyID at index 0. CompanyID holds int
                // values, and the constraints set further down forbid nulls in it.
                this.columnCompanyID = new global::System.Data.DataColumn("CompanyID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCompanyID);
                // CompanyName is stored as a string and is made required below. That is why the
                // update and delete statements compare it with plain equality instead of through
                // an IsNull_ guard.
                this.columnCompanyName = new global::System.Data.DataColumn("CompanyName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCompanyName);
                // PrimaryContact is the only int column besides CompanyID, and unlike the key it
                // may be null. A missing value is held as DBNull rather than 0, so casting the
                // field straight to int fails for such rows.
                this.columnPrimaryContact = new global::System.Data.DataColumn("PrimaryContact", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPrimaryContact);
                // Ten string columns follow, Web through Fax, with no MaxLength set and no null
                // restriction, so each can hold DBNull. Their order here matches the order of the
                // insert column list, the SET list and the mappings at the end, which makes the
                // lists easy to compare when one changes.
                this.columnWeb = new global::System.Data.DataColumn("Web", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWeb);
                this.columnEmail = new global::System.Data.DataColumn("Email", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmail);
                this.columnAddressTitle = new global::System.Data.DataColumn("AddressTitle", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAddressTitle);
                this.columnAddress = new global::System.Data.DataColumn("Address", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAddress);
                this.columnCity = new global::System.Data.DataColumn("City", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCity);
                this.columnRegion = new global::System.Data.DataColumn("Region", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRegion);
                this.columnPostalCode = new global::System.Data.DataColumn("PostalCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPostalCode);
                this.columnCountry = new global::System.Data.DataColumn("Country", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCountry);
                this.columnPhone = new global::System.Data.DataColumn("Phone", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPhone);
                // Fax is the thirteenth and last column, at index 12. A column added after it also
                // needs an insert placeholder, a SET entry, a flag and value pair in both WHERE
                // clauses, and a mapping entry.
                this.columnFax = new global::System.Data.DataColumn("Fax", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFax);
                // The third argument, true, makes this constraint the table's primary key. That
                // enables Rows.Find by CompanyID, and while constraints are enforced, adding a
                // second row with an existing CompanyID throws a ConstraintException. The
                // constraint can reference columnCompanyID only because that column was added to
                // Columns above.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnCompanyID}, true));
                // A primary key already implies no nulls and uniqueness, so these two assignments
                // state the key's rules on the column itself. Adding a row whose CompanyID is
                // DBNull is rejected with a NoNullAllowedException.
                this.columnCompanyID.AllowDBNull = false;
                this.columnCompanyID.Unique = true;
                // A new row must have CompanyName set before it is added, because leaving it
                // DBNull throws a NoNullAllowedException. Since neither the key nor the name can
                // be null in the table, the WHERE clauses of update and delete compare both with
                // plain equality.
                this.columnCompanyName.AllowDBNull = false;
                // A connection assigned to the table before this point is kept. Only when none
                // exists is a new PgSqlConnection built from the crm_demoConnectionString
                // application setting. Nothing here opens it, and all four commands below share
                // this one object.
                if ((this.Connection == null)) {
                    this.Connection = new global::Devart.Data.PostgreSql.PgSqlConnection(global::CrmDemo.Properties.Settings.Default.crm_demoConnectionString);
                }
                // Identifiers are wrapped in double quotes because PostgreSQL folds unquoted names
                // to lower case, while this table and its columns use mixed case. Without the
                // quotes the server would look for company rather than Company. Selecting *
                // returns every database column under its own name, and the mapping at the end
                // pairs each one with the same-named column above.
                this.SelectCommand = new global::Devart.Data.PostgreSql.PgSqlCommand("select * from \"Company\"", this.Connection);
                this.SelectCommand.CommandType = global::System.Data.CommandType.Text;
                // The insert writes all thirteen columns, CompanyID included, so each new row must
                // already carry its key value. None of the parameters below is an output
                // parameter, so nothing is read back into the row. Each :Name placeholder is
                // filled from the parameter whose ParameterName is Name, and the parameters are
                // added in the same order as the placeholders.
                this.InsertCommand = new global::Devart.Data.PostgreSql.PgSqlCommand("INSERT INTO \"Company\" (\"CompanyID\", \"CompanyName\", \"PrimaryContact\", \"Web\", " +
                        "\"Email\", \"AddressTitle\", \"Address\", \"City\", \"Region\", \"PostalCode\", \"Country\", \"Phon" +
                        "e\", \"Fax\") VALUES (:CompanyID, :CompanyName, :PrimaryContact, :Web, :Email, :Ad" +
                        "dressTitle, :Address, :City, :Region, :PostalCode, :Country, :Phone, :Fax)", this.Connection);
                // CommandType.Text makes the string run as SQL text, not as a stored procedure
                // name. The update and delete commands below are set the same way.
                this.InsertCommand.CommandType = global::System.Data.CommandType.Text;
                // Every insert parameter follows the same recipe. It is an input parameter, its
                // SourceColumn names the DataColumn to read, and SourceVersion.Current takes the
                // row's present value. Added rows have only a current version, which is why the
                // insert reads no Original values.
                global::Devart.Data.PostgreSql.PgSqlParameter parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "CompanyID";
                // Size 0 fixes no length for the parameter, so the length follows the value and
                // strings are not cut to a set size here.
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyID";
                // SourceColumnNullMapping false means the parameter carries the column's actual
                // value. Only the IsNull_ parameters of the update and delete commands set it to
                // true, so that they carry a null flag instead.
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                // A new PgSqlParameter is created for each placeholder. The variable only holds a
                // reference, so changing the properties of the object already added would alter
                // that earlier parameter instead of making a second one.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                // Text columns are sent as AnsiString, the non-Unicode string DbType. Every string
                // column uses this choice in all three write commands, so changing how text is
                // typed means editing each block.
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "CompanyName";
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyName";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                // PrimaryContact is passed as Int32 like the key. When the row holds DBNull for
                // this column, the database receives NULL for it.
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "PrimaryContact";
                parameter.Size = 0;
                parameter.SourceColumn = "PrimaryContact";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Web";
                parameter.Size = 0;
                parameter.SourceColumn = "Web";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Email";
                parameter.Size = 0;
                parameter.SourceColumn = "Email";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "AddressTitle";
                parameter.Size = 0;
                parameter.SourceColumn = "AddressTitle";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Address";
                parameter.Size = 0;
                parameter.SourceColumn = "Address";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "City";
                parameter.Size = 0;
                parameter.SourceColumn = "City";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Region";
                parameter.Size = 0;
                parameter.SourceColumn = "Region";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "PostalCode";
                parameter.Size = 0;
                parameter.SourceColumn = "PostalCode";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Country";
                parameter.Size = 0;
                parameter.SourceColumn = "Country";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Phone";
                parameter.Size = 0;
                parameter.SourceColumn = "Phone";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Fax";
                parameter.Size = 0;
                parameter.SourceColumn = "Fax";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.InsertCommand.Parameters.Add(parameter);
                // The SET list writes the row's current values into all thirteen columns, while
                // the WHERE clause finds the row by its original values. CompanyID and CompanyName
                // use plain equality. Each nullable column uses (flag = 1 AND column IS NULL) OR
                // (column = original), because column = NULL is never true in SQL. Because the key
                // is matched through Original_CompanyID, editing CompanyID in a row, say from 7 to
                // 9, changes the stored key from 7 to 9 instead of missing the row.
                this.UpdateCommand = new global::Devart.Data.PostgreSql.PgSqlCommand("UPDATE \"Company\" SET \"CompanyID\" = :CompanyID, \"CompanyName\" = :CompanyName, \"P" +
                        "rimaryContact\" = :PrimaryContact, \"Web\" = :Web, \"Email\" = :Email, \"AddressTit" +
                        "le\" = :AddressTitle, \"Address\" = :Address, \"City\" = :City, \"Region\" = :Region, " +
                        "\"PostalCode\" = :PostalCode, \"Country\" = :Country, \"Phone\" = :Phone, \"Fax\" = :F" +
                        "ax WHERE ((\"CompanyID\" = :Original_CompanyID) AND (\"CompanyName\" = :Original_" +
                        "CompanyName) AND ((:IsNull_PrimaryContact = 1 AND \"PrimaryContact\" IS NULL) OR " +
                        "(\"PrimaryContact\" = :Original_PrimaryContact)) AND ((:IsNull_Web = 1 AND \"Web\" " +
                        "IS NULL) OR (\"Web\" = :Original_Web)) AND ((:IsNull_Email = 1 AND \"Email\" IS NULL" +
                        ") OR (\"Email\" = :Original_Email)) AND ((:IsNull_AddressTitle = 1 AND \"AddressTit" +
                        "le\" IS NULL) OR (\"AddressTitle\" = :Original_AddressTitle)) AND ((:IsNull_Address" +
                        " = 1 AND \"Address\" IS NULL) OR (\"Address\" = :Original_Address)) AND ((:IsNull_Ci" +
                        "ty = 1 AND \"City\" IS NULL) OR (\"City\" = :Original_City)) AND ((:IsNull_Region = " +
                        "1 AND \"Region\" IS NULL) OR (\"Region\" = :Original_Region)) AND ((:IsNull_PostalC" +
                        "ode = 1 AND \"PostalCode\" IS NULL) OR (\"PostalCode\" = :Original_PostalCode)) AND " +
                        "((:IsNull_Country = 1 AND \"Country\" IS NULL) OR (\"Country\" = :Original_Country" +
                        ")) AND ((:IsNull_Phone = 1 AND \"Phone\" IS NULL) OR (\"Phone\" = :Original_Phone)) " +
                        "AND ((:IsNull_Fax = 1 AND \"Fax\" IS NULL) OR (\"Fax\" = :Original_Fax)))", this.Connection);
                this.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
                // The first thirteen update parameters feed the SET list and read
                // SourceVersion.Current, just as the insert parameters do. They are added in
                // placeholder order, ahead of the twenty-four WHERE parameters.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "CompanyID";
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyID";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "CompanyName";
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyName";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                // If a row's PrimaryContact is set to DBNull, this SET parameter writes NULL into
                // the column. The WHERE side of the same column is matched separately through its
                // flag and original-value pair further down.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "PrimaryContact";
                parameter.Size = 0;
                parameter.SourceColumn = "PrimaryContact";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Web";
                parameter.Size = 0;
                parameter.SourceColumn = "Web";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Email";
                parameter.Size = 0;
                parameter.SourceColumn = "Email";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "AddressTitle";
                parameter.Size = 0;
                parameter.SourceColumn = "AddressTitle";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Address";
                parameter.Size = 0;
                parameter.SourceColumn = "Address";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "City";
                parameter.Size = 0;
                parameter.SourceColumn = "City";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Region";
                parameter.Size = 0;
                parameter.SourceColumn = "Region";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "PostalCode";
                parameter.Size = 0;
                parameter.SourceColumn = "PostalCode";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Country";
                parameter.Size = 0;
                parameter.SourceColumn = "Country";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Phone";
                parameter.Size = 0;
                parameter.SourceColumn = "Phone";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Fax";
                parameter.Size = 0;
                parameter.SourceColumn = "Fax";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Current;
                this.UpdateCommand.Parameters.Add(parameter);
                // From here on every update parameter reads SourceVersion.Original, the value the
                // row held when it was loaded or last accepted. This makes the WHERE clause
                // compare against what was read rather than against the edit being saved.
                // Original_CompanyID locates the stored row even when CompanyID itself was changed
                // in memory.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_CompanyID";
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyID";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // CompanyName has no IsNull_ partner because the table rejects nulls in it, so its
                // original value is compared with plain equality.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_CompanyName";
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyName";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // With SourceColumnNullMapping true, this parameter carries a flag instead of the
                // value: 1 when the original PrimaryContact is null and 0 otherwise, hence the
                // Int32 type. For a row read with a null contact, the clause becomes (1 = 1 AND
                // "PrimaryContact" IS NULL) OR ("PrimaryContact" = NULL), which is true only while
                // the stored value is still NULL. For a row read with 42, it becomes (0 = 1 AND
                // ...) OR ("PrimaryContact" = 42).
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_PrimaryContact";
                parameter.Size = 0;
                parameter.SourceColumn = "PrimaryContact";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // This parameter carries the original value itself for the equality half of the
                // clause. When that original is null it is sent as NULL and matches nothing, so
                // the flag above is what lets a null row still be found.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_PrimaryContact";
                parameter.Size = 0;
                parameter.SourceColumn = "PrimaryContact";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // The same flag and value pair repeats for each of the ten string columns. Each
                // flag parameter is Int32 even though the column is text, because it holds only 1
                // or 0.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Web";
                parameter.Size = 0;
                parameter.SourceColumn = "Web";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // Suppose a row was read with Web "site-a" and then changed to "site-b". SET sends
                // "site-b" while this parameter sends "site-a", so the update matches only if the
                // database still holds "site-a". If another session has changed the value, the
                // statement affects zero rows.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Web";
                parameter.Size = 0;
                parameter.SourceColumn = "Web";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Email";
                parameter.Size = 0;
                parameter.SourceColumn = "Email";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Email";
                parameter.Size = 0;
                parameter.SourceColumn = "Email";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_AddressTitle";
                parameter.Size = 0;
                parameter.SourceColumn = "AddressTitle";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_AddressTitle";
                parameter.Size = 0;
                parameter.SourceColumn = "AddressTitle";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Address";
                parameter.Size = 0;
                parameter.SourceColumn = "Address";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Address";
                parameter.Size = 0;
                parameter.SourceColumn = "Address";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // City follows the same pattern: a flag parameter from the original value's
                // nullness, then the original value itself, both read from SourceVersion.Original.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_City";
                parameter.Size = 0;
                parameter.SourceColumn = "City";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_City";
                parameter.Size = 0;
                parameter.SourceColumn = "City";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Region";
                parameter.Size = 0;
                parameter.SourceColumn = "Region";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Region";
                parameter.Size = 0;
                parameter.SourceColumn = "Region";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_PostalCode";
                parameter.Size = 0;
                parameter.SourceColumn = "PostalCode";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_PostalCode";
                parameter.Size = 0;
                parameter.SourceColumn = "PostalCode";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Country";
                parameter.Size = 0;
                parameter.SourceColumn = "Country";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Country";
                parameter.Size = 0;
                parameter.SourceColumn = "Country";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Phone";
                parameter.Size = 0;
                parameter.SourceColumn = "Phone";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Phone";
                parameter.Size = 0;
                parameter.SourceColumn = "Phone";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // Fax closes the update list. The twenty-four WHERE parameters follow their
                // placeholders in the statement text pair by pair, flag first and then value.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Fax";
                parameter.Size = 0;
                parameter.SourceColumn = "Fax";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Fax";
                parameter.Size = 0;
                parameter.SourceColumn = "Fax";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.UpdateCommand.Parameters.Add(parameter);
                // The delete uses the same WHERE clause as the update, so a row is removed only if
                // every column still holds the value that was read. If another session changed or
                // removed the row first, no row matches and nothing is deleted. Only original
                // values are bound, because a deleted row no longer has a current version.
                this.DeleteCommand = new global::Devart.Data.PostgreSql.PgSqlCommand("DELETE FROM \"Company\" WHERE ((\"CompanyID\" = :Original_CompanyID) AND (\"Co" +
                        "mpanyName\" = :Original_CompanyName) AND ((:IsNull_PrimaryContact = 1 AND \"Prim" +
                        "aryContact\" IS NULL) OR (\"PrimaryContact\" = :Original_PrimaryContact)) AND ((:IsN" +
                        "ull_Web = 1 AND \"Web\" IS NULL) OR (\"Web\" = :Original_Web)) AND ((:IsNull_Email =" +
                        " 1 AND \"Email\" IS NULL) OR (\"Email\" = :Original_Email)) AND ((:IsNull_AddressTit" +
                        "le = 1 AND \"AddressTitle\" IS NULL) OR (\"AddressTitle\" = :Original_AddressTitle" +
                        ")) AND ((:IsNull_Address = 1 AND \"Address\" IS NULL) OR (\"Address\" = :Original_A" +
                        "ddress)) AND ((:IsNull_City = 1 AND \"City\" IS NULL) OR (\"City\" = :Original_City" +
                        ")) AND ((:IsNull_Region = 1 AND \"Region\" IS NULL) OR (\"Region\" = :Original_Regio" +
                        "n)) AND ((:IsNull_PostalCode = 1 AND \"PostalCode\" IS NULL) OR (\"PostalCode\" = :O" +
                        "riginal_PostalCode)) AND ((:IsNull_Country = 1 AND \"Country\" IS NULL) OR (\"Countr" +
                        "y\" = :Original_Country)) AND ((:IsNull_Phone = 1 AND \"Phone\" IS NULL) OR (\"Phone" +
                        "\" = :Original_Phone)) AND ((:IsNull_Fax = 1 AND \"Fax\" IS NULL) OR (\"Fax\" = :Origin" +
                        "al_Fax)))", this.Connection);
                this.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
                // The delete parameters repeat the update's twenty-four WHERE parameters as new
                // objects, each reading SourceVersion.Original. None of them reads Current, which
                // a deleted row lacks.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_CompanyID";
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyID";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_CompanyName";
                parameter.Size = 0;
                parameter.SourceColumn = "CompanyName";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                // As in the update, this flag turns the original PrimaryContact into 1 or 0, so a
                // row whose contact was null can still be matched through IS NULL.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_PrimaryContact";
                parameter.Size = 0;
                parameter.SourceColumn = "PrimaryContact";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_PrimaryContact";
                parameter.Size = 0;
                parameter.SourceColumn = "PrimaryContact";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Web";
                parameter.Size = 0;
                parameter.SourceColumn = "Web";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Web";
                parameter.Size = 0;
                parameter.SourceColumn = "Web";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Email";
                parameter.Size = 0;
                parameter.SourceColumn = "Email";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Email";
                parameter.Size = 0;
                parameter.SourceColumn = "Email";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_AddressTitle";
                parameter.Size = 0;
                parameter.SourceColumn = "AddressTitle";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_AddressTitle";
                parameter.Size = 0;
                parameter.SourceColumn = "AddressTitle";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Address";
                parameter.Size = 0;
                parameter.SourceColumn = "Address";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Address";
                parameter.Size = 0;
                parameter.SourceColumn = "Address";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_City";
                parameter.Size = 0;
                parameter.SourceColumn = "City";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_City";
                parameter.Size = 0;
                parameter.SourceColumn = "City";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Region";
                parameter.Size = 0;
                parameter.SourceColumn = "Region";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Region";
                parameter.Size = 0;
                parameter.SourceColumn = "Region";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_PostalCode";
                parameter.Size = 0;
                parameter.SourceColumn = "PostalCode";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_PostalCode";
                parameter.Size = 0;
                parameter.SourceColumn = "PostalCode";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Country";
                parameter.Size = 0;
                parameter.SourceColumn = "Country";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Country";
                parameter.Size = 0;
                parameter.SourceColumn = "Country";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Phone";
                parameter.Size = 0;
                parameter.SourceColumn = "Phone";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Phone";
                parameter.Size = 0;
                parameter.SourceColumn = "Phone";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.Int32;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "IsNull_Fax";
                parameter.Size = 0;
                parameter.SourceColumn = "Fax";
                parameter.SourceColumnNullMapping = true;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                // Original_Fax is the last of the twenty-four delete parameters. A new nullable
                // column would add its own flag and value pair here, in the same order as its
                // clause in the statement text.
                parameter = new global::Devart.Data.PostgreSql.PgSqlParameter();
                parameter.DbType = global::System.Data.DbType.AnsiString;
                parameter.Direction = global::System.Data.ParameterDirection.Input;
                parameter.IsNullable = false;
                parameter.ParameterName = "Original_Fax";
                parameter.Size = 0;
                parameter.SourceColumn = "Fax";
                parameter.SourceColumnNullMapping = false;
                parameter.SourceVersion = global::System.Data.DataRowVersion.Original;
                this.DeleteCommand.Parameters.Add(parameter);
                // The table mapping ties the source table named SourceTable1 to the data set table
                // named Company.
                this.TableMapping.DataSetTable = "Company";
                this.TableMapping.SourceTable = "SourceTable1";
                // Each source column maps to the DataColumn with the same name, and the same names
                // serve as the SourceColumn of every parameter above. Renaming a DataColumn
                // therefore means updating its mapping and every parameter that reads it.
                this.TableMapping.ColumnMappings.Add("CompanyID", "CompanyID");
                this.TableMapping.ColumnMappings.Add("CompanyName", "CompanyName");
                this.TableMapping.ColumnMappings.Add("PrimaryContact", "PrimaryContact");
                this.TableMapping.ColumnMappings.Add("Web", "Web");
                this.TableMapping.ColumnMappings.Add("Email", "Email");
                this.TableMapping.ColumnMappings.Add("AddressTitle", "AddressTitle");
                this.TableMapping.ColumnMappings.Add("Address", "Address");
                this.TableMapping.ColumnMappings.Add("City", "City");
                this.TableMapping.ColumnMappings.Add("Region", "Region");
                this.TableMapping.ColumnMappings.Add("PostalCode", "PostalCode");
                this.TableMapping.ColumnMappings.Add("Country", "Country");
                this.TableMapping.ColumnMappings.Add("Phone", "Phone");
                this.TableMapping.ColumnMappings.Add("Fax", "Fax");
                // Cached updates are switched on in the base table, so row edits are held in the
                // table and written through the insert, update and delete commands built above.
                base.CachedUpdates = true;
                // FetchAll is off. With MaxRecords and StartRecord both 0 below, the usual ADO.NET
                // values for no limit and no offset, the select places no cap or skip on the rows
                // read.
                this.FetchAll = false;
                base.MaxRecords = 0;
                base.NonBlocking = false;
                // QueryRecordCount is off, so the base table is not asked to count the select's
                // rows separately.
                base.QueryRecordCount = false;
                base.Quoted = false;
                // With ReturnProviderSpecificTypes false, fetched values stay in standard .NET
                // types. That matches the int and string column types declared at the top of the
                // method.
                base.ReturnProviderSpecificTypes = false;
                base.StartRecord = 0;
                base.UpdatingTable = "";
            }
        }
    }
}

#pragma warning restore 1591
