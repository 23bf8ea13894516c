namespace NationalInstruments.TDM.Processing.Utils.Web
{
    /// <summary>
    /// Web parameter for the Analysis Server.
    /// </summary>
    public struct ASWebParameters
    {

        /// <summary>
        /// The Analysis-Server Parameter for the server identifier
        /// </summary>
        public const string AnalysisServer = "as_uuid";

        /// <summary>
        /// Identifier for the analysis procedure.
        /// </summary>
        public const string AnalysisProcedure = "ap_uuid";

        /// <summary>
        /// The data source file identifier
        /// </summary>
        public const string DataSourceDf = "dsdf_uuid";

        /// <summary>
        /// The data source file path and identifier
        /// </summary>
        public const string DataSourceAsam = "dsasam_uuid";

        /// <summary>
        /// Identifier for a manual task.
        /// </summary>
        public const string ManualTask = "mt_uuid";

        /// <summary>
        /// A schedule task identifier.
        /// </summary>
        public const string ScheduleTask = "st_uuid";

        /// <summary>
        /// Trigger task identifier.
        /// </summary>
        public const string TriggerTask = "tt_uuid";

        /// <summary>
        /// Task execution identifier.
        /// </summary>
        public const string TaskExecution = "te_uuid";

        /// <summary>
        /// Sub task identifier
        /// </summary>
        public const string SubTask = "subt_uuid";

        /// <summary>
        /// The local only property identifier.
        /// </summary>
        public const string LocalOnly = "localonly";

        /// <summary>
        /// A cancel execution identifier.
        /// </summary>
        public const string CancelExecution = "cancelexecution";

        /// <summary>
        /// A backup file path.
        /// </summary>
        public const string BackupFilepath = "backupFilepath";

        /// <summary>
        /// A restart flag, telling if the manager should restart or reconnect.
        /// </summary>
        public const string Restart = "restart";

        /// <summary>
        /// Property that tells us if it should also include the empty tasks or empty task executions.
        /// </summary>
        public const string IncludeEmpty = "includeempty";

        /// <summary>
        /// Workspace property
        /// </summary>
        public const string Workspace = "workspace";
    }
}
