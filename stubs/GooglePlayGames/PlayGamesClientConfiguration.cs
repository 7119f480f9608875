// Stand-in for Google Play Games' PlayGamesClientConfiguration (GooglePlayGames.BasicApi) and its Builder: carries nothing, as saved games are always on in the stand-in.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
