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

	public enum CodeType
	{
		EC,
		EC3,
		EC3EN,
		EC3_EN,
		EUROCODE,
		DIN18800,
		SIA263,
		AISC360,
		ANSI360,
		ACI_318,
		American,
		AS4100,
		RUSNIP,
		ECEN,
		eurocode,
		eEuropean,
		DIN,
		SI,
		SIA,
		AISC,
		eAmerican,
		CSA,
		CISC,
		CAN,
		eCanadian,
		AS,
		AUS,
		eAustralian,
		GB,
		CHN,
		eChinese,
		HKG,
		eHongKong,
		IND,
		eIndian,
		RUS,
		SP,
		eSnip
	}
}
