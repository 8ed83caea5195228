namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The stress-strain diagram of concrete for the design of sections.</summary>
	public enum ConcDiagramType
	{
		Parabolic,
		BiParabolic,
		Bilinear,
		BilinearNoD,
		CDT_PARABOLA_RECTANGLE,
		CDT_TRILINEAR,
		ConcDiagramTypeBilinear,
		ConcDiagramTypeParabolic,
		ConstantNoD,
		EC2,
		For_C90_105,
		Linear,
		ModifiedHognestad,
		ParabolicRectangular,
		UserDefined,
		cdtRectangle
	}
}
