// Stand-in for Google Play Games' saved-game enums (GooglePlayGames.BasicApi.SavedGame): request status and conflict strategy.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        AuthenticationError = -3,
        BadInputError = -4
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime = 1,
        UseOriginal = 2
    }
}
