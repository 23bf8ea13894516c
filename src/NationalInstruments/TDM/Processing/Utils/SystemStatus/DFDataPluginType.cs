namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
    /// <summary>
    /// Type of data plugin. The difference is, if TDM I/O server related features can be used.
    /// </summary>
    public enum DFDataPluginType
    {
        /// <summary>
        /// Data plugin supports TDM I/O server related features.
        /// </summary>
        eDataPluginTDM, 

        /// <summary>
        /// Data plugin not supports TDM I/O server related features.
        /// </summary>
        eDataPluginDocument, 

        /// <summary>
        /// Type of the data plugin is not determined.
        /// </summary>
        eDataPluginUndetermined = 100
    }
}
