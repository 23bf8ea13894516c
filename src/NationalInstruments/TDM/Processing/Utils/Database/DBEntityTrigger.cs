/*
 * Represents a trigger as a DBEntity whose creation text is the caller-supplied SqlStatement,
 * handed back unchanged for both MySQL and SQL Server.
 */
namespace NationalInstruments.TDM.Processing.Utils.Database
{
    public class DBEntityTrigger : DBEntity
    {
        #region Constructor

        public DBEntityTrigger(string name) : base(name, DBEntityType.Trigger)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the complete statement for the trigger to create.
        /// </summary>
        public string SqlStatement { get; set; }

        #endregion

        /// <summary>
        /// No wrapping or dialect translation happens, so SqlStatement must already suit the target
        /// server; if it was never set, null is returned.
        /// </summary>
        protected override string GetMySQLCreationStatement()
        {
            return this.SqlStatement;
        }

        protected override string GetSQLServerCreationStatement()
        {
            return this.SqlStatement;
        }
    }
}
