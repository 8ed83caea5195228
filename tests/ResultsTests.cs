using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Services.BillOfMaterial;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using Xunit;

namespace Tests
{
	public class ResultsTests
	{
		// The result readers store each member's results as 018's TendonDesignerResultsReader does:
		// one ItemResults a member, its values by section and load case, and the sections' positions
		// along the member. The storage finds them by the member's container and id, gives a section's
		// values by index, and interpolates between two sections at a distance along the member.
		[Fact]
		public void ResultsStorageFindsAMembersValuesBySectionAndInterpolatesBetweenSections()
		{
			var model = new ContainerStorageImmutable();
			IContainer<IMember1D> members = model.GetContainer<IMember1D>();
			IMember1D withResults = members.GetValue(members.Add(new Member1D { Name = "M1" }));
			IMember1D without = members.GetValue(members.Add(new Member1D { Name = "M2" }));

			var info = new ResultsStoringInfo { ItemStruct = withResults, NumCase = 2, NumVal = 2, NumSection = 2, NumDx = 1 };
			// section 0: case 0 (10, 20), case 1 (30, 40); section 1 (at 4 m): case 0 (50, 60), case 1 (70, 80)
			float[] values = { 10, 20, 30, 40, 50, 60, 70, 80 };
			var itemResults = new ItemResults(info.NumVal, TypeResults.Force);
			itemResults.AddResults(info, values, new IIdentSection[] { new DxBeam(0), new DxBeam(4) });
			IResultsStorage storage = new ResultsStorage();
			storage.AddItemResults(withResults, itemResults);

			storage.GetResultsVal(withResults, new FEMIdent(true, 1), 0, 1, out float[] atSection);
			storage.GetResultsVal(withResults, new FEMIdent(true, -1), 1.0, 1, out float[] atOneMetre);

			Assert.True(storage.ExItemsResults(withResults));
			Assert.False(storage.ExItemsResults(without));
			Assert.Equal(2, storage.GetNumSection(withResults));
			Assert.Equal(new float[] { 70, 80 }, atSection);
			Assert.Equal(new float[] { 40, 50 }, atOneMetre);
		}

		// A section's values set through the storage land in that section, where GetResultsVal reads
		// them, and the other sections keep theirs.
		[Fact]
		public void ResultsStorageSetsASectionsValuesInThatSection()
		{
			var model = new ContainerStorageImmutable();
			IContainer<IMember1D> members = model.GetContainer<IMember1D>();
			IMember1D member = members.GetValue(members.Add(new Member1D { Name = "M1" }));
			IResultsStorage storage = new ResultsStorage();
			Store(storage, member, new float[] { 10, 20, 30, 40, 50, 60, 70, 80 });

			((ResultsStorage)storage).SetResultsVal(member, new FEMIdent(true, 1), 1, new float[] { 1, 2 });

			storage.GetResultsVal(member, new FEMIdent(true, 1), 0, 1, out float[] atSection1);
			storage.GetResultsVal(member, new FEMIdent(true, 0), 0, 1, out float[] atSection0);
			Assert.Equal(new float[] { 1, 2 }, atSection1);
			Assert.Equal(new float[] { 30, 40 }, atSection0);
		}

		// The bill of material's view model sums its rows: each row's amounts count Quantity times,
		// steel rows go to the uniform or non-uniform total and to the overall one.
		[Fact]
		public void BillOfMaterialSumsRowsByQuantityIntoUniformAndNonUniformSteel()
		{
			var uniform = new BOMRecord { Name = "B1", Quantity = 4, UniformMember = true, WeightSteel = 12.5, Weight = 12.5, PriceSteel = 10, WeightCoeffSteel = 0.1, UnitPriceSteel = 2, CurrencySign = "EUR" };
			var tapered = new BOMRecord { Name = "B2", Quantity = 1, UniformMember = false, WeightSteel = 30, Weight = 30, PriceSteel = 5, WeightCoeffSteel = 0.1, UnitPriceSteel = 2, CurrencySign = "EUR" };
			var concrete = new BOMRecord { VolumeConcrete = 2, VolumeCoeffConcrete = 0.25, WeightReinforcement = 150, Quantity = 2, ReinfBarsList = new List<ReinfBarsLength> { new ReinfBarsLength { Diameter = 0.012, MaterialId = 1, ReinfBar = true, Length = 10, Weight = 8.9 } } };

			var vm = new BillOfMaterialVM(new List<BOMRecord> { uniform, tapered }, new List<BOMRecord>(), new List<BOMRecord> { concrete + concrete }, new List<BOMRecord>());

			Assert.Equal(50, vm.SummationUniformMembersSteel.WeightSteel, 6);
			Assert.Equal(30, vm.SummationNonUniformMembersSteel.WeightSteel, 6);
			Assert.Equal(80, vm.SummationSteel.WeightSteel, 6);
			Assert.Equal(80, vm.SummationSteel.Weight, 6);
			Assert.Equal(88, vm.SummationSteel.RecalculatedWeightSteel, 6);
			Assert.Equal(45, vm.SummationSteel.PriceSteel, 6);
			Assert.Equal(8, vm.SummationConcrete.VolumeConcrete, 6);
			Assert.Equal(60, vm.SummationConcrete.RecalculatedWeightReinforcementToConcrete, 6);
			Assert.Equal(40, Assert.Single(vm.SummationConcrete.ReinfBarsList).Length, 6);
			Assert.True(vm.ShowSteelTables);
			Assert.False(vm.ShowConcreteTables);
		}

		// A results service picks the extremes of stored results as ResultsService1D does: for each
		// member of its selection (a design member stands for its members), section and load case it
		// reads the values from the storage and adds one candidate per value, closing each section and
		// member; GlobalExtreme leaves the smallest and the biggest of each value over all members,
		// with the member and load case they come from. With the section kind of extremes, each
		// section keeps its own.
		[Fact]
		public void ExtremeSelectionPicksTheExtremesOfStoredResultsOverAllMembersOrPerSection()
		{
			var model = new ContainerStorageImmutable();
			IContainer<IMember1D> members = model.GetContainer<IMember1D>();
			IMember1D m1 = members.GetValue(members.Add(new Member1D { Name = "M1" }));
			IMember1D m2 = members.GetValue(members.Add(new Member1D { Name = "M2" }));
			IResultsStorage storage = new ResultsStorage();
			// values N, My by section and load case: section 0 (LC1, LC2), section 1 (LC1, LC2)
			Store(storage, m1, new float[] { -10, 5, -30, 8, 20, -2, 40, 1 });
			Store(storage, m2, new float[] { 15, 12, -60, 3, 25, 0, 35, -9 });
			var combis = new[] { new CombiDescription(1), new CombiDescription(2) };

			List<ExtremeItem> Pick(ResultsExtreme extreme)
			{
				var settings = new ResultsSettings { ResultsSettingsGlobal = new ResultsSettingsGlobal { Extreme = extreme } };
				var designMember = new DesignMember();
				designMember.Members.Add(m1);
				designMember.Members.Add(m2);
				settings.SelectionItemList.AddDesignMemberToSelectionUI(designMember);
				var list = new ExtremeSelectionList(true, true);
				list.SetObjects(settings, null);
				foreach (IModelItem member in settings.SelectionItemList.List)
				{
					for (int section = 0; section < storage.GetNumSection(member); section++)
					{
						for (int lc = 0; lc < combis.Length; lc++)
						{
							storage.GetResultsVal(member, new FEMIdent(true, section), 0, lc, out float[] values);
							for (int inx = 0; inx < values.Length; inx++)
							{
								var combi = combis[lc];
								list.AddItem(new ExtremeItem(member, ref combi) { section = section, InxProperty = inx, obj = values });
							}
						}
						list.SectionExtreme();
					}
					list.MemberExtreme();
				}
				list.GlobalExtreme();
				return list.ListExt;
			}

			List<ExtremeItem> global = Pick(ResultsExtreme.Extreme);
			Assert.Equal(new[] { "M2 2 0 -60", "M1 2 1 40", "M2 2 1 -9", "M2 1 0 12" },
				global.Select(e => $"{e.ModelItem.Name} {e.CombiDescription.Id} {e.section} {((float[])e.obj)[e.InxProperty]}"));
			Assert.All(global.Take(2), e => Assert.Equal(0, e.InxProperty));

			List<ExtremeItem> perSection = Pick(ResultsExtreme.Section);
			Assert.Equal(16, perSection.Count);
			Assert.Equal(new float[] { 20, 40 }, perSection.Where(e => e.ModelItem == m1 && e.section == 1 && e.InxProperty == 0).Select(e => ((float[])e.obj)[0]));
		}

		// The fast path of ResultsService1D keeps running extremes instead of candidates: the first
		// result of each value starts both lists, a later one replaces the smallest or the biggest only
		// where it goes beyond it, and GlobalExtreme hands them over as the extremes over all.
		[Fact]
		public void ExtremeSelectionFastPathKeepsTheRunningSmallestAndBiggestOfEachValue()
		{
			var list = new ExtremeSelectionList(true, true);
			list.SetObjects(new ResultsSettings { ResultsSettingsGlobal = new ResultsSettingsGlobal { Extreme = ResultsExtreme.Extreme } }, null);
			var member = new Member1D { Name = "M1" };
			float[][] results = { new float[] { 3, -1 }, new float[] { -4, 2 }, new float[] { 1, 6 } };
			for (int lc = 0; lc < results.Length; lc++)
			{
				var combi = new CombiDescription(lc + 1);
				for (int inx = 0; inx < 2; inx++)
				{
					list.AddItemFastExtreme(new ExtremeItem(member, ref combi) { InxProperty = inx, obj = results[lc] });
				}
			}

			Assert.Equal(new[] { 2, 1 }, list.listExtremeMin.Select(e => e.CombiDescription.Id));
			Assert.Equal(new[] { 1, 3 }, list.listExtremeMax.Select(e => e.CombiDescription.Id));
			list.GlobalExtreme();
			Assert.Equal(new float[] { -4, 3, -1, 6 }, list.ListExt.Select(e => ((float[])e.obj)[e.InxProperty]));
			Assert.Empty(list.listExtremeMin);
		}

		private static void Store(IResultsStorage storage, IMember1D member, float[] values)
		{
			var info = new ResultsStoringInfo { ItemStruct = member, NumCase = 2, NumVal = 2, NumSection = 2, NumDx = 1 };
			var itemResults = new ItemResults(info.NumVal, TypeResults.Force);
			itemResults.AddResults(info, values, new IIdentSection[] { new DxBeam(0), new DxBeam(4) });
			storage.AddItemResults(member, itemResults);
		}
	}
}
