using System;

namespace NationalInstruments.TDM.Processing.Utils.Database
{
    /// <summary>
    /// Represents a partition function for a partitionend table ( currently support sql server only )
    /// </summary>
    public class DBEntityPartitionFunction : DBEntity
    {
        #region Constructor
        /// <summary>
        /// Partition functions are limited to SQL Server, and the MySQL builder throws for them.
        /// </summary>
        public DBEntityPartitionFunction(string name) : base(name, DBEntityType.PartitionFunction)
        {
            DbTypeRestriction = DBType.SQLServer;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the complete statement for the function to create.
        /// </summary>
        public string SqlStatement { get; set; }
        #endregion

        protected override string GetMySQLCreationStatement()
        {
            throw new NotSupportedException();
        }

        protected override string GetSQLServerCreationStatement()
        {
            // SqlStatement must hold everything that follows the function name, such as the
            // parameter type and the RANGE clause.
            return string.Format("CREATE PARTITION FUNCTION {0} {1};", Name, SqlStatement);
        }
    }
}
