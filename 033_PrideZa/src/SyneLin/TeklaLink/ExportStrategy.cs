/*
 * Base for exports whose single Export call reports success or failure as a bool.
 */
namespace SyneLin.TeklaLink
{
    public abstract class ExportStrategy
    {
        public abstract bool Export();
    }
}
