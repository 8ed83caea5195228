using CI.ApplicationSettings;
using CI.ApplicationSettings.Cost;
using CI.ApplicationSettings.PreDesign;
using CI.Common.Store.History;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.ProjectData;
using CI.Units;
using PrideZa.SettingsStore.SettingsFactory;
using Xunit;

namespace Tests
{
	public class CommonTypesTests
	{
		// The model's storage keeps one container a type; a container keeps each item under its id,
		// gives a new item the id above the highest, and finds, replaces and removes by id.
		[Fact]
		public void ContainerKeepsFindsReplacesAndRemovesItemsById()
		{
			var storage = new ContainerStorage();
			IContainer<IProjectData> projects = storage.GetContainer<IProjectData>();
			Assert.Same(projects, storage.GetContainer<IProjectData>());

			var first = new ProjectData { ProjectName = "Bridge" };
			var second = new ProjectData { ProjectName = "Hall" };
			Assert.Equal(1, projects.Add(first));
			Assert.Equal(2, projects.Add(second));
			Assert.Equal(2, second.Id);
			Assert.Equal(typeof(IProjectData).GUID, second.ContainerID);

			Assert.True(projects.TryGetValue(1, out IProjectData found));
			Assert.Same(first, found);

			var edited = first.CreateShallowCopy2();
			edited.ProjectName = "Bridge 2";
			projects.AddWithId(edited, 1);
			Assert.Equal("Bridge 2", projects.GetElements()[1].ProjectName);
			Assert.Equal("Bridge", first.ProjectName);

			Assert.True(projects.Remove(2));
			Assert.False(projects.TryGetValue(2, out found));
			Assert.Equal(2, projects.Add(new ProjectData()));
			Assert.Equal(2, projects.Count);
		}

		// A unit converter turns a value in the SI base unit into the unit shown and back: metres
		// to millimetres for section sizes, pascals to megapascals for stresses, newton metres to
		// kilonewton metres for moments.
		[Fact]
		public void UnitConverterTurnsValueToShownUnitAndBack()
		{
			var units = UnitDataControler.Instance;
			Assert.Equal(250.0, units.Convert(UnitsEnum.PL, 0.25), 9);
			Assert.Equal(0.25, units.ConvertBack(UnitsEnum.PL, 250.0), 9);
			Assert.Equal("mm", units.UnitDataObject(UnitsEnum.PL).SelectedUnit.Sign);
			Assert.Equal(235.0, units.Convert(UnitsEnum.Stress, 2.35e8), 9);
			Assert.Equal(2.35e8, units.ConvertBack(UnitsEnum.Stress, 235.0), 3);
			Assert.Equal(12.5, units.Convert(UnitsEnum.Moment, 12500.0), 9);

			// The user's choice of the imperial system shows section sizes in inches.
			units.Setting.Default(1);
			try
			{
				Assert.True(units.Setting.IsImperialUnitSystem());
				Assert.Equal("in", units.UnitDataObject(UnitsEnum.PL).SelectedUnit.Sign);
				Assert.Equal(1.0, units.Convert(UnitsEnum.PL, 0.0254), 9);
			}
			finally
			{
				units.Setting.Default(0);
			}

			Assert.True(units.Setting.IsMetricUnitSystem());
		}

		// The undo history steps back and forth; a new state forgets the states stepped back from.
		[Fact]
		public void StateHistoryStepsBackAndForth()
		{
			var history = new StateHistory<string>();
			history.Add("a");
			history.Add("b");
			Assert.Equal("a", history.Undo());
			Assert.True(history.CanRedoAction);
			Assert.Equal("b", history.Redo());
			history.Undo();
			history.Add("c");
			Assert.False(history.CanRedoAction);
			Assert.Equal("c", history.Present);
			Assert.Equal("a", history.GetStepByIndex(0));
		}

		// A design code's default settings: the pre-design rounds in metres for no unit system and
		// SI, in US steps for US, and has none for other systems; the costs are priced by the code.
		[Fact]
		public void CodeFactoryGivesDefaultSettingsByUnitSystem()
		{
			var factory = new SettingsFactoryECEN();
			var metric = (IPDSettings)factory.CreateDefaultPDSettings(default(EUnitSystem));
			Assert.Equal(SettingsType.PreDesign, metric.GetSettingsType());
			Assert.Equal(PreferredRounding.SI, metric.PreferredRounding);
			Assert.Equal(0.005, metric.PrecisionRoundingPlate, 9);
			var us = (IPDSettings)factory.CreateDefaultPDSettings(EUnitSystem.US);
			Assert.Equal(PreferredRounding.USCustomary, us.PreferredRounding);
			Assert.Equal(0.003175, us.PrecisionRoundingPlate, 9);
			Assert.Null(factory.CreateDefaultPDSettings(EUnitSystem.Eurocodes));

			var cost = (ICostSettings)factory.CreateDefaultCostSettings();
			Assert.Equal(SettingsType.Cost, cost.GetSettingsType());
			Assert.Equal("€", cost.Currency);
			Assert.Equal(50, cost.ButtWeldsCost[0].Value);
			Assert.Equal(factory.GetDefaultCost(CostItemType.Bolt), cost.BoltGradesCost[0].CostItems[0].Value);
		}
	}
}
