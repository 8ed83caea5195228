using System.Xml.Linq;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.UI.Services.CodeValuesPresenter;
using Xunit;

namespace Tests
{
	public class CodeValuesTests
	{
		// The code values' list keeps the rows edited since they were listed (a value, or the switch
		// to the annex value), which the presenter's Commit writes back; a row taken off the list is
		// no longer written.
		[Fact]
		public void OnlyEditedRowsAreWrittenBack()
		{
			var description = new CodeValueDescription { Name = "GammaC" };
			var gammaC = new ValueViewModel<object>(1.5, description);
			var rows = new CodeValueCollection
			{
				new CodeValueViewModel(gammaC, null) { Key = (int)ConcSetupEc2.SetupValue.GammaC },
				new CodeValueViewModel(new ValueViewModel<object>(1.15, description), new ValueViewModel<object>(1.1, description)) { Key = (int)ConcSetupEc2.SetupValue.GammaS },
				new CodeValueViewModel(new ValueViewModel<object>(0.9, description), null) { Key = (int)ConcSetupEc2.SetupValue.CoeffEpsudByEpsuk },
			};
			var list = new CodeValuesViewModel(rows, NationalAnnexCode.BSP);
			Assert.Empty(list.Data.ChangedItems);

			gammaC.Value = 1.4;
			rows[1].IsNadValue = true;
			Assert.Equal(2, list.Data.ChangedItems.Count);
			Assert.Contains(rows[0], list.Data.ChangedItems);
			Assert.DoesNotContain(rows[2], list.Data.ChangedItems);

			var removed = rows[1];
			rows.Remove(removed);
			removed.ValueNad = new ValueViewModel<object>(1.0, description);
			Assert.Single(list.Data.ChangedItems);
		}

		// A setup saved as the presenter saves it (under its root, with its annex values) and read
		// into a new setup and annex of the same types gives back the code values, the annex values
		// and whether each annex value is in force.
		[Fact]
		public void SetupAndAnnexValuesAreReadBackFromTheirXml()
		{
			var setup = new ConcSetupEc2 { GammaC = 1.4 };
			var annex = new Annex((int)ConcSetupEc2.SetupValue.GammaS, 1.1);
			setup.Nad = annex;
			annex.Values[0].IsActive = false;
			var root = new XElement("ConcreteSetup", new XElement("Ver", 1), setup.WriteXElement(null));

			var loaded = new ConcSetupEc2();
			var loadedAnnex = new Annex((int)ConcSetupEc2.SetupValue.GammaS, 1.0);
			loaded.ReadXElement(XElement.Parse(root.ToString()), null);
			loadedAnnex.ReadXElement(XElement.Parse(root.ToString()), null);

			Assert.Equal(1.4, loaded.GammaC);
			Assert.Equal(1.15, loaded.GammaS);
			Assert.Equal(1.1, loadedAnnex.Values[0].ValueObject);
			Assert.False(loadedAnnex.Values[0].IsActive);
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
