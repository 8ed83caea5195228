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
		Cut = 11
	}
}
