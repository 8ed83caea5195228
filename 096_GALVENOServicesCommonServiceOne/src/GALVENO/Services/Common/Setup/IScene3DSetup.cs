namespace GALVENO.Services.Common.Setup
{
    /// <summary>
    /// The 3D scene's settings that the views read when they set up their viewport (the DRD
    /// editor's backgrounds, the steel service's shading and antialiasing, the member app's zoom steps).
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

        /// <summary>The zoom step of the perspective view.</summary>
        double PerspectiveZoomSpeed { get; }

        /// <summary>The antialiasing grade (0: none).</summary>
        int AntialisingGrade { get; }

        /// <summary>Whether the back faces of the entities get a material of their own.</summary>
        bool BackfaceMaterial { get; }

        /// <summary>Whether the viewport shows the focus cloud.</summary>
        bool FocusManCloudEnabled { get; }

        /// <summary>The zoom step of a turn of the mouse wheel.</summary>
        double MouseWheelZoomSpeed { get; }
    }
}
