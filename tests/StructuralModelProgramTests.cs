using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using GALVENO.Services.Common;
using GALVENO.StartupApp;
using GALVENO.StructModel;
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

		// The ribbon's Refresh is the controller's refresh pair: allowed while a project is open, it
		// refreshes the project's model and keeps the project open under its name.
		[Fact]
		public void RibbonRefreshKeepsTheOpenProject()
		{
			MainViewController controller = NewController();
			controller.CurrentServiceParam = new ServiceInputData { Name = "Bridge", StructuralModel = new StructuralModel() };
			ICommand refresh = controller.GetModelCommands().Single(c => c.Key == "Refresh").Value;

			Assert.True(refresh.CanExecute(null));
			refresh.Execute(null);

			Assert.True(SpinWait.SpinUntil(() => controller.ProjectName == "Bridge", 5000));
			Assert.True(refresh.CanExecute(null));
		}
	}
}