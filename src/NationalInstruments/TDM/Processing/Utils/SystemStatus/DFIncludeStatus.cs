/*
 * Enumerates inclusion states; eIncludeNotIncluded is 0, the default value, and the remaining
 * members number 1 through 5.
 */
namespace NationalInstruments.TDM.Processing.Utils.SystemStatus
{
    public enum DFIncludeStatus
    {
        eIncludeNotIncluded = 0, 
        eIncluded, 
        eIncludedButNotAvailable, 
        eIncludedAsFavorite, 
        eIncludedAsFavoriteCrawlNotFinished, 
        eIncludedButNotValidated
    }
}
