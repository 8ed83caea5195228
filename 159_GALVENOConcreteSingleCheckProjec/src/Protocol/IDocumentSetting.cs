namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// Which chapters the report of a single-check project holds besides its sections' checks.
	/// </summary>
	public interface IDocumentSetting
	{
		bool TableOfContents { get; set; }

		bool ProjectDataEx { get; set; }

		bool SectionListEx { get; set; }

		bool ReinfSectionListEx { get; set; }

		bool MemberListEx { get; set; }

		bool MaterialListEx { get; set; }

		bool ConcreteSetupEC2Ex { get; set; }

		bool OnlyUserParametersEx { get; set; }
	}
}
