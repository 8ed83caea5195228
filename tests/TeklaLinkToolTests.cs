using System;
using System.Collections;
using System.IO;
using System.Linq;
using PrideZa.Tekla;
using PrideZa.TeklaLink.Tools;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Xunit;

namespace Tests
{
	// 059's TeklaToIdeaTool: a member's picks in Tekla Structures (the stand-in model, whose selection is the pick).
	public class TeklaLinkToolTests
	{
		static void WithModel(Action<Beam, Beam, ContourPlate> run)
		{
			string folder = Path.Combine(Path.GetTempPath(), "TeklaTool" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			var handler = new ModelHandler();
			Assert.True(handler.Open(folder, false));
			try
			{
				var column = new Beam(new Point(0, 0, 0), new Point(0, 0, 3000)) { Profile = new Profile { ProfileString = "HEB300" } };
				var beam = new Beam(new Point(0, 0, 3000), new Point(5000, 0, 3000)) { Profile = new Profile { ProfileString = "IPE300" } };
				var plate = new ContourPlate();
				plate.Contour.ContourPoints.AddRange(new[] { new ContourPoint(new Point(0, 0, 2800), null), new ContourPoint(new Point(200, 0, 2800), null), new ContourPoint(new Point(200, 0, 3000), null) });
				Assert.True(column.Insert() && beam.Insert() && plate.Insert());
				run(column, beam, plate);
			}
			finally
			{
				handler.Close();
			}
		}

		// The member's selection: the picked beams once each, in the order first picked, and every picked part of the joint.
		[Fact]
		public void MemberSelectionKeepsEachPickedBeamOnceAndThePickedParts()
		{
			WithModel((column, beam, plate) =>
			{
				new ModelObjectSelector().Select(new ArrayList { beam, column, beam, plate });

				SelectedItemsInTS selection = new TeklaToIdeaTool().GetSelectionMember();

				Assert.Equal(new[] { beam.Identifier.ID, column.Identifier.ID }, selection.SelectedBeams.Select(b => b.Identifier.ID));
				Assert.Equal(new[] { beam.Identifier.ID, column.Identifier.ID, beam.Identifier.ID, plate.Identifier.ID }, selection.ConnectionParts.Select(p => p.Identifier.ID));
			});
		}

		// Picking no beam (only a plate) gives no selection.
		[Fact]
		public void MemberSelectionWithoutABeamGivesNothing()
		{
			WithModel((column, beam, plate) =>
			{
				new ModelObjectSelector().Select(new ArrayList { plate });

				Assert.Null(new TeklaToIdeaTool().GetSelectionMember());
			});
		}
	}
}
