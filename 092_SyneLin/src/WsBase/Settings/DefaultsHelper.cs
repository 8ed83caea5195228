/*
 * Rewrites the favorite cross-section XML in the shared settings, replacing the group named
 * default with the default group names for a given country code, then saves the settings.
 */
namespace SyneLin.WsBase.Settings
{
    using System.Collections.Generic;
    using System.Xml;
    using GALVENO;
    using CI.Units;
    using GALVENO.UI.Common;

    public static class DefaultsHelper
    {
        public static void SetDefaultFavoritesCssInSharedAppSettings(CountryCode code)        
        {
            var favoritesText = Properties.SharedAppSettings.Default.FavoritesCrossSections;
            XmlDocument favdoc = new();
            favdoc.LoadXml(favoritesText);

            // Without a default group the method returns before saving, so the stored settings
            // stay untouched.
            XmlNode defaultCssGroup = favdoc.SelectSingleNode("//css[@name='default']");
            if (defaultCssGroup == null)
                return;

            defaultCssGroup.ParentNode.RemoveChild(defaultCssGroup);

            List<string> groups = SharedSettingsHelper.GetDefaultCss(code);
            groups.ForEach(groupName =>
            {
                XmlElement groupElement = favdoc.CreateElement("css");
                groupElement.SetAttribute("name", groupName);
                // New groups go under the root element, whatever parent held the removed group.
                favdoc.DocumentElement.AppendChild(groupElement);
            });

            Properties.SharedAppSettings.Default.FavoritesCrossSections = favdoc.InnerXml;
            Properties.SharedAppSettings.Default.Save();

        }
    }
}
