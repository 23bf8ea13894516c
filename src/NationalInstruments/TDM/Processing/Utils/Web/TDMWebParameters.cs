namespace NationalInstruments.TDM.Processing.Utils.Web
{
    /// <summary>
    /// Request parameter names for folder and file requests. FolderPath, FileId and Refresh use the
    /// same strings as DFWebParameters. Const values are copied into calling assemblies when those
    /// compile, so after changing one, rebuild every assembly that uses it. Changing a value breaks
    /// clients that still send the old name.
    /// </summary>
    public struct TDMWebParameters
    {
        /// <summary>
        /// The folder path parameter. 
        /// </summary>
        public const string FolderPath = "folder_path";

        /// <summary>
        /// The include files parameter for folder requests. 
        /// </summary>
        public const string IncludeFiles = "include_files";

        /// <summary>
        /// The search pattern for file names.
        /// </summary>
        public const string SearchPattern = "search_pattern";

        /// <summary>
        /// Path to the file or folder.
        /// </summary>
        public const string Path = "path";

        /// <summary>
        /// Active configuration of a product
        /// </summary>
        public const string ActiveConfig = "active_config";

        /// <summary>
        /// The name of a property.
        /// </summary>
        public const string Name = "name";

        /// <summary>
        /// The file id parameter.
        /// </summary>
        public const string FileId = "file_id";

        /// <summary>
        /// Refresh folder information.
        /// </summary>
        public const string Refresh = "refresh";

        /// <summary>
        /// Offset for list queries.
        /// </summary>
        public const string Offset = "offset";

        /// <summary>
        /// Number of items to return.
        /// </summary>
        public const string Limit = "limit";

        /// <summary>
        /// A json filter for list Queries.
        /// </summary>
        public const string Filters = "filters";

        /// <summary>
        /// Expand informations.
        /// </summary>
        public const string Expand = "expand";
    }
}
