/*
 * Base for export actions; Export reports whether the export finished.
 */
namespace SyneLin.TeklaLink
{
    public abstract class ExportStrategy
    {
        public abstract bool Export();
    }
}
