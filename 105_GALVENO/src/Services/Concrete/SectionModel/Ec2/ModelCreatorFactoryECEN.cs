using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace GALVENO.Services.Concrete.SectionModel.Ec2
{
	/// <summary>
	/// Makes the models of reinforced sections by EN 1992-1-1: the ultimate and design models take
	/// design values (fcd = αcc·fck/γc (3.15), fyd = fyk/γs, εud = k·εuk, 3.2.7), the others the
	/// characteristic ones (fck, fyk, εuk); the concrete's ultimate strain is εcu2 (Table 3.1).
	/// </summary>
	public class ModelCreatorFactoryECEN : IModelCreatorFactory
	{
		private readonly ConcSetupEc2 setup;

		public ModelCreatorFactoryECEN(ICalculationSetup concreteSetup)
		{
			this.setup = concreteSetup as ConcSetupEc2 ?? new ConcSetupEc2();
		}

		/// <inheritdoc/>
		public IReinforcedSectModel CreateModel(ReinfSectModelType modelType, IReinforcedSection reinfSection, IMatDiagramConcreteParam concreteParam)
		{
			if (modelType == ReinfSectModelType.Error || reinfSection?.CrossSection == null)
			{
				return null;
			}

			bool design = modelType == ReinfSectModelType.ULS || modelType == ReinfSectModelType.DesignModel;
			var model = new ReinforcedSectModel(modelType, reinfSection, concreteParam);
			foreach (ICssComponent component in reinfSection.CrossSection.Components)
			{
				var concrete = (IMatConcreteECEN)component.Material;
				double strength = design ? this.setup.AlphaCc * concrete.Fck / this.setup.GammaC : concrete.Fck;
				model.SectCompModels.Add(new ModelPolygonComponent(Discretize(component.Geometry.Outline), component.Geometry.Openings.Select(Discretize).ToList(), concrete, strength, concrete.GetEcu()));
			}

			foreach (IReinfBarsGroupBase group in reinfSection.LongReinf.Groups)
			{
				foreach (IReinfBarBase bar in group.Bars)
				{
					var steel = (IMatReinforcementECEN)(bar.Material ?? group.Material);
					double strength = design ? steel.Fyk / this.setup.GammaS : steel.Fyk;
					double ultimateStrain = design ? this.setup.CoeffEpsudByEpsuk * steel.Epsuk : steel.Epsuk;
					model.SectCompModels.Add(new ModelBarComponent(bar.CentrePoint, bar.As, steel, strength, steel.E, ultimateStrain));
				}
			}

			return model;
		}

		private static IPolygon2D Discretize(IPolyLine2D outline)
		{
			IPolygon2D polygon = null;
			new PolyLine2DDiscretizator { Angle = 5.0 }.Discretize(outline, ref polygon, null);
			if (polygon.Count > 1 && (polygon[0] - polygon[polygon.Count - 1]).Length < 1e-12)
			{
				polygon.RemoveAt(polygon.Count - 1);
			}

			return polygon;
		}
	}
}
