// (stubs/ETABSv1 compiles this file as ETABS's, under the ETABSv1 namespace: the same shape.)
// Stand-in for SAP2000's plug-in contract, and for the objects through which a program starts
// SAP2000 and opens a model in it.

#if ETABS
namespace ETABSv1
#else
namespace SAP2000v1
#endif
{
    public enum eUnits
    {
        N_m_C,
    }

    public interface cPluginInterface
    {
        void Main(ref cSapModel SapModel, ref cPluginCallback ISapPlugin);
        int Info(ref string Text);
    }

    /// <summary>The events a plug-in class names as its COM source interface.</summary>
    public interface cPluginEvents
    {
    }

}
