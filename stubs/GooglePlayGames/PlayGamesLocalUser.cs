// Stand-in for Google Play Games' PlayGamesLocalUser: the local player, with a fixed id, name and e-mail while signed in.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public const string LocalPlayerId = "local_player";
        public const string LocalPlayerName = "Local Player";
        public const string LocalPlayerEmail = "local_player@localhost";

        readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        public bool authenticated
        {
            get { return platform.IsAuthenticated(); }
        }

        public string id
        {
            get { return authenticated ? LocalPlayerId : string.Empty; }
        }

        public string userName
        {
            get { return authenticated ? LocalPlayerName : string.Empty; }
        }

        public string Email
        {
            get { return authenticated ? LocalPlayerEmail : string.Empty; }
        }

        /// <summary>
        /// Signs in through the platform, so its SignInSucceeds setting decides the result, and id,
        /// userName and Email switch with it.
        /// </summary>
        public void Authenticate(System.Action<bool> callback)
        {
            platform.Authenticate(callback);
        }
    }
}
