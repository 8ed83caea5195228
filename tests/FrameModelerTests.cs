using System;
using System.Collections.Generic;
using Prism.Events;
using SyneLin.Common;
using SyneLin.WsBase;
using Unity;
using Xunit;

namespace Tests
{
	// The Ws modelers' main region controller (086's MainRegionControllerBase) and their ribbon
	// (WsToolBarController), as a modeler joins them: the ribbon's project buttons go through the
	// toolbar to the controller, the service makes the project, and the toolbar follows it.
	public class FrameModelerTests
	{
		// "New" runs the program's wizard, the service creates the project and the wizard's data is
		// written into it; the toolbar hears the new project and its buttons follow; "Close" drops it.
		[Fact]
		public void RibbonNewMakesTheWizardsProjectAndCloseDropsIt()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IEventAggregator>(new EventAggregator());
			var service = new ProjectService();
			var modeler = new Modeler(container, service);
			var toolbar = new Toolbar(container, service);

			Assert.False(toolbar.CanProjectAction("Close"));
			toolbar.ProjectAction("New");

			Assert.True(modeler.IsProject);
			Assert.Equal(new[] { "project 1", "beam 6 m" }, service.Data);
			Assert.Equal(Groups.Model, toolbar.FlagGroupe);
			Assert.True(toolbar.CanProjectAction("Close"));
			Assert.False(toolbar.CanProjectAction("New"));
			Assert.False(toolbar.CanProjectAction("Undo"));
			Assert.False(toolbar.CanProjectAction("Calculate"));

			toolbar.ProjectAction("Close");

			Assert.False(modeler.IsProject);
			Assert.Null(service.Data);
			Assert.Equal(Groups.Nothing, toolbar.FlagGroupe);
		}

		// A wizard that is cancelled never calls back: no project is made.
		[Fact]
		public void CancelledWizardMakesNoProject()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IEventAggregator>(new EventAggregator());
			var service = new ProjectService();
			var modeler = new Modeler(container, service) { Cancel = true };
			var toolbar = new Toolbar(container, service);

			toolbar.ProjectAction("New");

			Assert.False(modeler.IsProject);
			Assert.Null(service.Data);
		}

		private enum Groups
		{
			Nothing,
			Model,
		}

		private class ProjectService : IWsDalModel<List<string>, object>
		{
			private int count;

			public List<string> Data { get; private set; }

			public IWsDataProviderDAL<List<string>, object> Provider => null;

			IDataProvider<List<string>> IDalModel<List<string>>.Provider => null;

			public IWsPipe Pipe => null;

			public string ProjectDir { get; set; }

			public bool SilentMode { get; set; }

			public void CreateModel(string projectId, List<string> basic, Action<List<string>> callBack)
			{
				Data = new List<string> { "project " + ++count };
				callBack(Data);
			}

			public void Close(Action callBack)
			{
				Data = null;
				callBack();
			}
		}

		private class ProjectVM : IDataViewModel<List<string>, object>
		{
			private readonly UrClientComplex<object> status = new UrClientComplex<object>(UrClientType.Data);

			public event EventHandler OnChangedForUI;

			public event EventHandler OnChangedData;

			public IUrService UndoRedo { get; } = new UrService();

			public bool IsCalculate => false;

			public UrClientComplex<object> GetStatusWrapper() => status;
		}

		private class Modeler : MainRegionControllerBase<List<string>, ProjectVM, object>
		{
			public Modeler(IUnityContainer container, IWsDalModel<List<string>, object> service)
				: base(container, null, container.Resolve<IEventAggregator>(), service, null)
			{
			}

			public bool Cancel { get; set; }

			public override void OnWizard(string type, Action<object> callback)
			{
				if (!Cancel)
					callback("beam 6 m");
			}

			public override void UpdateDataWizard(object wizardData, List<string> modelerData, Action<bool> callback)
			{
				modelerData.Add((string)wizardData);
				callback(true);
			}
		}

		private class Toolbar : WsToolBarController<List<string>, ProjectVM, object, Groups>
		{
			public Toolbar(IUnityContainer container, IWsDalModel<List<string>, object> service)
				: base(container, service)
			{
			}

			public override Groups InitialStatus(bool empty) => empty ? Groups.Nothing : Groups.Model;
		}
	}
}
