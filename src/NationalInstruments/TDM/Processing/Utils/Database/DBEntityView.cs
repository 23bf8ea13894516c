namespace NationalInstruments.TDM.Processing.Utils.Database
{
    /// <summary>
    /// Represents a database view.
    /// </summary>
    public class DBEntityView : DBEntity
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DBEntityView"/> class.
        /// </summary>
        /// <param name="name">The Name of the view.</param>
        public DBEntityView(string name) : base(name, DBEntityType.View)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the complete statement for the view to create.
        /// </summary>
        public string SqlStatement { get; set; }

        #endregion

        /// <summary>
        /// The same statement text is returned for MySQL and SQL Server. Any dialect differences
        /// have to be handled by whoever sets SqlStatement.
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
