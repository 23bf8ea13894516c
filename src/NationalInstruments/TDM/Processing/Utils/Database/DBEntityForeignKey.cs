using System;
namespace NationalInstruments.TDM.Processing.Utils.Database
{
	/// <summary>
	/// Foreign key named FK_table_column; for example, table File and column DirID give
	/// FK_File_DirID.
	/// </summary>
	public class DBEntityForeignKey : DBEntity
	{
		public enum ReferenceOptions
		{
			Restrict,
			Cascade
		};

		public DBEntityForeignKey(string tableName, string columnName, string referenceTableName, string referenceColumnName, ReferenceOptions onDeleteOption)
			: base(string.Format("FK_{0}_{1}", tableName, columnName), DBEntityType.ForeignKey)
		{
			TableName = tableName;
			ColumnName = columnName;
			ReferenceTableName = referenceTableName;
			ReferenceColumnName = referenceColumnName;
			OnDeleteOption = onDeleteOption;
		}

		/// <summary>
		/// Returns foreign key constraints table name.
		/// </summary>
		public string TableName { get; private set; }
		/// <summary>
		/// Gets foreign key constraint column name.
		/// </summary>
		public string ColumnName { get; private set; }
		/// <summary>
		/// Gets foreign key constraint referenced table name.
		/// </summary>
		public string ReferenceTableName { get; private set; }
		/// <summary>
		/// Gets foreign key constraint referenced column name in referenced table.
		/// </summary>
		public string ReferenceColumnName { get; private set; }
		/// <summary>
		/// On delete reference option.
		/// </summary>
		public ReferenceOptions OnDeleteOption { get; private set; }

		protected override string GetMySQLCreationStatement()
		{
			string opt;
			switch (OnDeleteOption)
			{
				case ReferenceOptions.Restrict: opt = "RESTRICT"; break;
				case ReferenceOptions.Cascade: opt = "CASCADE"; break;
				default: throw new Exception("DBEntityForeignKey: unknown reference option.");
			}

			// The table name is not quoted here, unlike the constraint, column and referenced
			// names.
			return string.Format("ALTER TABLE {1} ADD CONSTRAINT `{0}` FOREIGN KEY(`{2}`) REFERENCES `{3}`(`{4}`) ON DELETE {5};", Name, TableName, ColumnName, ReferenceTableName, ReferenceColumnName, opt);
		}

		protected override string GetSQLServerCreationStatement()
		{
			string opt;
			switch (OnDeleteOption)
			{
				// RESTRICT maps to NO ACTION on SQL Server, which has no RESTRICT keyword.
				case ReferenceOptions.Restrict: opt = "NO ACTION"; break;
				case ReferenceOptions.Cascade: opt = "CASCADE"; break;
				default: throw new Exception("DBEntityForeignKey: unknown reference option.");
			}

			return string.Format("ALTER TABLE [{1}] ADD CONSTRAINT [{0}] FOREIGN KEY ([{2}]) REFERENCES [{3}] ([{4}]) ON DELETE {5};", Name, TableName, ColumnName, ReferenceTableName, ReferenceColumnName, opt);
		}
	}
}
