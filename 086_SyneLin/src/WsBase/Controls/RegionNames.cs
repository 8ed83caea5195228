/*
 * Holds string keys that name UI regions and controls, so code that registers and code that looks
 * up a region share one spelling.
 */
namespace SyneLin.WsBase.Controls
{
    public static class RegionNames
    {
        /// <summary>
        /// The first group names regions. StatusBarRegion's value is spelled "StatusbarRegion", so
        /// any lookup must use this constant rather than retyping the text.
        /// </summary>
        public const string NavigatorRegion = "NavigatorRegion";
        public const string MainRegion = "MainRegion";
        public const string DataRegion = "DataRegion";
        public const string DetailRegion = "DetailRegion";
        public const string MainToolBarRegion = "MainToolBarRegion";
        public const string StatusBarRegion = "StatusbarRegion";
        public const string MainRegionController = "MainRegionController";

        /// <summary>
        /// The second group names controls, not regions.
        /// </summary>
        public const string NavigatorControl = "NavigatorControl";
        public const string ToolBarControl = "ToolBarControl";
        public const string PresentManagerControl = "PresentManagerControl";
        public const string SceneManagerControl = "SceneManagerControl";
    }
}
