/*
 * Abstract base declaring one Export method, which subclasses implement and which returns a bool
 * result.
 */
namespace SyneLin.TeklaLink
{
	public abstract class ExportStrategy
	{
		public abstract bool Export();
	}
}
