using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CI.Common;
using CI.Common.CalculationControl;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Protocol.Concrete;
using CI.CalcServices.Servises.ConcSectionCalcService.Ec2;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics.Internal;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests
{
	// The concrete section check's program (052's RCS.exe, whose window is 105's single-check
	// window). Its App derives from WPF's Application, which does not load under Mono: the test
	// goes its start as the App runs it.
	public class SingleCheckWindowTests
	{
		// OnStartup sets the program's flags and settings, then reserves the program's seat on a pool
		// thread (AcquireSeatAsync) before it reads the licence's features and before its bootstrapper
		// initialises the section check's module, which creates the window's view model. No user is
		// signed in, and the seat service starts the licence's sign-in program (License.exe), which is
		// not in the tree: no seat is reserved, the start stops there, and its catch turns the failure
		// into the exit code. The seat service is LicenseObjectFactory's (AddLicenseServices); here it
		// is given the user and the machine's id that Windows would give it, which Mono cannot read.
		[Fact]
		public void RcsStartStopsAtTheSeatRefusal()
		{
			ISeatReservationService seatService = new ServiceCollection().AddLicenseServices(new WindowsUser())
				.AddSingleton<IHardwareIdGetter, WindowsMachine>().BuildServiceProvider().GetRequiredService<ISeatReservationService>();
			ISeatReservation reservedSeat = null;
			var failure = Assert.Throws<AggregateException>(() => Task.Run(async () => reservedSeat = await seatService.ReserveSeatAsync(null, CancellationToken.None)).Wait());

			Assert.Null(reservedSeat);
			Assert.Contains("License.exe", failure.GetBaseException().Message);
		}

		// A 0.3 x 0.5 m beam with three 16 mm bars under N = -100 kN and My = 60 kNm, made as the window's
		// new project makes it, is checked by the window's EN 1992 check (ConcSectionCalcServiceEc2 over the
		// project's calculator manager), and its report's pictures are asked of the protocol's result
		// dispatcher as the report's section chapters ask them: the ULS response, found in a plane of
		// strain, is shown in its three response views; a response with no plane of strain (all zero), and
		// a result of another check, are not; nor is the capacity's N view in an extreme's chapter (only in the resistance's). (The scene,
		// a WPF drawing that Mono cannot load, is left out: the drawing itself is the renderer's stand-in.)
		[Fact]
		public void UlsCheckOfARectangularSectionRunsAndTheReportShowsItsResponse()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			var creator = new ReinfCreatorSectRect2Cut { NumberOfUpperBars = 0, NumberOfLowerBars = 3, LowerBarsDiameter = 0.016, StirrupsDiameter = 0.008, StirrupsCover = 0.03, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			creator.CreateReinforcement(project.ConcreteSetup, true);
			var extreme = ((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single();
			extreme.LoadingInSection.ULSLoad.SetInternalForce(new InternalForce(-100e3, 0, 0, 0, 60e3, 0));

			var manager = new CalculatorManager(project.ConcreteSetup, project.ProjectDataConcrete, project.ProjectData, null);
			new ConcSectionCalcServiceEc2().Run(new CalulationStatusImpl(), manager, new SectionSelection(project.Sections, null), project.ProjectResults).Wait();

			GALVENO.Results.Checks.IResultInSectionProvider results = project.ProjectResults.GetResultsInSection(extreme);
			var response = (ResULSCheckResponseOneCombi)results.OfType<IResULSResponseEC2>().Single().GetCombiResultAccAngle(null);
			Assert.Equal(GALVENO.Results.Checks.CheckResult.OK, response.Result);
			var capacity = (ResultDiagramCapacityOneCombi)results.OfType<ResULSDiagramCapacityEC2>().Single().ExtremeCombi;
			Assert.InRange(capacity.CheckValue, 0.01, 1.0);

			PresentationDispatcher dispatcher = new PresentationDispatcherGFRP();
			bool Present(ReinfSectScene2DPresenters view, IResOneCombiBase result, TypePresentResult type) => dispatcher.PresentResultInScene(view, section.ReinfSection, null, null, 0.0, result, null, project.ResultPresentationSetting,
				section.CheckMember.GetAttribute<IConcreteMemberData>(), project.ProjectDataConcrete, project.ConcreteSetup, false, false, 0, type);
			Assert.True(Present(ReinfSectScene2DPresenters.ResponseNM, response, TypePresentResult.Extreme));
			Assert.True(Present(ReinfSectScene2DPresenters.ResponseNMFull, response, TypePresentResult.Extreme));
			Assert.True(Present(ReinfSectScene2DPresenters.ResponseNMCheck, response, TypePresentResult.Extreme));
			Assert.False(Present(ReinfSectScene2DPresenters.ResponseNM, new ResULSCheckResponseOneCombi { PlaneDeformation = new PlaneDeformation() }, TypePresentResult.Extreme));
			Assert.False(Present(ReinfSectScene2DPresenters.ResponseNM, capacity, TypePresentResult.Extreme));
			Assert.False(Present(ReinfSectScene2DPresenters.CapacityDiagramN, capacity, TypePresentResult.Extreme));
		}

		// A capacity view asked outside the resistance's chapter, for a result that is no capacity
		// result, is not shown, and the report's setup keeps the diagram views the user chose.
		[Fact]
		public void CapacityViewOfAResultWithoutCapacityIsNotShown()
		{
			var setup = new GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter { ShowDiagram3D = true };
			bool shown = new PresentationDispatcherGFRP().PresentResultInScene(ReinfSectScene2DPresenters.CapacityDiagramMyMz, null, null, null, 0.0,
				new ResULSCheckResponseOneCombi(), null, setup, null, null, null, false, false, 0, TypePresentResult.Extreme);

			Assert.False(shown);
			Assert.True(setup.ShowDiagram3D);
			Assert.False(setup.ShowDiagramMyMz);
		}

		private class WindowsUser : IIdeaCurrentUserInformationGetter
		{
			public UserInformation GetCurrentUserInformation() => new UserInformation(Environment.UserName, Environment.MachineName, null);
		}

		private class WindowsMachine : IHardwareIdGetter
		{
			public Task<string> GetHardwareIdAsync() => Task.FromResult("machine-1");
		}
	}
}
