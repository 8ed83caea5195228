/*
 * Extends a license feature with read-only availability and a settable requested flag.
 */
namespace PrideZa.License
{
	public interface IIdeaRequestedLicenseFeature :
		IIdeaLicenseFeature
	{
		bool Available
		{
			get;
		}

		bool Requested
		{
			get;
			set;
		}
	}
}
