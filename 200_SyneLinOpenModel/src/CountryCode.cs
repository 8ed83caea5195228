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

	public enum CountryCode
	{
		None,
		ECEN,
		EC_EN,
		EN,
		ISO,
		NoCountry,
		American,
		AISC,
		AISC360_10_LRFD,
		AISC_LRFDStandard,
		Canada,
		CISC,
		CSA_CAN,
		CSA_USA,
		CSA_S16_01,
		CSA_S16_09,
		CSA_S16_14,
		CSA_S16_19,
		Australia,
		AUS,
		AS4100_1998,
		EN_AU,
		RUS,
		RUSNIP,
		CHN,
		CN_GB50017_2003,
		GB50300_13_S,
		HKG,
		India,
		IND,
		SIA,
		CYS,
		IR,
		CZ,
		DE,
		SK,
		PL,
		IT,
		UK,
		US,
		USA,
		CAN,
		MENA,
		Netherlands,
		Singapore,
		Turkey,
		EuroCode,
		CSN015006_1987,
		EN1993_Recommended,
		EN1993_CzechNationalAnnex,
		EN1993_TurkishNationalAnnex,
		EN1993_IranianNationalAnnex,
		eCountryCode_eEN,
		eCountryCode_eCZ,
		eCountryCode_eCZ_EN,
		eCountryCode_eDE,
		eCountryCode_ePL,
		eCountryCode_eRO,
		eCountryCode_eRU,
		eCountryCode_eRU_forOFD,
		AMERICA,
		AUSTRALIA,
		BELGIUM,
		ENGLAND,
		GERMAN,
		ITALY,
		SWEDEN,
		RUSSIA
	}
}
