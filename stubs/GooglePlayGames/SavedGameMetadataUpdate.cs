// Stand-in for Google Play Games' SavedGameMetadataUpdate (GooglePlayGames.BasicApi.SavedGame) and its Builder: the new description of a commit.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }

        public class Builder
        {
            string description;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = description };
            }
        }
    }
}
