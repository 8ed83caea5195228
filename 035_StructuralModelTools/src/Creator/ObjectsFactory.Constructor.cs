/*
 * Fills three lookup tables, each keyed by a runtime Type and holding a delegate that works on
 * objects of that type. One table holds creators, one holds conversions and one holds data checks.
 * Each material type of every design code is listed on its own, but all steel types share one
 * handler, as do all concrete types and both reinforcement types. The tables are instance fields
 * built fresh for each factory, so any entry must be added here or after construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PrideZa.Diagnostics;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using System.Resources;
using OpenModel = SyneLin.OpenModel;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// initializes a new instance of the <see cref="ObjectsFactory"/>
		/// </summary>
		public ObjectsFactory()
		{
			// The collection initializer calls Add for each pair, so listing the same Type twice
			// throws ArgumentException and the factory cannot be constructed. A key matches only
			// that exact Type object, so a subclass of a listed type needs its own entry here.
			// Element1D, SubStructure, ConnectionPoint, CrossSectionParameter and the material
			// types also appear in userConversions, which is allowed because the two tables are
			// separate dictionaries.
			userCreators = new Dictionary<Type, UserCreatorFunc>()
			{
				{ typeof(Point2D), CreatorPoint },
				{ typeof(Vector2D), CreatorVector },
				{ typeof(OpenModel.Model.Element1D), CreatorElement1D },
				{ typeof(OpenModel.Model.SubStructure), CreatorSubStructure },
				{ typeof(OpenModel.Connection.ConnectionPoint), CreatorConnectionPoint },
				{ typeof(CrossSectionParameter), CreatorCrossSection },
				{ typeof(CrossSectionGeneralColdFormed), ConvertCrossSectionGeneralColdFormed },
				{ typeof(MatSteelEc2), CreatorSteelMaterial },
				{ typeof(MatSteelAISC), CreatorSteelMaterial },
				{ typeof(MatSteelAUS), CreatorSteelMaterial },
				{ typeof(MatSteelCHN), CreatorSteelMaterial },
				{ typeof(MatSteelCISC), CreatorSteelMaterial },
				{ typeof(MatSteelRUS), CreatorSteelMaterial },
				{ typeof(MatSteelIND), CreatorSteelMaterial },
				{ typeof(MatSteelHKG), CreatorSteelMaterial },
				{ typeof(MatConcreteEc2), CreatorConcreteMaterial },
				{ typeof(MatConcreteACI), CreatorConcreteMaterial },
				{ typeof(MatConcreteAUS), CreatorConcreteMaterial },
				{ typeof(MatConcreteSIA), CreatorConcreteMaterial },
				{ typeof(MatConcreteRUS), CreatorConcreteMaterial },
				{ typeof(MatConcreteIND), CreatorConcreteMaterial },
				{ typeof(MatConcreteHKG), CreatorConcreteMaterial },
				{ typeof(MatReinforcementACI), CreatorReinforcementMaterial },
				{ typeof(MatReinforcementEc2), CreatorReinforcementMaterial },
			};

			// Keys are the exact runtime types, so related types such as LoadOnLine,
			// PointLoadOnLine, StrainLoadOnLine and TemperatureLoadOnLine each get their own
			// entry. These entries are not shared through a base type. Steel, concrete and
			// reinforcement types route to three shared handlers, one for each material family.
			userConversions = new Dictionary<Type, UserConversionFunc>()
			{
				{ typeof(OpenModel.Geometry3D.PolyLine3D), ConvertPolyline3D },
				{ typeof(OpenModel.CrossSection.CrossSectionComponent), ConvertCrossSectionComponent},
				{ typeof(OpenModel.CrossSection.CrossSectionParameter), ConvertCrossSectionParameter },
				{ typeof(OpenModel.CrossSection.ReinforcedCrossSection), ConvertReinforcedCrossSection },
				{ typeof(OpenModel.Geometry2D.PolyLine2D), ConvertPolyline2D },
				{ typeof(OpenModel.Geometry2D.Polygon2D), ConvertPolygon2D},
				{ typeof(OpenModel.Geometry2D.LineSegment2D), ConvertLineSegment2D },
				{ typeof(OpenModel.Geometry2D.ArcSegment2D), ConvertArcSegment2D },
				{ typeof(OpenModel.Model.Element1D), ConvertElement1D},
				{ typeof(OpenModel.Model.Member1D), ConvertMember1D},
				{ typeof(OpenModel.Geometry3D.PointOnLine3D), ConvertPointOnLine3D},
				{ typeof(OpenModel.Loading.PointLoadOnLine), ConvertPointLoadOnLine },
				{ typeof(OpenModel.Loading.StrainLoadOnLine), ConvertStrainLoadOnLine },
				{ typeof(OpenModel.Loading.LoadOnLine), ConvertLoadOnLine },
				{ typeof(OpenModel.Loading.TemperatureLoadOnLine), ConvertTemperatureLoadOnLine },
				{ typeof(OpenModel.Geometry2D.TemperatureCurve2D), ConvertTemperatureCurve2D },

				{ typeof(OpenModel.Material.MatSteelEc2), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatSteelAISC), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatSteelAUS), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatSteelCHN), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatSteelCISC), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatSteelRUS), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatSteelHKG), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatSteelIND), ConvertSteelMaterial },
				{ typeof(OpenModel.Material.MatConcreteEc2), ConvertConcreteMaterial },
				{ typeof(OpenModel.Material.MatConcreteACI), ConvertConcreteMaterial },
				{ typeof(OpenModel.Material.MatConcreteAUS), ConvertConcreteMaterial },
				{ typeof(OpenModel.Material.MatConcreteSIA), ConvertConcreteMaterial },
				{ typeof(OpenModel.Material.MatConcreteRUS), ConvertConcreteMaterial },
				{ typeof(OpenModel.Material.MatConcreteIND), ConvertConcreteMaterial },
				{ typeof(OpenModel.Material.MatConcreteHKG), ConvertConcreteMaterial },
				{ typeof(OpenModel.Material.MatReinforcementACI), ConvertReinforcementMaterial },
				{ typeof(OpenModel.Material.MatReinforcementEc2), ConvertReinforcementMaterial },
				{ typeof(OpenModel.Loading.CombiInputEC), ConvertCombiInputEC },
				{ typeof(OpenModel.CrossSection.CrossSectionThermalAttribute), ConvertCssThermalAttribute },

				{ typeof(OpenModel.Model.InitialImperfectionOfPoint), ConvertInitialImperfectionOfPoint },

				{ typeof(OpenModel.CrossSection.CrossSectionCreepCoefficientAttribute), ConvertCssCreepAttribute },
				{ typeof(OpenModel.Connection.ConnectionPoint), ConvertConnectionPoint },
				{ typeof(OpenModel.ProjectData), ConvertProjectData },
				{ typeof(OpenModel.Model.SubStructure), ConvertSubStructure },
				{ typeof(OpenModel.Model.DesignMember), ConvertDesignMember },
			};

			// Only four types have a data check: the three Ec2 material types and
			// TemperatureLoadOnLine. A type with no entry here simply has no check in this table.
			// The MatSteelAISC type, for example, has a creator and a conversion but no check.
			checkData = new Dictionary<Type, CheckDataFunc>()
			{
				{ typeof(MatConcreteEc2), CheckDataMatConcreteEc2 },
				{ typeof(MatReinforcementEc2), CheckDataMatReinforcementEc2 },
				{ typeof(MatSteelEc2), CheckDataMatSteelEc2 },
				{typeof(OpenModel.Loading.TemperatureLoadOnLine), CheckDataTemperatureLoadOnLine },
			};

			// These entries go into the same userConversions dictionary after the initializer has
			// run. Dictionary.Add throws ArgumentException if the Type is already a key, so none
			// of these seven types may also appear in the initializer above.
			userConversions.Add(typeof(OpenModel.Concrete.StandardCheckSection), ConvertConcreteStandardCheckSection);
			userConversions.Add(typeof(OpenModel.Concrete.StagedCheckSection), ConvertConcreteStagedCheckSection);
			userConversions.Add(typeof(OpenModel.Concrete.ConcreteMemberDataEc2), ConvertConcreteMemberDataEc2);
			// The four rebar types are registered separately, each with its own handler.
			// Registering RebarShape does not cover RebarGeneral, RebarSingle or RebarStirrups,
			// because lookup is by exact Type.
			userConversions.Add(typeof(OpenModel.Model.RebarShape), ConvertRebarShape);
			userConversions.Add(typeof(OpenModel.Model.RebarGeneral), ConvertRebarGeneral);
			userConversions.Add(typeof(OpenModel.Model.RebarSingle), ConvertRebarSingle);
			// This is the last conversion entry. Once the constructor returns, userCreators,
			// userConversions and checkData are complete for this instance.
			userConversions.Add(typeof(OpenModel.Model.RebarStirrups), ConvertRebarStirrups);
		}
	}
}
