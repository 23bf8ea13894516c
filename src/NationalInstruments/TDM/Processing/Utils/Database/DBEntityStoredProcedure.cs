namespace NationalInstruments.TDM.Processing.Utils.Database
{
	/// <summary>
	/// The procedure script is returned unchanged for both databases, so it must suit the target
	/// database, or DbTypeRestriction must be set.
	/// </summary>
	public class DBEntityStoredProcedure : DBEntity
	{
		/// <summary>
		/// Initialize a new instance of the <see cref="DBEntityStoredProcedure"/> class.
		/// </summary>
		/// <param name="name">Stored procedure name.</param>
		public DBEntityStoredProcedure(string name)
			: base(name, DBEntityType.StoredProcedure)
		{
		}

		/// <summary>
		/// Stored procedure script.
		/// </summary>
		public string SqlStatement { get; set; }

		protected override string GetMySQLCreationStatement()
		{
			return SqlStatement;
		}

		protected override string GetSQLServerCreationStatement()
		{
			return SqlStatement;
		}
	}
}
