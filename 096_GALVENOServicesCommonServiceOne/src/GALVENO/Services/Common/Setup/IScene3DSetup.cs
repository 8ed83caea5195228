namespace GALVENO.Services.Common.Setup
{
    /// <summary>
    /// The 3D scene's settings that the views read when they set up their viewport (the DRD
    /// editor's backgrounds, the steel service's shading and antialiasing).
    /// </summary>
    public interface IScene3DSetup
    {
        /// <summary>Whether the viewport shows its background (and the coordinate system icon).</summary>
        bool ShowBackground { get; }

        /// <summary>Whether the symbols are drawn over a background.</summary>
        bool ShowSymbolBackground { get; }

        /// <summary>Whether the viewport draws shadows.</summary>
        bool Shade { get; }

        /// <summary>Whether the viewport asks for antialiasing.</summary>
        bool EnableAntiAliasing { get; }

        /// <summary>Whether the viewport asks for hardware acceleration.</summary>
        bool AskForHardwareAcceleration { get; }
    }
}
