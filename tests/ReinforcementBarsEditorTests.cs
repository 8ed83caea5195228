using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using Xunit;

namespace Tests
{
	public class ReinforcementBarsEditorTests
	{
		// The stirrups' table of the single-check window (StirrupsVMCollection's StirrupVMData rows,
		// WPF: CollectionViewSource) tells the window of the row picked, opens a stirrup and sets its
		// end edges through these calls on the stirrup that the section's creator laid.
		[Fact]
		public void StirrupRowSelectsOpensAndSetsTheEdgesOfTheSectionsStirrup()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var section = (ReinfSection)project.Sections.Single().ReinfSection;
			var creator = new ReinfCreatorStirrupFromCss();
			creator.SetReinfSectionAndComponent(section, 0);
			creator.CreateReinforcement(null, false);
			var stirrup = section.ShearReinf.Stirrups.Last();
			var told = new List<string>();
			((INotifyPropertyChanged)section).PropertyChanged += (s, e) => told.Add(e.PropertyName);

			stirrup.AddChangeActualSelectedStirrupEvent();
			Assert.Contains("OnChangeActualSelectedStirrup - " + stirrup.Id, told);

			Assert.True(stirrup.IsClosed);
			Assert.Null(stirrup.GetStirrupEdgeLength());
			stirrup.IsClosed = false;
			Assert.False(stirrup.IsClosed);
			stirrup.SetStirrupEdgeLength(0.05);
			var line = ((OneStirrup)stirrup).Geometry;
			Assert.Equal(0.05, stirrup.GetStirrupEdgeLength().Value, 9);
			Assert.Equal(0.05, (line.Segments.Last().EndPoint - line.Segments[line.Segments.Count - 2].EndPoint).Length, 9);
		}
	}
}
