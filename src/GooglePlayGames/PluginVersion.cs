namespace GooglePlayGames
{
#if UNITY_5_5_OR_NEWER
    using UnityEngine.Scripting;

    [Preserve]
#endif
    public class PluginVersion
    {
        public const int VersionInt = 2320;
        public const string VersionString = "0.9.10";
        public const long MinGmsCoreVersionCode = 6111000L;
    }
}
