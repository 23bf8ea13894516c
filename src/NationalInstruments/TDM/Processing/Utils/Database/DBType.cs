/*
 * Lists the two database kinds, MySQL and SQLServer, numbered 0 and 1.
 */
namespace NationalInstruments.TDM.Processing.Utils.Database
{
    public enum DBType
    {
        MySQL, SQLServer
    }
}
