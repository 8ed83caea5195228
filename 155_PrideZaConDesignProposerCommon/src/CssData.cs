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
	}

	public enum Shape
	{
		Open = 0,
		Close = 1,
	}

	/// <summary>
	/// One is zero, so an unset profile counts as single.
	/// </summary>
	public enum IntegralityType
	{
		One = 0,
		Compound = 1,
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
