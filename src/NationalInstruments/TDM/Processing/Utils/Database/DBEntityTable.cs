using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NationalInstruments.TDM.Processing.Utils.Database
{
    // class representing a database table (e.g. mysql_backend or sqls backend).
    public class DBEntityTable : DBEntity
    {
        #region static members

        /// <summary>
        /// Stores predefined values for the allowed data types of the columns.
        /// </summary>
        public enum DBColumnDataType
        {
            /// <summary>
            /// The numeric values identify each type, so keep them fixed when adding new members.
            /// </summary>
            Bigint = 1,
            Int = 2,
            Guid = 3,
            Varchar255 = 4,
            Text = 5,
            Char36 = 6,
            DateTime = 7,
            TinyInt = 8,
            Double = 9,
            Char40 = 10,
        }

        /// <summary>
        /// Stores a predefined value for the value that has to be used in a datetime column if the default value should be "NOW"
        /// </summary>
        public static string DBColumnDateTimeDefaultValueNow = "NOW";

        #endregion

        #region inner classes

        /// <summary>
        /// class represents one column of the table
        /// </summary>
        public class DBColumn
        {
            #region Constructors

            /// <summary>
            /// The full constructor is the only one that can mark a column as auto increment or
            /// primary key. A column built with it gets no default value.
            /// </summary>
            public DBColumn(string name, DBColumnDataType dataType, bool notNull, bool autoIncrement, bool primaryKey)
            {
                Name = name;
                DataType = dataType;
                NotNull = notNull;
                AutoIncrement = autoIncrement;
                PrimaryKey = primaryKey;
                DefaultValue = string.Empty;
            }

            /// <summary>
            /// This builds a plain column: no auto increment, no primary key and no default value.
            /// </summary>
            public DBColumn(string name, DBColumnDataType dataType, bool notNull)
            {
                Name = name;
                DataType = dataType;
                NotNull = notNull;
                AutoIncrement = false;
                PrimaryKey = false;
                DefaultValue = string.Empty;
            }

            /// <summary>
            /// This is the only constructor that sets a default. The other two leave DefaultValue
            /// as an empty string, and the statement builders skip empty or whitespace-only
            /// defaults.
            /// </summary>
            public DBColumn(string name, DBColumnDataType dataType, bool notNull, string defaultValue)
            {
                Name = name;
                DataType = dataType;
                NotNull = notNull;
                AutoIncrement = false;
                PrimaryKey = false;
                DefaultValue = defaultValue;
            }
            #endregion

            #region Properties

            /// <summary>
            /// gets the name of the column.
            /// </summary>
            public string Name { get; private set; }

            /// <summary>
            /// gets the data type of the column.
            /// </summary>
            public DBColumnDataType DataType { get; private set; }

            /// <summary>
            /// gets a value indicating whether null values are allowed for this column.
            /// </summary>
            public bool NotNull { get; private set; }

            /// <summary>
            /// gets a value indicating whether this column should be auto increment.
            /// </summary>
            public bool AutoIncrement { get; private set; }

            /// <summary>
            /// gets a value indicating whether this column should be the primary key( can only be set for one column per table ).
            /// </summary>
            public bool PrimaryKey { get; private set; }

            /// <summary>
            /// gets the default value for this column.
            /// </summary>
            public string DefaultValue { get; private set; }

            #endregion
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the partition definitions, one name-value pair (partition name, list of values) for each partition
        /// </summary>
        public List<Tuple<string, string>> PartitionDefinitions;

        /// <summary>
        /// Initializes a new instance of the DBEntityTable class
        /// </summary>
        /// <param name="name">the name of the table.</param>
        public DBEntityTable(string name) : base(name, DBEntityType.Table)
        {
            // An unpartitioned table has an empty PartitionColumn and null PartitionDefinitions.
            // The builders read neither unless IsPartitionedTable is true.
            Columns = new List<DBColumn>();
            IsPartitionedTable = false;
            PartitionColumn = string.Empty;
            PartitionDefinitions = null;
        }

        /// <summary>
        /// This constructor always marks the table as partitioned, even when partitionDefinitions
        /// is null. With a null list, GetMySQLCreationStatement fails when it tries to enumerate
        /// it.
        /// </summary>
        public DBEntityTable(string name, string partitionColumn, List<Tuple<string, string>> partitionDefinitions)
            : base(name, DBEntityType.Table)
        {
            Columns = new List<DBColumn>();
            IsPartitionedTable = true;
            PartitionColumn = partitionColumn;
            PartitionDefinitions = partitionDefinitions;
        }

        #endregion

        #region Properties

        /// <summary>
        /// gets or sets the columns of this table.
        /// </summary>
        public List<DBColumn> Columns { get; set; }

        /// <summary>
        /// gets a value indicating whether the table is partitionend.
        /// </summary>
        public bool IsPartitionedTable { get; private set; }

        /// <summary>
        /// gets the Name of the column used for partitioning of the table.
        /// </summary>
        public string PartitionColumn { get; private set; }

        #endregion

        /// <summary>
        /// Builds the MySQL CREATE TABLE statement from Columns in list order. The primary key
        /// clause is placed after all columns, and the partition clause comes after the engine. If
        /// no column has PrimaryKey set, no key clause is written at all.
        /// </summary>
        protected override string GetMySQLCreationStatement()
        {
            StringBuilder sb = new StringBuilder();

            // the statement should look something like this:
            // CREATE TABLE `item` ( `item_id` bigint(20) NOT NULL AUTO_INCREMENT,`instance_id` int(11) NOT NULL,`domain_id` int(11) NOT NULL,`application_context_id` int(11) NOT NULL,`item_type_entity_id` int(11) NOT NULL,`created_timestamp` datetime NOT NULL,`created_user` int(11) DEFAULT NULL,`modified_timestamp` datetime NOT NULL,`modified_user` int(11) DEFAULT NULL,`last_property_store_operation` int(10) NOT NULL, PRIMARY KEY(`item_id`)) ENGINE = InnoDB COLLATE = `latin1_swedish_ci` AUTO_INCREMENT = 1;

            sb.AppendFormat("CREATE TABLE `{0}` (", Name);

            // This flag puts a comma between columns but not before the first one.
            bool isFirstItemInList = true;
            string primaryKeyColumnName = string.Empty;
            // On a partitioned table the partition column is added to the primary key. For
            // example, key "id" with partition column "p" gives PRIMARY KEY(`id`,`p`).
            string partitionColumnStatement = string.Empty;
            if (IsPartitionedTable)
            {
                partitionColumnStatement = string.Format(",`{0}`", PartitionColumn);
            }

            // add the columns
            foreach (DBColumn col in Columns)
            {
                //add comma
                if (!isFirstItemInList)
                {
                    sb.Append(",");
                }

                //add column name
                sb.AppendFormat(" `{0}`", col.Name);

                // add column data type
                switch (col.DataType)
                {
                    case DBColumnDataType.Bigint:
                        {
                            sb.AppendFormat(" {0}", "BIGINT");
                            break;
                        }

                    case DBColumnDataType.Int:
                        {
                            sb.AppendFormat(" {0}", "INT");
                            break;
                        }

                    case DBColumnDataType.Guid:
                        {
                            // Guid and Char36 both map to CHAR(36) in MySQL, because MySQL has no
                            // native GUID type.
                            sb.AppendFormat(" {0}", "CHAR(36)");
                            break;
                        }

                    case DBColumnDataType.Varchar255:
                        {
                            sb.AppendFormat(" {0}", "VARCHAR(255)");
                            break;
                        }
                    case DBColumnDataType.Text:
                        {
                            sb.AppendFormat(" {0}", "TEXT");
                            break;
                        }
                    case DBColumnDataType.Char36:
                        {
                            sb.AppendFormat(" {0}", "CHAR(36)");
                            break;
                        }
                    case DBColumnDataType.DateTime:
                        {
                            // DateTime maps to TIMESTAMP here, not DATETIME. This is the type the
                            // CURRENT_TIMESTAMP default below is written against.
                            sb.AppendFormat(" {0}", "TIMESTAMP");
                            break;
                        }
                    case DBColumnDataType.TinyInt:
                        {
                            sb.AppendFormat(" {0}", "TINYINT");
                            break;
                        }
                    case DBColumnDataType.Double:
                        {
                            sb.AppendFormat(" {0}", "DOUBLE");
                            break;
                        }
                    case DBColumnDataType.Char40:
                        {
                            sb.AppendFormat(" {0}", "CHAR(40)");
                            break;
                        }
                    default:
                        {
                            // A data type without a case here makes the whole statement fail. Any
                            // new enum member needs a case in both builders.
                            throw new Exception("DBColumn: unknown data type.");
                        }
                }

                // add info whether the column should be not null
                if (col.NotNull)
                {
                    sb.Append(" NOT NULL");
                }
                else
                {
                    sb.Append(" NULL");
                }

                // add info whether the column should be auto increment
                if (col.AutoIncrement)
                {
                    sb.Append(" AUTO_INCREMENT");
                }

                // add default value
                if (!string.IsNullOrWhiteSpace(col.DefaultValue))
                {
                    // The "NOW" marker becomes CURRENT_TIMESTAMP only on DateTime columns. On any
                    // other type it is written unchanged as the default.
                    if (col.DataType == DBColumnDataType.DateTime && col.DefaultValue == DBColumnDateTimeDefaultValueNow)
                    {
                        sb.Append(" DEFAULT CURRENT_TIMESTAMP");
                    }
                    else
                    {
                        // The default is inserted verbatim, so string literals must carry their
                        // own quotes.
                        sb.AppendFormat(" DEFAULT {0}", col.DefaultValue);
                    }
                }

                // add info whether the column should be a primary key
                // check if this column was declared as primary key
                if (col.PrimaryKey)
                {
                    // if this is the case add it to the primary key column name which will be added after the row columns are parsed
                    primaryKeyColumnName = string.Format(", PRIMARY KEY(`{0}`{1})", col.Name, partitionColumnStatement);
                }

                // If more than one column is marked PrimaryKey, each one overwrites the previous
                // clause, so only the last of them ends up in the key.
                isFirstItemInList = false;
            }

            // append the primary key statement
            sb.Append(primaryKeyColumnName);

            sb.Append(") ENGINE INNODB");

            // add the partition section
            if (IsPartitionedTable)
            {
                // The partition column name is not backquoted here, unlike in the column list.
                sb.AppendFormat(" PARTITION BY LIST({0})", PartitionColumn);
                sb.Append("(");
                // Each tuple becomes "PARTITION name VALUES IN (values)". Item2 must already be a
                // comma-separated value list.
                sb.Append(string.Join(",",
                    PartitionDefinitions.Select(s => string.Format("PARTITION {0} VALUES IN ({1})", s.Item1, s.Item2))));
                sb.Append(")");
            }

            // add closing statement
            sb.Append(";");

            return sb.ToString();
        }

        /// <summary>
        /// Builds the SQL Server CREATE TABLE statement in the dbo schema. Unlike the MySQL
        /// version, it adds no partition clause and no ON clause.
        /// </summary>
        protected override string GetSQLServerCreationStatement()
        {
            StringBuilder sb = new StringBuilder();

            // CREATE TABLE [dbo].[tst](
            //    [tstid] [bigint] IDENTITY(1, 1) NOT NULL,
            //    [hgjf] [int] NULL,
            // CONSTRAINT[PK_tst] PRIMARY KEY CLUSTERED
            // (
            //            [tstid] ASC,
            //            [hgjf] ASC
            // )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY]
            // ) ON[PRIMARY]

            sb.AppendFormat("CREATE TABLE[dbo].[{0}](", Name);

            bool isFirstItemInList = true;
            string primaryKeyColumnName = string.Empty;
            foreach (DBColumn col in Columns)
            {
                //add comma
                if (!isFirstItemInList)
                {
                    sb.Append(",");
                }

                //add column name
                sb.AppendFormat(" [{0}]", col.Name);

                // add column data type
                switch (col.DataType)
                {
                    case DBColumnDataType.Bigint:
                        {
                            sb.AppendFormat(" {0}", "[bigint]");
                            break;
                        }

                    case DBColumnDataType.Int:
                        {
                            sb.AppendFormat(" {0}", "[int]");
                            break;
                        }

                    case DBColumnDataType.Guid:
                        {
                            // Guid maps to uniqueidentifier, while Char36 stays a fixed
                            // 36-character string.
                            sb.AppendFormat(" {0}", "[uniqueidentifier]");
                            break;
                        }

                    case DBColumnDataType.Varchar255:
                        {
                            // Varchar255 and Text map to Unicode nvarchar types on this backend.
                            sb.AppendFormat(" {0}", "[nvarchar](255)");
                            break;
                        }
                    case DBColumnDataType.Text:
                        {
                            sb.AppendFormat(" {0}", "[nvarchar](max)");
                            break;
                        }
                    case DBColumnDataType.Char36:
                        {
                            sb.AppendFormat(" {0}", "[char](36)");
                            break;
                        }
                    case DBColumnDataType.DateTime:
                        {
                            sb.AppendFormat(" {0}", "[datetime]");
                            break;
                        }
                    case DBColumnDataType.TinyInt:
                        {
                            sb.AppendFormat(" {0}", "[tinyint]");
                            break;
                        }
                    case DBColumnDataType.Double:
                        {
                            // A SQL Server float without a size is 8-byte, which matches MySQL
                            // DOUBLE.
                            sb.AppendFormat(" {0}", "[float]");
                            break;
                        }
                    case DBColumnDataType.Char40:
                        {
                            sb.AppendFormat(" {0}", "[char](40)");
                            break;
                        }
                    default:
                        {
                            throw new Exception("DBColumn: unknown datatype.");
                        }
                }

                // add info whether the column should be auto increment
                if (col.AutoIncrement)
                {
                    // IDENTITY has to come before the nullability keyword here, which is the
                    // reverse of the MySQL order.
                    sb.Append(" IDENTITY(1, 1)");
                }

                // add info whether the column should be nullable
                if (col.NotNull)
                {
                    sb.Append(" NOT NULL");
                }
                else
                {
                    sb.Append(" NULL");
                }

                // add default value
                if (!string.IsNullOrWhiteSpace(col.DefaultValue))
                {
                    if (col.DataType == DBColumnDataType.DateTime && col.DefaultValue == DBColumnDateTimeDefaultValueNow)
                    {
                        // The constraint is named DF_table_column, so the name stays unique per
                        // table and column. For example, table t with column c gives DF_t_c.
                        sb.AppendFormat(" CONSTRAINT [DF_{0}_{1}] DEFAULT (GETDATE())", Name, col.Name);
                    }
                    else
                    {
                        sb.AppendFormat(" CONSTRAINT [DF_{0}_{1}] DEFAULT ({2})", Name, col.Name, col.DefaultValue);
                    }
                }

                // add info whether the column should be the primary key
                // chk if this column was declared as primary key
                if (col.PrimaryKey)
                {
                    // if this is the case add it to the primary key column name which will be added after the row columns are parsed
                    if (IsPartitionedTable)
                    {
                        // On a partitioned table the key is nonclustered and includes the
                        // partition column. On an unpartitioned table it is clustered on the
                        // single key column.
                        primaryKeyColumnName = string.Format(
                            ", CONSTRAINT[PK_{0}] PRIMARY KEY NONCLUSTERED([{1}] ASC, [{2}] ASC)",
                            Name,
                            col.Name,
                            PartitionColumn);
                    }
                    else
                    {
                        primaryKeyColumnName = string.Format(
                            ", CONSTRAINT[PK_{0}] PRIMARY KEY CLUSTERED([{1}] ASC)",
                            Name,
                            col.Name);
                    }
                }

                isFirstItemInList = false;
            }

            // append the primary key statement
            sb.Append(primaryKeyColumnName);

            // add statement closing
            sb.Append(");");

            return sb.ToString();
        }
    }
}
