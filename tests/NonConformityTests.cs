using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel.Setup.SIA.Nonconformity;
using GALVENO.Services.SteelSetup.NonConformityECSteel;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using Xunit;

namespace Tests
{
	public class NonConformityTests
	{
		// The SIA steel check's catalogue gives its issues by their Guid; a section collects what
		// the check found: Mz ignored in 6.3.4 (a warning) and Mz under the national limit (an
		// error), the warning twice. The section keeps one item a kind, reports the error as its
		// gravest severity, and keeps only the warning (or only the error) when the rest is filtered out.
		[Fact]
		public void SectionCollectsTheCheckIssuesWithTheirSeverity()
		{
			var setup = new NCSetupSIASteel();
			INonConformityIssue mzIn634 = setup.GetNonConformityIssue(typeof(NCIssueMzIn634).GUID);
			INonConformityIssue mzLimit = setup.GetNonConformityIssue(typeof(NCIssueMzLimitNotExceeded).GUID);
			Assert.IsType<NCIssueMzIn634>(mzIn634);
			Assert.Null(setup.GetNonConformityIssue(System.Guid.NewGuid()));

			var section = new NonConformityInSection();
			Assert.Equal(NonConformitySeverity.None, section.ExtremeSeverity);
			section.AddNonConformity(mzIn634.GetNonConformity());
			section.AddNonConformity(mzLimit.GetNonConformity());
			section.AddNonConformity(mzIn634.GetNonConformity());

			Assert.Equal(2, section.Items.Count);
			Assert.Equal(NonConformitySeverity.Error, section.ExtremeSeverity);
			Assert.Same(mzLimit, setup.GetNonConformityIssue(section.Items[1].Purpose));

			INonConformityInSection warnings = section.Clone();
			warnings.RemoveAllExcept(NonConformitySeverity.Warning);
			Assert.Equal(NonConformitySeverity.Warning, warnings.ExtremeSeverity);
			Assert.Equal(typeof(NCIssueMzIn634).GUID, Assert.Single(warnings.Items).Purpose);
			INonConformityInSection errors = section.Clone();
			errors.RemoveAllExcept(NonConformitySeverity.Error);
			Assert.Equal(typeof(NCIssueMzLimitNotExceeded).GUID, Assert.Single(errors.Items).Purpose);
			Assert.Equal(2, section.Items.Count);

			// A new issue of a kind is its own object: its severity can change for one finding.
			INonConformityIssue created = setup.Create(typeof(NCIssueMzIn634).GUID);
			Assert.NotSame(mzIn634, created);
			Assert.Equal(NonConformitySeverity.Warning, created.Severity);
		}

		// The protocol lists a section's non-conformities a row each, with the text that the
		// check's catalogue gives for the kind and, when asked, the severity.
		[Fact]
		public void ProtocolTableListsTheSectionNonConformities()
		{
			var setup = new NCSetupSIASteel();
			var section = new NonConformityInSection();
			Assert.Equal(string.Empty, section.WriteNonconformityTable(setup).ToString());

			section.AddNonConformity(new NCIssueMzIn634().GetNonConformity());
			section.AddNonConformity(new NCIssueMzLimitNotExceeded().GetNonConformity());
			string html = section.WriteNonconformityTable(setup, true).ToString();

			string mzIn634 = ProtocolHelpersCs.EncodeSpecialCharacters(new NCIssueMzIn634().Description);
			Assert.Equal(2, html.Split(new[] { "<tr>" }, System.StringSplitOptions.None).Length - 1);
			Assert.Contains("<td>" + mzIn634 + "</td><td>Warning</td>", html);
			Assert.Contains("<td>Error</td>", html);
		}

		// The Eurocode steel check's catalogue tells its kinds apart by their own Guid, so the
		// protocol row of a lateral-torsional buckling finding gives that kind's text (36 kinds took
		// the example kind's Guid and were all described as the last one added, kLT over 1.5).
		[Fact]
		public void EcSteelProtocolGivesEachKindItsOwnText()
		{
			var section = new NonConformityInSection();
			section.AddNonConformity(new NonConformityLTB().GetNonConformity());
			string html = section.WriteNonconformityTable(new SteelSetupECEN().NonConformity).ToString();
			Assert.Contains(ProtocolHelpersCs.EncodeSpecialCharacters(new NonConformityLTB().Description), html);
		}
	}
}
