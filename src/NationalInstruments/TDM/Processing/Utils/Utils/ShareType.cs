/*
 * Enumerates share kinds; Disk through IPC are 0 to 3, and Special is int.MinValue, the sign bit
 * alone.
 */
namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    using System;

    [Flags]
    public enum ShareType
    {
        Disk = 0,
        Printer = 1,
        Device = 2,
        IPC = 3,
        Special = int.MinValue
    }
}
