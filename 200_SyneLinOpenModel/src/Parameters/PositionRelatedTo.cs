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

	public enum PositionRelatedTo
	{
		Top,
		Center,
		Bottom,
		Origin,
		Edge,
		EdgeMinus,
		EdgePlus,
		TopEdge,
		Outer,
		FirstPoint,
		Begin,
		End,
		Axis,
		CenterLine,
		CentreLine_TopOfFlange,
		TopOfFlange,
		TopOfSteel,
		BoltToTheCenterLine,
		BoltToTheTopOfSteel,
		Plate,
		ConnectionPlate,
		Member,
		Beam,
		NearestBeam,
		Profile
	}
}
