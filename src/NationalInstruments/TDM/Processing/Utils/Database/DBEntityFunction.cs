namespace NationalInstruments.TDM.Processing.Utils.Database
{
	/// <summary>
	/// Function script used as-is for both database types; it is null until SqlStatement is set.
	/// </summary>
	public class DBEntityFunction : DBEntity
	{
		/// <summary>
		/// Initialize a new instance of the <see cref="DBEntityFunction"/> class.
		/// </summary>
		/// <param name="name">Function name.</param>
		public DBEntityFunction(string name)
			: base(name, DBEntityType.Function)
		{
		}

		/// <summary>
		/// Function script.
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
