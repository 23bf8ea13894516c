namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
    /// <summary>
    /// Describes the type of an element
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// eFile is 1 and eDataPlugin is 2, and both follow from declaration order.
        /// </summary>
        eFolder = 0, 
        eFile, 
        eDataPlugin
    }
}
