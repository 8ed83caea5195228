using CI.DataModel;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// Which chapters the report of a single-check project holds: all of them, with every setup
	/// value, until the user turns them off. The settings view edits a shallow copy.
	/// </summary>
	public class DocumentSetting : IDocumentSetting, ICopyable
	{
		public bool TableOfContents { get; set; } = true;

		public bool ProjectDataEx { get; set; } = true;

		public bool SectionListEx { get; set; } = true;

		public bool ReinfSectionListEx { get; set; } = true;

		public bool MemberListEx { get; set; } = true;

		public bool MaterialListEx { get; set; } = true;

		public bool ConcreteSetupEC2Ex { get; set; } = true;

		public bool OnlyUserParametersEx { get; set; }

		public object GetShallowCopy() => this.MemberwiseClone();
	}
}
