/*
 * Enumerates the kinds of database object a DBEntity stands for; entity classes such as
 * DBEntityTable and DBEntityTrigger pass their member to the base constructor.
 */
namespace NationalInstruments.TDM.Processing.Utils.Database
{
    /// <summary>
    /// Provides available entity types
    /// </summary>
    public enum DBEntityType
    {
        Table = 1,
        View = 2,
        Index = 3,
        Trigger = 4,
        StoredProcedure = 5,
        ForeignKey = 6,
        Function = 7,
        Database = 8,
        PartitionFunction = 9,
        PartitionScheme = 10
    }
}
