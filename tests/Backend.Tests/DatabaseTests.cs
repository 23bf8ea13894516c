/*
 * Checks the SQL text that each database entity generates for the two database types, and how a
 * definition filters entities by type. ItemTable and PartitionedTable build fixtures whose columns
 * cover auto-increment, nullability, defaults and a partition column. The expected strings show
 * the dialect differences: quoting style, the dbo schema, identity and auto-increment forms, named
 * default constraints, and which entities produce nothing for one type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.TDM.Processing.Utils.Database;
using Xunit;
using Column = NationalInstruments.TDM.Processing.Utils.Database.DBEntityTable.DBColumn;
using ColumnType = NationalInstruments.TDM.Processing.Utils.Database.DBEntityTable.DBColumnDataType;

namespace Backend.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// From the expected output, the Column flags are, in order: NOT NULL, auto-increment and
        /// primary key; "name" passes false and so comes out NULL.
        /// </summary>
        private static DBEntityTable ItemTable()
        {
            var table = new DBEntityTable("item");
            table.Columns.Add(new Column("id", ColumnType.Bigint, true, true, true));
            table.Columns.Add(new Column("name", ColumnType.Varchar255, false));
            // The default-now marker becomes CURRENT_TIMESTAMP on TIMESTAMP for one type and
            // GETDATE() on datetime for the other.
            table.Columns.Add(new Column("created", ColumnType.DateTime, true, DBEntityTable.DBColumnDateTimeDefaultValueNow));
            table.Columns.Add(new Column("flag", ColumnType.TinyInt, true, "0"));
            return table;
        }

        private static DBEntityTable PartitionedTable()
        {
            // Partitions are given as name and value-list pairs: p0 holds 0, and p1 holds 1 and 2.
            var table = new DBEntityTable("log", "part", new List<Tuple<string, string>> { Tuple.Create("p0", "0"), Tuple.Create("p1", "1,2") });
            // Auto-increment is off here, so "id" has no AUTO_INCREMENT or IDENTITY in either
            // statement.
            table.Columns.Add(new Column("id", ColumnType.Int, true, false, true));
            table.Columns.Add(new Column("part", ColumnType.TinyInt, true));
            return table;
        }

        [Fact]
        public void TablesForBothDatabases()
        {
            Assert.Equal("CREATE TABLE `item` ( `id` BIGINT NOT NULL AUTO_INCREMENT, `name` VARCHAR(255) NULL, `created` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP, `flag` TINYINT NOT NULL DEFAULT 0, PRIMARY KEY(`id`)) ENGINE INNODB;",
                ItemTable().GetCreationStatement(DBType.MySQL));
            // Defaults become constraints named DF_table_column, and the key is the clustered
            // PK_table.
            Assert.Equal("CREATE TABLE[dbo].[item]( [id] [bigint] IDENTITY(1, 1) NOT NULL, [name] [nvarchar](255) NULL, [created] [datetime] NOT NULL CONSTRAINT [DF_item_created] DEFAULT (GETDATE()), [flag] [tinyint] NOT NULL CONSTRAINT [DF_item_flag] DEFAULT (0), CONSTRAINT[PK_item] PRIMARY KEY CLUSTERED([id] ASC));",
                ItemTable().GetCreationStatement(DBType.SQLServer));
        }

        [Fact]
        public void PartitionedTablesKeyOnThePartitionColumn()
        {
            // The primary key is widened to id plus the partition column, and the list partitions
            // are appended after the engine clause.
            Assert.Equal("CREATE TABLE `log` ( `id` INT NOT NULL, `part` TINYINT NOT NULL, PRIMARY KEY(`id`,`part`)) ENGINE INNODB PARTITION BY LIST(part)(PARTITION p0 VALUES IN (0),PARTITION p1 VALUES IN (1,2));",
                PartitionedTable().GetCreationStatement(DBType.MySQL));
            // The same composite key becomes NONCLUSTERED with no partition clause; this type
            // partitions through the separate entities tested further down.
            Assert.Equal("CREATE TABLE[dbo].[log]( [id] [int] NOT NULL, [part] [tinyint] NOT NULL, CONSTRAINT[PK_log] PRIMARY KEY NONCLUSTERED([id] ASC, [part] ASC));",
                PartitionedTable().GetCreationStatement(DBType.SQLServer));
        }

        [Fact]
        public void UnknownColumnTypeFailsBothBuilders()
        {
            var table = new DBEntityTable("bad");
            table.Columns.Add(new Column("x", (ColumnType)99, true));
            // Assert.Throws needs the exact type, so both builders must throw System.Exception
            // itself for the undefined enum value 99.
            Assert.Throws<Exception>(() => table.GetCreationStatement(DBType.MySQL));
            Assert.Throws<Exception>(() => table.GetCreationStatement(DBType.SQLServer));
        }

        [Fact]
        public void IndexesAndForeignKeys()
        {
            var index = new DBEntityIndex("idx_a", "item", true) { Columns = { "a", "b" }, Include = "c" };
            // The MySQL form uses BTREE and ignores Include, and the expected text keeps two
            // spaces after INDEX.
            Assert.Equal("CREATE UNIQUE INDEX  `idx_a` USING BTREE ON `item` (`a` ASC, `b` ASC);", index.GetCreationStatement(DBType.MySQL));
            // Only the SQL Server form emits INCLUDE for the extra column.
            Assert.Equal("CREATE UNIQUE NONCLUSTERED INDEX [idx_a] ON [dbo].[item]([a] ASC, [b] ASC) INCLUDE([c]);", index.GetCreationStatement(DBType.SQLServer));

            index.GenerateIndexName();
            // The generated name is idx_ followed by the table and each column, all joined with
            // underscores.
            Assert.Equal("idx_item_a_b", index.Name);
            var longIndex = new DBEntityIndex(new string('t', 60), false) { Columns = { "column" } };
            longIndex.GenerateIndexName();
            // With 60 characters of input the generated name would pass 63 characters, so the test
            // expects it cut to exactly 63.
            Assert.Equal(63, longIndex.Name.Length);

            var restrict = new DBEntityForeignKey("File", "DirID", "Dir", "ID", DBEntityForeignKey.ReferenceOptions.Restrict);
            Assert.Equal("ALTER TABLE File ADD CONSTRAINT `FK_File_DirID` FOREIGN KEY(`DirID`) REFERENCES `Dir`(`ID`) ON DELETE RESTRICT;", restrict.GetCreationStatement(DBType.MySQL));
            // Restrict maps to RESTRICT in MySQL but to NO ACTION here; the MySQL form leaves the
            // table name unquoted.
            Assert.Equal("ALTER TABLE [File] ADD CONSTRAINT [FK_File_DirID] FOREIGN KEY ([DirID]) REFERENCES [Dir] ([ID]) ON DELETE NO ACTION;", restrict.GetCreationStatement(DBType.SQLServer));
            var cascade = new DBEntityForeignKey("File", "DirID", "Dir", "ID", DBEntityForeignKey.ReferenceOptions.Cascade);
            Assert.EndsWith("ON DELETE CASCADE;", cascade.GetCreationStatement(DBType.SQLServer));
        }

        [Fact]
        public void ScriptedEntitiesPassTheirStatementThrough()
        {
            var entities = new DBEntity[]
            {
                new DBEntityView("v") { SqlStatement = "CREATE VIEW v AS SELECT 1;" },
                new DBEntityTrigger("t") { SqlStatement = "CREATE TRIGGER t;" },
                new DBEntityStoredProcedure("p") { SqlStatement = "CREATE PROCEDURE p;" },
                new DBEntityFunction("f") { SqlStatement = "CREATE FUNCTION f;" }
            };
            foreach (DBType db in new[] { DBType.MySQL, DBType.SQLServer })
            {
                // Views, triggers, procedures and functions return their SqlStatement unchanged
                // for both types.
                Assert.Equal(new[] { "CREATE VIEW v AS SELECT 1;", "CREATE TRIGGER t;", "CREATE PROCEDURE p;", "CREATE FUNCTION f;" },
                    entities.Select(e => e.GetCreationStatement(db)));
            }
        }

        [Fact]
        public void PartitioningIsForSqlServerOnly()
        {
            var function = new DBEntityPartitionFunction("pf") { SqlStatement = "(int) AS RANGE LEFT FOR VALUES (1, 2)" };
            var scheme = new DBEntityPartitionScheme("ps", "pf");
            var index = new DBEntityPartitionIndex("log", "part", "ps");
            // The function statement is built from "CREATE PARTITION FUNCTION", the name, the
            // stored fragment and a closing semicolon.
            Assert.Equal("CREATE PARTITION FUNCTION pf (int) AS RANGE LEFT FOR VALUES (1, 2);", function.GetCreationStatement(DBType.SQLServer));
            // The scheme maps every partition of the function to the PRIMARY filegroup.
            Assert.Equal("CREATE PARTITION SCHEME ps AS PARTITION pf ALL TO ([PRIMARY]);", scheme.GetCreationStatement(DBType.SQLServer));
            // The clustered index is named IX_table_column and placed on the scheme, keyed by the
            // partition column.
            Assert.Equal("CREATE CLUSTERED INDEX [IX_log_part] ON [dbo].[log]([part] ASC) ON [ps]([part]);", index.GetCreationStatement(DBType.SQLServer));
            // For MySQL all three partition entities produce an empty string rather than throwing.
            Assert.All(new DBEntity[] { function, scheme, index }, e => Assert.Equal(string.Empty, e.GetCreationStatement(DBType.MySQL)));
        }

        [Fact]
        public void GetEntitiesKeepsWhatTheRestrictionAllows()
        {
            var definition = new DBDefinition();
            var table = ItemTable();
            var function = new DBEntityPartitionFunction("pf");
            var view = new DBEntityView("v") { DbTypeRestriction = DBType.MySQL };
            definition.AddEntity(table);
            definition.AddEntity(function);
            definition.AddEntity(view);
            // Entities keep insertion order; the table has no restriction and so appears for both
            // types, the partition function only for SQL Server, and the view only for MySQL.
            Assert.Equal(new DBEntity[] { table, view }, definition.GetEntities(DBType.MySQL));
            Assert.Equal(new DBEntity[] { table, function }, definition.GetEntities(DBType.SQLServer));
        }
    }
}
