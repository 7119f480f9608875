// Stand-in for Google Play Games' SavedGameMetadataUpdate (GooglePlayGames.BasicApi.SavedGame) and its Builder: the new description and played time of a commit.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }

        public System.TimeSpan? UpdatedPlayedTime { get; private set; }

        /// <summary>
        /// Play Games' Builder can also set a cover image; this one keeps only the description and
        /// played time.
        /// </summary>
        public class Builder
        {
            string description;
            System.TimeSpan? playedTime;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(System.TimeSpan newPlayedTime)
            {
                playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = description, UpdatedPlayedTime = playedTime };
            }
        }
    }
}
