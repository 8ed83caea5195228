/*
 * Gives editor code the connection data, its connection model and the preferred rounding together.
 */
using CI.ApplicationSettings.PreDesign;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConnectionEditorContext
    {
        ConnectionDataContract DataWs { get; }

        SyneLin.Connections.Model.IConnectionModel ConnectionModel { get; }

        PreferredRounding Rounding { get; }
    }
}
