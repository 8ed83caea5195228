using System;
using System.Collections.Generic;
using System.Linq;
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

		// The combination command (CombinationLibCmd.FromDRD) builds its list of check combinations
		// for a project without a project record from the Eurocode, CodeType.EC2, the code the DRD
		// items name Eurocode by (it can't itself be loaded on Mono: WsLibItem names WPF's
		// BitmapImage). EC2 gets the Eurocode list, combination alone (C01), characteristic (C10)
		// and quasi-permanent (C09), where it threw as a code with no list.
		[Fact]
		public void EurocodeCombinationListForTheCombinationCommandsFallback()
		{
			var list = new DRDModeler.Data.CheckCombinationData(CodeType.EC2).Combinations;

			Assert.Equal(new[] { 0x1, 0x200, 0x100 }, list.Select(c => (int)c.Combination));
		}
	}
}
