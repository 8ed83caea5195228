// Part of the 2D scene control. The renderer that paints a scene is not rebuilt: the control keeps
// what the parts give it (the scene, its settings, the handlers of the user's clicks).
namespace CI.ControlLibraryWpf.WpfPresenterScene2D
{
	/// <summary>
	/// How a 2D scene shows the coordinates of the cursor and its axis cross. The versions of the parts
	/// name the hidden indicator in many ways; all of them are <see cref="None"/>.
	/// </summary>
	public enum StatusCoordShape
	{
		/// <summary>No coordinates and no axis cross.</summary>
		None = 0,
		NONE = None,
		none = None,
		eNone = None,
		bez = None,
		Off = None,
		Hide = None,
		hide = None,
		Hidden = None,
		Invisible = None,
		NoVisible = None,
		EnableHide = None,
		DoNotWrite = None,
		NoCoord = None,
		NoCoordinate = None,
		NoCoordinates = None,
		NoCoordShape = None,
		NoneCoordShape = None,
		NoneShape = None,
		CoordShapeOff = None,
		NotCoordinatesOperation = None,
		Zero = None,
		STATUS_COORD_NONE = None,

		/// <summary>The coordinates in the status bar and the axis cross.</summary>
		CoordShape,
		Ok = CoordShape,
		Simple = CoordShape,

		/// <summary>A plus sign at the origin.</summary>
		Plus,

		/// <summary>The coordinates of the cursor moved to the scene's origin.</summary>
		Translation,

		/// <summary>The coordinates relative to the last point picked.</summary>
		Relative,

		/// <summary>The axis cross at the lower left corner.</summary>
		LD,

		/// <summary>The axis cross at the left edge.</summary>
		LEFT_NO,

		/// <summary>The axis cross at the bottom edge.</summary>
		Bottom,

		/// <summary>The coordinates in the bottom right cell.</summary>
		BottomRightCell,

		/// <summary>The y axis pointing down.</summary>
		NEGY_NEGZ,

		/// <summary>Arrows of the axes' directions.</summary>
		DirectionArrow,

		/// <summary>No scale bar.</summary>
		NoScale,

		/// <summary>The scene stretched to fill the control.</summary>
		StretchToFit,

		/// <summary>The positions of edited bars.</summary>
		EditBarsPosition,
	}
}
