namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
    /// <summary>
    /// Describes the statistic type (e.g. extended indexing statistics)
    /// </summary>
    public enum DFStatisticType
    {
        /// <summary>
        /// These values are implicit, starting at 0, so reordering the members changes their
        /// values.
        /// </summary>
        eExtendedIndexStatistics, 
        eActivatedDataPlugins
    }
}
