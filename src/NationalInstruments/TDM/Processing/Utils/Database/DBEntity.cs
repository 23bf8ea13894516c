using System;
namespace NationalInstruments.TDM.Processing.Utils.Database
{
	/// <summary>
	/// Base for a schema object that produces DDL for MySQL or SQL Server.
	/// </summary>
	public abstract class DBEntity
	{
		public DBEntity(string name, DBEntityType entityType)
		{
			Name = name;
			EntityType = entityType;
			DbTypeRestriction = null;
		}

		/// <summary>
		/// Get the name of the database entity
		/// </summary>
		public string Name { get; protected set; }
		/// <summary>
		/// Get database entity type
		/// </summary>
		public DBEntityType EntityType { get; private set; }
		/// <summary>
		/// Get or set database restriction
		/// </summary>
		public DBType? DbTypeRestriction { get; set; }

		/// <summary>
		/// Retrieve SQL creation code
		/// </summary>
		/// <param name="dbType">database type</param>
		/// <returns>SQL creation code</returns>
		public string GetCreationStatement(DBType dbType)
		{
			if(DbTypeRestriction != null)
			{
				if(DbTypeRestriction.Value != dbType)
				{
					// A restricted entity returns an empty statement for other database types
					// instead of throwing; callers should skip empty strings.
					return string.Empty;
				}
			}

			switch (dbType)
			{
				case DBType.MySQL:
					return GetMySQLCreationStatement();
				case DBType.SQLServer:
					return GetSQLServerCreationStatement();
				default:
					throw new NotSupportedException("Unknown database type.");
			}
		}

		/// <summary>
		/// Retrieve MySQL specific creation code
		/// </summary>
		/// <returns>MySQL specific creation code</returns>
		protected abstract string GetMySQLCreationStatement();
		/// <summary>
		/// Retrieve SQL Server specific creation code
		/// </summary>
		/// <returns>SQL Server specific creation code</returns>
		protected abstract string GetSQLServerCreationStatement();
	}
}
