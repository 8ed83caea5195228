using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.CommonServices;
using GALVENO.Graph2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using Xunit;

namespace Tests
{
	public class UiLibrariesSelectionTests
	{
		private sealed class Joint : ElementBase, ICssJoint
		{
			public CssJointType Type { get; set; }

			public bool OwnWeight { get; set; }

			public IPolyLine2D Geometry { get; set; }
		}

		// 083's joint editor selects a joint of the section; the section tells its listeners
		// "OnChangeActualSelectedJoint - <id>", the text 105's section observer reads the id from.
		[Fact]
		public void SelectingAJointTellsTheSectionsListenersItsId()
		{
			var css = new CrossSection();
			var joint = new Joint { Id = 7, Type = CssJointType.Rough };
			css.Joints.Add(joint);
			var told = new List<string>();
			css.PropertyChanged += (s, e) => told.Add(e.PropertyName);

			new CssJointViewModel(css, joint).ChangeActualJoint();

			Assert.Equal(new[] { "OnChangeActualSelectedJoint - 7" }, told);
			Assert.False(css.IsModified);
		}

		private sealed class Views : IServiceViewModel
		{
			public readonly List<string> Calls = new List<string>();

			public void ActivateViews() => Calls.Add("activate");

			public void Refresh() => Calls.Add("refresh");

			public void DeactivateViews() => Calls.Add("deactivate");
		}

		private sealed class Service : IServiceBase
		{
			private readonly Views views;

			public Service(Views views) => this.views = views;

			public void Start() => views.Calls.Add("start");
		}

		private sealed class ShowCommand : ServiceCommandBase
		{
			public ShowCommand(IServiceViewModel views, IServiceBase service) : base(null, views, service)
			{
			}

			public override void Execute(object parameter) => ExecuteService();
		}

		// 165's service command shows its views before the service starts and refreshes them after;
		// finishing only hides them. A command without a service only shows and refreshes.
		[Fact]
		public void AServiceCommandShowsItsViewsThenStartsTheService()
		{
			var views = new Views();
			var command = new ShowCommand(views, new Service(views));
			Assert.True(command.CanExecute(null));

			command.Execute(null);
			command.FinishService();
			Assert.Equal(new[] { "activate", "start", "refresh", "deactivate" }, views.Calls);

			var bare = new Views();
			new ShowCommand(bare, null).Execute(null);
			Assert.Equal(new[] { "activate", "refresh" }, bare.Calls);
		}

		// 005's graph abscissae: values within 5e-06 of each other are one abscissa.
		[Fact]
		public void GraphAbscissaeWithinTheToleranceAreOne()
		{
			Assert.Equal(0, new Tdouble(2.0).CompareTo(new Tdouble(2.000004)));
			Assert.Equal(-1, new Tdouble(2.0).CompareTo(new Tdouble(2.00001)));
			Assert.Equal(1, new Tdouble(2.00001).CompareTo(new Tdouble(2.0)));
		}
	}
}
