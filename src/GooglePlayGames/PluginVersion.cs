using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Holds version info of the plugin.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// Version expressed as an integer
        /// </summary>
        public const int VersionInt = 2306;

        /// <summary>
        /// Human readable version string.
        /// </summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// The minimum Google Play Services APK version the plugin works with
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000L;
    }
}
