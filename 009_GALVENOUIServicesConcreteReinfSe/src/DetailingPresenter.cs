/*
 * Draws the reinforcement detailing of a reinforced section for one combination result. Present
 * accepts a generic check result and requires it to be a one-combination result. It builds a
 * detailing Scene2D from the section, the results list's section model and that result, then hands
 * it to the section's stage-1 presentation, which draws into the caller's scene.
 */
using System;
using GALVENO.UI.Services.Protocol.Concrete;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Presentation.Services;
using GALVENO.Services.Concrete.ServicePoint.Results.EC2;
using GALVENO.Services.Concrete.ServicePoint.Results.EC8;
using GALVENO.Services.MemberData.Concrete;
using CI.Math;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.Ec8;
using GALVENO.Services.Concrete.Ec2;

using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.Concrete.SectionModel;
using CI.Presentation2D;

using CI.SceneDrw2D;
using GALVENO.UI.Services.Presenters;
using GALVENO.Drawing;
using System.Windows.Media.Media3D;
using GALVENO.Graphics.Media2D;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using CI.SceneDrw2D.Plot;
using GALVENO.Presentation3D.Services;
using GALVENO.Services.CrossSection;
using GALVENO.Services.CrossSection.ReinforcementDesign;
using GALVENO.Graphics.Media.Shapes;
using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
using GALVENO.Concrete.Design.ServicePoint;
using GALVENO.Services.MemberData.Concrete.Ec8.Part2Bridges;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;

using CI.Geometry3D.Tessalation;
using GALVENO.Presentation3D;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static class DetailingPresenter
	{
		public static void Present(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, CI.SceneDrw2D.Scene2D scene, 
		GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter mySetupPresenter, GALVENO.Results.Checks.IResultCheckBase resultBase, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultsList)
		{
			GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase result;

			// Any result that is not IResOneCombiBase stops presentation with a plain Exception,
			// so callers must pass only one-combination results here.
			if (resultBase is GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase)
				result = resultBase as GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase;
			else
				throw new Exception("Wrond Type of Result");

			// The detailing uses the section model held by resultsList, not a separately passed
			// model, and is built with the fixed argument 0.3.
			Scene2D detailsB = ReinfSect2DPresenter.PresentReinforcementDetailing(reinfSection, resultsList.ReinforcedSectModel, result, mySetupPresenter, 0.3);
			// The prepared detailing scene goes in as the last argument, so it is drawn together
			// with the section data in this one call.
			reinfSection.PresentReinforceddSectionDataInSceneAlterStage1(scene, mySetupPresenter, string.Empty, null, true, null, detailsB);
		}
	}

}
