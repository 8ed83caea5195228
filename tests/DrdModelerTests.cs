using System;
using System.Collections.Generic;
using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Xunit;

namespace Tests
{
	public class DrdModelerTests
	{
		// The DRD service hands an item's data to the editor as bytes (WsService's DataSerializer):
		// the header with its calculated flags and check value, the member data that gives new
		// reinforcement its cover and ends, the DR-Design materials with their library data and
		// the result sections must all arrive as the service kept them.
		[Fact]
		public void ItemDataReachesTheEditorWhole()
		{
			var data = DRDDataContract.Default;
			data.HeaderData = new DRDHeaderData { BimID = Guid.NewGuid(), Name = "Wall W1", DesignCode = CodeType.EN, DetailType = DRDType.DRDWall, IsCalculated = true, CheckValue = 0.8 };
			data.MemberData[1] = new MemberDataData { MemberDataId = 1, ConcreteCover = 0.03, DefaultLongReinfEnd = LongReinfEndType.Bend, DefaultStirrupEnd = StirrupEndType.Straight, DirectionOfConcreting = DirectionOfConcreting.BottomUp };
			data.DRDMaterialData[2] = new DRDMaterialData { Id = 2, TypeId = Guid.NewGuid(), Name = "Mat", MaterialId = new List<int> { 5 }, LibData = new LibItemData { ShortName = "C30/37" } };
			data.ResultSections[3] = new SectionResultSettings { Id = 3, BeginX = 1, BeginY = 2, VectorX = 0, VectorY = 3 };

			var read = DataSerializer<DRDDataContract>.ReadBIN(DataSerializer<DRDDataContract>.WriteBIN(data));

			Assert.True(read.HeaderData.Equals(data.HeaderData, false));
			Assert.Equal(0.03, read.MemberData[1].ConcreteCover);
			Assert.Equal(LongReinfEndType.Bend, read.MemberData[1].DefaultLongReinfEnd);
			Assert.Equal(DirectionOfConcreting.BottomUp, read.MemberData[1].DirectionOfConcreting);
			Assert.Equal(data.DRDMaterialData[2].TypeId, read.DRDMaterialData[2].MaterialGuid);
			Assert.Equal(new[] { 5 }, read.DRDMaterialData[2].MaterialId);
			Assert.Equal("C30/37", read.DRDMaterialData[2].LibData.ShortName);
			Assert.Equal(3, read.ResultSections[3].VectorY);
		}

		// The service hands the check results to the editor as bytes: a crack width result keeps
		// its widths, bar, model and the increment it was found in.
		[Fact]
		public void CheckResultsReachTheEditorWhole()
		{
			var results = CheckResultsData.Default;
			results.CrackWidth[4] = new CrackWidthCheckResData { Id = 4, CheckValue = 0.7, Wtot = 0.21, ModelType = "LongShort", WsReinfDataUniqueId = 9, ExtremeValues = new List<string> { "w" },
				Increment = 0.5, CalcCaseType = CalcCaseType.Lim, SubCaseType = SubCaseType.G, IncludePrestressing = true };

			var read = DataSerializer<CheckResultsData>.ReadBIN(DataSerializer<CheckResultsData>.WriteBIN(results)).CrackWidth[4];

			Assert.Equal(0.21, read.Wtot);
			Assert.Equal("LongShort", read.ModelType);
			Assert.Equal(9, read.WsReinfDataUniqueId);
			Assert.Equal(0.5, read.Increment);
			Assert.True(read.IncludePrestressing);
		}

		// The calculator reads the optimized area of each reinforcement group from the solver's
		// result blocks: the group keeps the one value under AREA_CX_CY, and a block of the wrong
		// length is refused with CI's exception, before anything is kept.
		[Fact]
		public void OptimizedGroupKeepsItsAreaAndRefusesAWrongBlock()
		{
			var group = new SyneLin.DRDesignCalculator.Result.ResultOptimizedGroup(7);
			group.SetValues(new[] { 0.0025f });

			var ex = Assert.Throws<CI.Exceptions.BaseException>(() => group.SetValues(new[] { 1f, 2f }));

			Assert.Equal(0.0025f, group.GetValue((int)SyneLin.DRDesignCalculator.Result.OptimizedAreaFlag.AREA_CX_CY));
			Assert.Equal(CI.Exceptions.Messages.INVALID_GROUP_VALUES, ex.Message);
		}
	}
}
