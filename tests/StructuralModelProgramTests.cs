using System.IO;
using GALVENO.Services.Common;
using GALVENO.StartupApp;
using Prism.Events;
using Unity;
using Xunit;

namespace Tests
{
	// 075's structural model program: its main controller, as the bootstrapper's container makes it.
	// The window, ribbon and dialogs are WPF, and so are the message boxes of its project handling
	// (new, save as, close), which therefore don't run under Mono; the imports run through the controller.
	public class StructuralModelProgramTests
	{
		private static MainViewController NewController()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IEventAggregator>(new EventAggregator());
			return container.Resolve<MainViewController>();
		}

		// The model commands read the licence's flags; with no licence none is granted, so a model
		// file starts no import and the project stays as it was.
		[Fact]
		public void WithoutLicenceAModelFileStartsNoImport()
		{
			MainViewController controller = NewController();
			controller.CurrentServiceParam = new ServiceInputData();

			controller.ImportProject(Path.Combine(Path.GetTempPath(), "model.s5x"));

			Assert.Null(controller.CurrentStatus);
			Assert.True(controller.CanSaveProjectAsProject);
		}
	}
}
