// Stand-in for Google Play Games: AndroidClient, the device client; logs its creation.
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.Android
{
    public class AndroidClient : IPlayGamesClient
    {
        public AndroidClient()
        {
            Debug.Log("[PlayGames] AndroidClient()");
        }
    }
}
