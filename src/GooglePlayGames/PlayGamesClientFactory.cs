using UnityEngine;
using GooglePlayGames.BasicApi;


namespace GooglePlayGames
{
    /// <summary>
    /// Factory for creating the Google Play games client.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        public PlayGamesClientFactory() {}

        /// <summary>
        /// Gets the platform-specific Google Play games client.
        ///
        /// In the Unity editor, we return a stub client, since the real client
        /// only works on an Android device. Everywhere else the Android client is returned.
        /// </summary>
        /// <returns>the platform-specific play games client</returns>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            // Application.isEditor stays true in editor play mode, so pressing Play in the editor
            // always gets DummyClient; only player builds construct the Android client.
            if (Application.isEditor) {
                return new DummyClient();
            }
            else {
                return new GooglePlayGames.Android.AndroidClient();
            }
        }
    }
}
