using SyneLin.Common;

namespace DRDModeler.CssService
{
    /// <summary>
    /// The DRD modeler's cross-section service over its data model's pipe, as its module makes it
    /// (with the pipe and no second argument); what it serves is in no file.
    /// </summary>
    public class CssWsService
    {
        public CssWsService(IWsPipe pipe, object owner)
        {
            Pipe = pipe;
        }

        public IWsPipe Pipe { get; }
    }
}
