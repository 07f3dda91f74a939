using UnityEngine;

namespace FreeCell
{
    /// <summary>
    /// Signs the player in and starts a multiplayer game.
    /// </summary>
    public class MultiplayerCtrl
    {
        public static MultiplayerCtrl Instance = new MultiplayerCtrl();

        public void SignInAndStartMPG()
        {
            Social.localUser.Authenticate(success =>
            {
                if (success) MultiGame.Instance().startMulti(Random.Range(1, 20000));
            });
        }
    }
}
