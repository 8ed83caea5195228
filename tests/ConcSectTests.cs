using System.Linq;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Steel.American;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress;
using Xunit;

namespace Tests
{
	public class ConcSectTests
	{
		// A national annex strategy set on a code setup replaces the code's value at each id it names
		// while its value is active; taking the annex off gives the code's values back, and a copy of
		// the setup keeps values of its own.
		[Fact]
		public void SetupTakesTheAnnexValuesWhileTheAnnexIsSet()
		{
			var setup = new SteelSetupAISC();
			Assert.Equal(0.75, setup.FilletWelds_Phi);

			var annex = new Annex((int)SteelSetupAISC.SetupValue.FilletWelds_Phi, 0.6);
			setup.Nad = annex;
			Assert.Equal(0.6, setup.FilletWelds_Phi);
			Assert.Equal(0.75, setup.BoltBearing_Phi);
			Assert.Equal(NationalAnnexCode.UnitedKingdom, setup.AnnexCode);

			annex.Values[0].IsActive = false;
			Assert.Equal(0.75, setup.FilletWelds_Phi);
			annex.Values[0].IsActive = true;

			var copy = (SteelSetupAISC)setup.Clone();
			copy.BoltBearing_Phi = 0.7;
			Assert.Equal(0.75, setup.BoltBearing_Phi);
			Assert.Equal(0.6, copy.FilletWelds_Phi);

			setup.Nad = null;
			Assert.Equal(0.75, setup.FilletWelds_Phi);
			Assert.Equal(NationalAnnexCode.None, setup.AnnexCode);
		}

		// Restoring the code's defaults keeps the annex that is set, and its values with it.
		[Fact]
		public void RestoringDefaultsKeepsTheAnnexValues()
		{
			var setup = new SteelSetupAISC { BoltBearing_Phi = 0.7 };
			setup.Nad = new Annex((int)SteelSetupAISC.SetupValue.FilletWelds_Phi, 0.6);

			setup.RestoreValues();
			Assert.Equal(0.75, setup.BoltBearing_Phi);
			Assert.Equal(0.6, setup.FilletWelds_Phi);
		}

		// The tendon designer's points table offers the vertical references of each projection
		// (the plan's Y, the elevation's Z) as choices whose key is the reference; the edge
		// intersections are not offered.
		[Fact]
		public void TendonPointsTableOffersTheReferencesOfEachProjection()
		{
			var table = new PointsTableViewModel();
			var z = table.VerticalDistanceTypeZ.Cast<ValueDescriptionPair>().ToList();
			Assert.Equal(new object[] { VerticalDistanceFrom.Ymax, VerticalDistanceFrom.AxisVertical, VerticalDistanceFrom.CenterOfGravity, VerticalDistanceFrom.Ymin }, z.Select(i => i.Key));
			Assert.EndsWith(" Z+", z[0].ToString());
			Assert.EndsWith(" Y-", table.VerticalDistanceTypeY.Cast<ValueDescriptionPair>().Last().Description);
		}

		private class Annex : NadStrategy
		{
			public Annex(int id, double value)
			{
				this.values = new NadValueBase[] { new NadValue<double>(id, value) };
			}

			public override NationalAnnexCode AnnexCode => NationalAnnexCode.UnitedKingdom;

			public override void RestoreValues()
			{
			}

			public override void CheckValues()
			{
			}
		}
	}
}
