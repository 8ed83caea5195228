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

	public enum ConeBreakoutCheckType
	{
		None,
		DoNotCheck,
		CheckOnly,
		CheckAndBasePlateOnly,
		BasePlateOnly,
		CheckNone,
		Simple,
		All,
		SingleBoltGroup,
		Both,
		Shear,
		Tension,
		CheckSeperately,
		ForNonWeldedHeadBolts_Errors,
		ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm,
		ForWeldedHeadBolts_Errors,
		ForWeldedHeadBolts_WarningsAndErrors_Sj100mm
	}
}
