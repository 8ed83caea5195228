using System;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Zero means the class was not given.
	/// </summary>
	public enum CssClass
	{
		NotSpecified = 0,
		Rectangle = 1,
		Square = 2,
		Tee = 3,
		Circle = 4,
		LSymetrical = 5,
		Asymetrical = 6,

		// Values that files of another version name (ConTypologyFactory, ConTypologyFactory.BuildTypology, ConTypologyFactory.CssData): appended, so stored numbers keep theirs.
		BXCROS = 7,
		Box = 8,
		Cross = 9,
		K = 10,
		KCROS = 11,
		KGAP = 12,
		KOVER = 13,
		NX = 14,
		Other = 15,
		Parabola = 16,
		Plus = 17,
		Tube = 18,
		XGROUP = 19,
		Y = 20

	}

	/// <summary>
	/// Zero means the form is unknown.
	/// </summary>
	public enum FormCode
	{
		Unknown = 0,
		I = 1,
		U = 2,
		L = 3,
		Z = 4,
		Rectangle = 5,
		Circle = 6,
		Tee = 7,
		Flat = 8,
		Rod = 9,
		Omega = 10,
		Compound = 11,
		General = 12,

		// Values that files of another version name (ClassificationExtensions): appended, so stored numbers keep theirs.
		Angle = 13,
		BoxSection = 14,
		ConnectionBox = 15,
		ConnectionTrapetzoid = 16,
		HollowSection = 17,
		ISection = 18,
		ISectionDoubleSymmetric = 19,
		MoreUnderSquare = 20,
		Pipe = 21,
		Plate = 22,
		RectVoute = 23,
		UVoute = 24
	}

	public enum Shape
	{
		Open = 0,
		Close = 1,

		// Values that files of another version name (ConTypologyFactory.CssData): appended, so stored numbers keep theirs.
		Flat = 2,
		Haunch = 3
	}

	/// <summary>
	/// One is zero, so an unset profile counts as single.
	/// </summary>
	public enum IntegralityType
	{
		One = 0,
		Compound = 1,

		// Values that files of another version name (ConTypologyFactory.CssData): appended, so stored numbers keep theirs.
		Fixed = 2,
		Pinned = 3
	}

	/// <summary>
	/// Profile data. Based on the type and sizes CSS is called.
	/// </summary>
	public class CssData
	{
		/// <summary>
		/// Size of CSS.
		/// </summary>
		public CssSize CssSize { get; set; } = new CssSize();

		/// <summary>
		/// ArcSegmentCount and MainSegmentCount are counts with no range checked here.
		/// </summary>
		public int ArcSegmentCount { get; set; }

		/// <summary>
		/// Specifies if CSS is defined by polygon or left/right depth and web thickness.
		/// </summary>
		public CssClass CssClass { get; set; }

		/// <summary>
		/// Defines type of profile.
		/// </summary>
		public IntegralityType IntegralityType { get; set; }

		/// <summary>
		/// Profile label.
		/// </summary>
		public string Label { get; set; }

		public int MainSegmentCount { get; set; }

		public Shape Shape { get; set; }

		/// <summary>
		/// Profile type. For example; SHS, Rec, I, Cat, TakP,...
		/// </summary>
		public string Type { get; set; }

		public FormCode FormCode { get; set; }

		public override string ToString()
		{
			// CssSize is created by default, but if set to null this line throws.
			return $"integrality = {IntegralityType}, shape = {Shape}, cssclass = {CssClass}, formcode = {FormCode}, type = {Type}, label = {Label}, size = {CssSize.Width}x{CssSize.Height}";
		}
	}
}
