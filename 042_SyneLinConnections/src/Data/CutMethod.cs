namespace SyneLin.Connections.Data
{
	public enum CutMethod
	{
		/// <summary>
		/// Ordinals are implicit, so inserting a member shifts the values of later ones.
		/// </summary>
		BoundingBox, Surface, Mitre, SurfaceAll,

		// Values that files of another version name (CutBeamByBeamLibCmd, CutBeamLibCmd, CutPlateCmd, LibCmdDefines): appended, so stored numbers keep theirs; a second name of one of its own values stands for that value.
		SurfaceOnce = 4,
		Copping = 5,
		Miter = Mitre,
		Bevel = 7,
		BeamBeam = 8,
		BevelPrepartionFlanges = 9,
		SurfaceAllowCut = 10,
		Cut = 11,

		// A value that 101's first-commit weld row names (a flame cut with an IV edge, read back by its name): appended.
		Flame_cutting__IV_edge_with_a___10_mm = 12
	}
}
