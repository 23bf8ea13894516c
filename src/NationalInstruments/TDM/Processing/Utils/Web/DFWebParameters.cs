namespace NationalInstruments.TDM.Processing.Utils.Web
{
    /// <summary>
    /// Webserver requests parameters
    /// </summary>
    public struct DFWebParameters
    {

        /// <summary>
        /// The search area identify.
        /// </summary>
        public const string SearchArea = "sa_uuid";

        /// <summary>
        /// The search area swap identifier
        /// </summary>
        public const string SearchAreaSwap = "sa_uuid_swap";

        /// <summary>
        /// The raw data area identifier
        /// </summary>
        public const string RawDataArea = "rda_uuid";

        /// <summary>
        /// The raw data area swap identifier
        /// </summary>
        public const string RawDataAreaSwap = "rda_uuid_swap";

        /// <summary>
        /// An identifier for a data area (e.g. rawdata, search or swap area)
        /// </summary>
        public const string DataArea = "da_uuid";

        /// <summary>
        /// The exclude folder identifier
        /// </summary>
        public const string ExcludeFolder = "ef_uuid";

        /// <summary>
        /// The parameter for the path to the backup file.
        /// </summary>
        public const string BackupFilepath = "backupFilepath";

        /// <summary>
        /// Indicates if the DataFinder should also create a IndexService FIS.
        /// </summary>
        public const string CreateFisDataFinder = "createFisDataFinder";

        /// <summary>
        /// Type of the request (limitation, operator, ...)
        /// </summary>
        public const string Type = "type";

        /// <summary>
        /// Individual folder id
        /// </summary>
        public const string FolderId = "folder_id";

        /// <summary>
        /// Folder path
        /// </summary>
        public const string FolderPath = "folder_path";

        /// <summary>
        /// Single file path.
        /// </summary>
        public const string FilePath = "file_path";

        /// <summary>
        /// Reindex flag.
        /// </summary>
        public const string Reindex = "reindex";

        /// <summary>
        /// Reprocess flag.
        /// </summary>
        public const string Reprocess = "reprocess";

        /// <summary>
        /// Exclude subfolders when reindexing or reprocessing.
        /// </summary>
        public const string ExcludeSubFolders = "exclude_subfolders";

        /// <summary>
        /// Indicates if the response should also inlude data plugins.
        /// </summary>
        public const string IncludeDataPlugins = "include_dataplugins";

        /// <summary>
        /// Id type (e.g. "stream" or "mdm").
        /// </summary>
        public const string IdType = "id_type";

        /// <summary>
        /// A uuid for the annotation.
        /// </summary>
        public const string ErrorGuid = "err_uuid";


        /// <summary>
        /// The <see cref="string"/> list of the requested data plugins.
        /// </summary>
        public const string DataPluginList = "dataplugins";

        /// <summary>
        /// Indicates if the request should include icon data.
        /// </summary>
        public const string IncludeDataPluginIcons = "include_icons";

        /// <summary>
        /// File extension param name.
        /// </summary>
        public const string FileExtensionName = "extension_name";

        /// <summary>
        /// Optional data plugin
        /// </summary>
        public const string DataPlugin1 = "dataplugin_1";

        /// <summary>
        /// Optional plugin2
        /// </summary>
        public const string DataPlugin2 = "dataplugin_2";

        /// <summary>
        /// Position to re-insert the file.
        /// </summary>
        public const string Position = "position";

        /// <summary>
        /// Restart data finder.
        /// </summary>
        public const string Restart = "restart";

        /// <summary>
        /// The index status of a single file.
        /// </summary>
        public const string IndexStatus = "index_status";

        /// <summary>
        /// Status parameter.
        /// </summary>
        public const string Status = "status";

        /// <summary>
        /// The number of results per search.
        /// </summary>
        public const string NumberOfResults = "number_of_results";

        /// <summary>
        /// File Id.
        /// </summary>
        public const string FileId = "file_id";

        /// <summary>
        /// Name of the federation,
        /// </summary>
        public const string FederationName = "federation_name";

        /// <summary>
        /// Update flag
        /// </summary>
        public const string Update = "update";

        /// <summary>
        /// Force data finder to process missing files.
        /// </summary>
        public const string Force = "force";

        /// <summary>
        /// Refresh data finder 
        /// </summary>
        public const string Refresh = "refresh";

        /// <summary>
        /// Validate reindex request, without actually indexing.
        /// </summary>
        public const string ValidateOnly = "validate_only";

        /// <summary>
        /// Json users.
        /// </summary>
        public const string Users = "users";

        /// <summary>
        /// SearchAreaId from the search area you import from (for replicate).
        /// </summary>
        public const string FromSearchArea = "from_sa_uuid";

        /// <summary>
        /// SearchAreaDirectory from the search area you import from (for replicate).
        /// </summary>
        public const string FromDirectory = "from_directory";

        /// <summary>
        /// Indicated if the index should be cleared before replicating.
        /// </summary>
        public const string RemoveExisting = "remove_existing";

        /// <summary>
        /// Exclude file index data.
        /// </summary>
        public const string ExcludeIndex = "exclude_index";

        /// <summary>
        /// Optimization status custom properties.
        /// </summary>
        public const string OptimizeCustomProperties = "optimize_custom_properties";

        /// <summary>
        /// Prevent the index actually commiting changes to disk.
        /// </summary>
        public const string PreventCommit = "prevent_commit";

        /// <summary>
        /// Version number.
        /// </summary>
        public const string Version = "version";

        /// <summary>
        /// Crawl area identifier.
        /// </summary>
        public const string CrawlArea = "ca_uuid";

        /// <summary>
        /// Crawl area swap identifier.
        /// </summary>
        public const string CrawlAreaSwap = "ca_uuid_swap";
    }
}
