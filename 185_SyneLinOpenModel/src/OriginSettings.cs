using System;

namespace SyneLin.OpenModel
{
	public class OriginSettings
	{
		public CountryCode CountryCode { get; set; }
		public CrossSectionConversionTable CrossSectionConversionTable { get; set; }

		/// <summary>Another name of <see cref="CrossSectionConversionTable"/>.</summary>
		[System.Xml.Serialization.XmlIgnore]
		public CrossSectionConversionTable CrossSectionConversionMethod { get => CrossSectionConversionTable; set => CrossSectionConversionTable = value; }
		public DateTime DateOfCreate { get; set; }
		public string ProjectName { get; set; }
		public string ProjectDescription { get; set; }
		public string Author { get; set; }
		public bool CheckEquilibrium { get; set; }
		public bool ImportRecommendedWelds { get; set; }
		public bool FromSelection { get; set; }
	}
}
