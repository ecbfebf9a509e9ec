// Stand-in for Google Play Games: DummyClient, the editor client; logs its creation.
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public class DummyClient : IPlayGamesClient
    {
        public DummyClient()
        {
            Debug.Log("[PlayGames] DummyClient()");
        }
    }
}
