using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel
{

	public class OriginSettings
	{
		public CountryCode CountryCode { get; set; }
		public CrossSectionConversionTable CrossSectionConversionTable { get; set; }
		public DateTime DateOfCreate { get; set; }
		public string ProjectName { get; set; }
		public string ProjectDescription { get; set; }
		public string Author { get; set; }
		public bool CheckEquilibrium { get; set; }
		public bool ImportRecommendedWelds { get; set; }
		public bool FromSelection { get; set; }
	}
}
