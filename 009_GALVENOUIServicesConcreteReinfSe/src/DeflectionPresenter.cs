/*
 * Builds deflection-calculation drawings for one design span from either EC2 or SIA member data.
 * Each method reads the beam data at the span's end support and takes the section's top Z in the
 * direction (0, 1) as a reference level. From that level it derives the material, load and
 * geometry values, draws them into a new immediate-drawing Scene2D, and appends that scene to the
 * last screen of the caller's scene. The two methods differ only in the beam-data interface and in
 * which tensile-strength property they read.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results.EC2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Protocol.Concrete;
using CI.Geometry3D;
using CI.Math;
using GALVENO.Presentation.Services;
using GALVENO.Services.CrossSection;
using GALVENO.Services.MemberData.Internal;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static class DeflectionPresenter
	{
		public static void PresentResultEC2(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel,
			IConcreteMemberDataEc2 memberData, int designMemberSpanIndex, GALVENO.Services.Concrete.IProjectDataConcrete projectData, Scene2D scene, SetupPresenter setupPresent)
		{
			// The beam data must implement IBeamDataEc2; otherwise the as-cast gives null and the
			// first member access below throws a NullReferenceException.
			IBeamDataEc2 beamDataEc2 = memberData.BeamDataAtEndSupport(designMemberSpanIndex) as IBeamDataEc2;

			// defZ goes into the level-dependent queries Fcd, UDL and D and also to the drawing
			// call, so all of these values refer to the same level.
			double defZ = reinfSectModel.TopZ(new IdaComPoint2D(0.0, 1.0));

			double fcdFatigue = beamDataEc2.Fcd(defZ);
			// The EC2 path reads the national mean tensile strength, whereas the SIA path reads
			// Fctm.
			double fctm = beamDataEc2.FctmNational;
			TypeOfSupportConditions supLeft = beamDataEc2.SupCondLeft;
			TypeOfSupportConditions supRight = beamDataEc2.SupCondRight;
			double alpha = beamDataEc2.AngleInclinedCrack;

			double qzEd = beamDataEc2.UDL(defZ);
			double span = beamDataEc2.SpanZ;
			double d = beamDataEc2.D(defZ);
			double ks = 0.5;
			// Drawing into a separate scene first means the whole deflection block is then added
			// to the caller's scene as a single item.
			var scene2D = Scene2D.CreateFromImmediateDrawings();
			BeamDataPresenter.PresentDeflectionCalculations(supLeft, supRight, qzEd, d, alpha, span, fctm, fcdFatigue, defZ, ks, BeamDataPresenter.DeflectionDimensions.Z, scene2D, setupPresent);

			ISceneItem sceneItemCombinedScene = scene.AddToLastScreen(scene2D
				, 1.0, 0.0, new System.Windows.Point(0.0, 0.0), string.Empty, null);
		}

		public static void PresentResultSIA(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel,
			IConcreteMemberDataSIA memberData, int designMemberSpanIndex, GALVENO.Services.Concrete.IProjectDataConcrete projectData, Scene2D scene, SetupPresenter setupPresent)
		{
			// Same precondition as the EC2 path: the beam data must implement IBeamDataSIA, or the
			// next member access throws.
			IBeamDataSIA beamData = memberData.BeamDataAtEndSupport(designMemberSpanIndex) as IBeamDataSIA;

			double defZ = reinfSectModel.TopZ(new IdaComPoint2D(0.0, 1.0));

			double fcd = beamData.Fcd(defZ);
			double fctm = beamData.Fctm;

			TypeOfSupportConditions supLeft = beamData.SupCondLeft;
			TypeOfSupportConditions supRight = beamData.SupCondRight;
			double alpha = beamData.AngleInclinedCrack;

			double qzEd = beamData.UDL(defZ);
			double span = beamData.SpanZ;
			double d = beamData.D(defZ);
			double ks = 0.5;

			var scene2D = Scene2D.CreateFromImmediateDrawings();
			BeamDataPresenter.PresentDeflectionCalculations(supLeft, supRight, qzEd, d, alpha, span, fctm, fcd, defZ, ks, BeamDataPresenter.DeflectionDimensions.Z, scene2D, setupPresent);

			ISceneItem sceneItemCombinedScene = scene.AddToLastScreen(scene2D
				, 1.0, 0.0, new System.Windows.Point(0.0, 0.0), string.Empty, null);
		}

	}
}
