using System;
using System.Linq;
using CI.Geometry2D;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using Xunit;

namespace Tests
{
	public class ReinfCreatorAllCssEdgesTests
	{
		// The single check's "bars on all edges" creator on the new project's 0.3 x 0.5 rectangle: a bar
		// in each corner at the cover plus half a bar from both faces, and bars along every edge no
		// farther apart than the greatest distance: the 0.22 m edges take one bar between their
		// corners, the 0.42 m edges two, ten bars in all.
		[Fact]
		public void BarsAreLaidAlongEveryEdge()
		{
			var creator = Creator(0.03, out ISingleCheckSection section, out Rectangle2D rect);

			Assert.Empty(creator.CreateReinforcement(null, true).Items);

			var centres = section.ReinfSection.LongReinf.Groups.SelectMany(g => g.Bars).Select(b => b.CentrePoint).ToList();
			double x = rect.Width / 2 - 0.04, y = rect.Height / 2 - 0.04;
			Assert.Equal((0.11, 0.21), (Math.Round(x, 9), Math.Round(y, 9)));
			Assert.Equal(10, centres.Count);
			Assert.All(centres, c => Assert.True(Math.Abs(Math.Abs(c.X) - x) < 1e-9 || Math.Abs(Math.Abs(c.Y) - y) < 1e-9));
			foreach (var corner in new[] { (-x, -y), (x, -y), (x, y), (-x, y) })
			{
				Assert.Contains(centres, c => Math.Abs(c.X - corner.Item1) < 1e-9 && Math.Abs(c.Y - corner.Item2) < 1e-9);
			}
		}

		// A cover that leaves no room inside the section lays no bar.
		[Fact]
		public void CoverLargerThanTheSectionLaysNoBar()
		{
			var creator = Creator(1.0, out ISingleCheckSection section, out _);

			creator.CreateReinforcement(null, true);

			Assert.Empty(section.ReinfSection.LongReinf.Groups);
		}

		private static ReinfCreatorAllCssEdges Creator(double cover, out ISingleCheckSection section, out Rectangle2D rect)
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			section = project.Sections.Single();
			var creator = new ReinfCreatorAllCssEdges { LongReinfDiameter = 0.02, MaxBarDistance = 0.2, StirrupCover = cover, LongReinfMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial };
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			rect = (Rectangle2D)section.ReinfSection.CrossSection.Components.ElementAt(0).Geometry;
			return creator;
		}
	}
}
