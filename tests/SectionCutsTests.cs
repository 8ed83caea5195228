using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.StructModel.Libraries.CrossSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Cuts;
using Xunit;

namespace Tests
{
	public class SectionCutsTests
	{
		// A cut made in the new project's section (as the single check's "create cut" adds it), edited
		// and selected in its row of the cuts list: the row's direction type fixes the cut's
		// direction, and its selection reaches the section's listeners with the cut's index.
		[Fact]
		public void CutIsEditedAndSelectedThroughItsRow()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			ICrossSection css = section.GetRealReinfSection(project.ConcreteSetup).CrossSection;
			css.Cuts.AddCut(new CssCut(new Point(0.0, 0.1), DirectionType.UserDefined, new Vector(1, 1), IntegrationSide.Left));
			var cut = new CssCut(new Point(0.05, 0.0), DirectionType.UserDefined, new Vector(2, 1), IntegrationSide.Right);
			css.Cuts.AddCut(cut);
			var raised = new List<string>();
			((INotifyPropertyChanged)css).PropertyChanged += (s, e) => raised.Add(e.PropertyName);

			var row = new CutVMData(cut);
			Assert.Equal(new Vector(2, 1), cut.Direction);
			row.DirectionType = DirectionType.Horizontal;
			row.ChangeActualCut();

			Assert.Equal(new Vector(1, 0), cut.Direction);
			Assert.Equal(1.0, row.DirectionX);
			Assert.Contains("OnChangeActualSelectedCut - 1", raised);
			Assert.Equal("Cut 2", row.Name);
		}
	}
}
