using System.Runtime.Serialization;

namespace SyneLin.Common
{
	/// <summary>
	/// How a service draws a cross-section for its client; sent with the section's picture request.
	/// </summary>
	[DataContract]
	public class SectionPresenterSetup
	{
	}
}
