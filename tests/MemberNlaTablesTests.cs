using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using Xunit;

namespace Tests
{
	public class MemberNlaTablesTests
	{
		private static IList<IDesignMemberInSubStructure> Members(string name, int elementId)
		{
			var member1D = new Member1D();
			member1D.Elements1D.Add(new Element1D { Id = elementId });
			var designMember = new DesignMember { Name = name };
			designMember.Members.Add(member1D);
			return new List<IDesignMemberInSubStructure> { new DesignMemberInSubStructure { DesignMember = designMember } };
		}

		private static CssResult Section(int id, double position, float checkStress)
		{
			var css = new CssResult { UniqueId = id, Position = position };
			css.Values[new CssNodeKey(1, 1)] = new ResultValue();
			foreach (var extreme in new[] { css.Min, css.Max })
			{
				extreme.Values[CheckValueType.Stress] = -10f;
				extreme.Values[CheckValueType.Strain] = -0.001f;
				extreme.Values[CheckValueType.CheckStress] = checkStress;
				extreme.Values[CheckValueType.CheckStrain] = 0.1f;
			}

			return css;
		}

		// The concrete NLA table: an element's first and last section, named by the member that holds
		// the element, placed along it, passing up to a utilization of 1.
		[Fact]
		public void ConcreteRowsNameTheMemberAndCheckTheUtilization()
		{
			var element = new Element1DResult { Begin = 0, End = 2 };
			element.CssResults.Add(Section(1, 0, 0.8f));
			element.CssResults.Add(Section(2, 1, 1.2f));
			var results = new ConcreteResults();
			results.ElementResults[11] = new List<Element1DResult> { element };

			var rows = ConcreteNLAResultsDataBuilder.Create(
				new Dictionary<int, ConcreteResults> { [5] = results },
				Members("M1", 11),
				new Dictionary<int, string> { [5] = "LC1" }).ToList();

			Assert.Equal(new[] { "M1", "M1" }, rows.Select(r => r.Group));
			Assert.Equal(new[] { 0.0, 2.0 }, rows.Select(r => r.PositionX));
			Assert.Equal(new[] { true, false }, rows.Select(r => r.Status));
			Assert.All(rows, r => Assert.Equal("LC1", r.LoadEffect));
		}

		// The reinforcement NLA table reads the bar with the largest check stress; an element that
		// no member holds has no member name.
		[Fact]
		public void ReinforcementRowsTakeTheGoverningBar()
		{
			var css = new CssResult { UniqueId = 3, Position = 0.5 };
			css.BarValues[1] = new ResultValue();
			css.BarValues[1].Values[CheckValueType.Stress] = 100f;
			css.BarValues[1].Values[CheckValueType.CheckStress] = 0.5f;
			css.BarValues[2] = new ResultValue();
			css.BarValues[2].Values[CheckValueType.Stress] = 300f;
			css.BarValues[2].Values[CheckValueType.CheckStress] = 1.05f;
			var element = new Element1DResult { Begin = 0, End = 4 };
			element.CssResults.Add(css);
			var results = new ConcreteResults();
			results.ElementResults[12] = new List<Element1DResult> { element };

			var rows = ReinforcementNLAResultsDataBuilder.Create(
				new Dictionary<int, ConcreteResults> { [5] = results },
				Members("M1", 11),
				new Dictionary<int, string>(),
				new Dictionary<int, string>()).ToList();

			Assert.Equal(2, rows.Count);
			Assert.All(rows, r => Assert.Equal(300.0, r.Stress));
			Assert.All(rows, r => Assert.False(r.Status));
			Assert.All(rows, r => Assert.Null(r.Group));
		}

		// The analysis table of a load case whose check leaves no load resultant (every GMNIA case,
		// a singular MNA case) shows its applied load, the governing row the smallest one.
		[Fact]
		public void AnalysisRowsOfCasesWithoutResultantShowTheAppliedLoad()
		{
			var results = new[] { new AnalysisResult(1) { AppliedLoadPercentage = 1.0 }, new AnalysisResult(2) { AppliedLoadPercentage = 0.62 } };

			var rows = AnalysisResultsMapper.MapToAnalysisItemData(results, new Dictionary<int, string> { [1] = "LC1", [2] = "LC2" }).ToList();

			Assert.Equal(new bool?[] { true, false }, rows.Select(r => r.Status));
			Assert.Equal("LC2", rows.Extreme().LoadCaseName);
			Assert.Equal(0.0, rows[1].SumZ);
		}
	}
}
