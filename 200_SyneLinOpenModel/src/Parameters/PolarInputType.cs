using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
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

namespace SyneLin.OpenModel.Parameters
{

	public enum PolarInputType
	{
		None,
		Angle,
		Position_0,
		RowsCols,
		Length,
		EdgesDist,
		Corner,
		FromCentroid_CountAndStep,
		PolarTurning,
		RadiusAndCount,
		UsingCount,
		Polar,
		Number,
		UsingAngles,
		LeftTop,
		Interaxis
	}
}
