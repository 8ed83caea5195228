using System;
using System.Globalization;
using System.Xml.Linq;
using SyneLin.WsBase.Properties;

namespace GALVENO.Services.Common.Setup
{
    /// <summary>
    /// The user's 3D scene settings. A new instance holds the saved settings (the defaults until
    /// the user saves some); Save keeps its values in the shared user settings, where the next new
    /// instance reads them.
    /// </summary>
    public class Scene3DSetup : IScene3DSetup
    {
        public Scene3DSetup()
        {
            Load(SharedAppSettings.Default.Scene3DSetup);
        }

        public bool ShowBackground { get; set; } = true;

        public bool ShowSymbolBackground { get; set; } = true;

        public bool Shade { get; set; }

        public bool EnableAntiAliasing { get; set; } = true;

        public bool AskForHardwareAcceleration { get; set; } = true;

        public double PerspectiveZoomSpeed { get; set; } = 1.0;

        public int AntialisingGrade { get; set; }

        public bool BackfaceMaterial { get; set; } = true;

        public bool FocusManCloudEnabled { get; set; }

        public double MouseWheelZoomSpeed { get; set; } = 1.0;

        /// <summary>Whether members are drawn with one-dimensional textures.</summary>
        public bool Use1DTextures { get; set; }

        /// <summary>Whether the graphics adapter can't render off screen, so hidden scene windows stay on screen.</summary>
        public bool IncompatibleAdapter { get; set; }

        /// <summary>The scale of the force arrows.</summary>
        public double ForceScale { get; set; } = 1.0;

        public double GetForceScale()
        {
            return ForceScale;
        }

        /// <summary>Keeps these settings as the user's 3D scene settings.</summary>
        public void Save()
        {
            XElement xml = new XElement(nameof(Scene3DSetup),
                new XAttribute(nameof(ShowBackground), ShowBackground),
                new XAttribute(nameof(ShowSymbolBackground), ShowSymbolBackground),
                new XAttribute(nameof(Shade), Shade),
                new XAttribute(nameof(EnableAntiAliasing), EnableAntiAliasing),
                new XAttribute(nameof(AskForHardwareAcceleration), AskForHardwareAcceleration),
                new XAttribute(nameof(Use1DTextures), Use1DTextures),
                new XAttribute(nameof(IncompatibleAdapter), IncompatibleAdapter),
                new XAttribute(nameof(ForceScale), ForceScale.ToString("R", CultureInfo.InvariantCulture)),
                new XAttribute(nameof(PerspectiveZoomSpeed), PerspectiveZoomSpeed.ToString("R", CultureInfo.InvariantCulture)),
                new XAttribute(nameof(AntialisingGrade), AntialisingGrade.ToString(CultureInfo.InvariantCulture)),
                new XAttribute(nameof(BackfaceMaterial), BackfaceMaterial),
                new XAttribute(nameof(FocusManCloudEnabled), FocusManCloudEnabled),
                new XAttribute(nameof(MouseWheelZoomSpeed), MouseWheelZoomSpeed.ToString("R", CultureInfo.InvariantCulture)));
            SharedAppSettings.Default.Scene3DSetup = xml.ToString(SaveOptions.DisableFormatting);
            SharedAppSettings.Default.Save();
        }

        /// <summary>
        /// Reads the saved settings; a value that is missing or can't be read keeps its default.
        /// </summary>
        private void Load(string saved)
        {
            if (string.IsNullOrWhiteSpace(saved))
            {
                return;
            }

            XElement xml;
            try
            {
                xml = XElement.Parse(saved);
            }
            catch (System.Xml.XmlException)
            {
                return;
            }

            ShowBackground = ReadBool(xml, nameof(ShowBackground), ShowBackground);
            ShowSymbolBackground = ReadBool(xml, nameof(ShowSymbolBackground), ShowSymbolBackground);
            Shade = ReadBool(xml, nameof(Shade), Shade);
            EnableAntiAliasing = ReadBool(xml, nameof(EnableAntiAliasing), EnableAntiAliasing);
            AskForHardwareAcceleration = ReadBool(xml, nameof(AskForHardwareAcceleration), AskForHardwareAcceleration);
            Use1DTextures = ReadBool(xml, nameof(Use1DTextures), Use1DTextures);
            IncompatibleAdapter = ReadBool(xml, nameof(IncompatibleAdapter), IncompatibleAdapter);
            if (double.TryParse((string)xml.Attribute(nameof(ForceScale)), NumberStyles.Float, CultureInfo.InvariantCulture, out double forceScale))
            {
                ForceScale = forceScale;
            }
            PerspectiveZoomSpeed = ReadDouble(xml, nameof(PerspectiveZoomSpeed), PerspectiveZoomSpeed);
            if (int.TryParse((string)xml.Attribute(nameof(AntialisingGrade)), NumberStyles.Integer, CultureInfo.InvariantCulture, out int grade))
            {
                AntialisingGrade = grade;
            }
            BackfaceMaterial = ReadBool(xml, nameof(BackfaceMaterial), BackfaceMaterial);
            FocusManCloudEnabled = ReadBool(xml, nameof(FocusManCloudEnabled), FocusManCloudEnabled);
            MouseWheelZoomSpeed = ReadDouble(xml, nameof(MouseWheelZoomSpeed), MouseWheelZoomSpeed);
        }

        private static double ReadDouble(XElement xml, string name, double fallback)
        {
            return double.TryParse((string)xml.Attribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : fallback;
        }

        private static bool ReadBool(XElement xml, string name, bool fallback)
        {
            return bool.TryParse((string)xml.Attribute(name), out bool value) ? value : fallback;
        }
    }
}
