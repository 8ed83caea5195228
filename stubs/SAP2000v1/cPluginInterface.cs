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


    /// <summary>SAP2000 started as a program: it opens a model file and hands its model on.</summary>
    public interface cOAPI
    {
        int ApplicationStart(eUnits Units, bool Visible, string FileName);
        int ApplicationExit(bool FileSave);
        cSapModel SapModel { get; }
    }

    /// <summary>Starts SAP2000 from its program file. No SAP2000 runs here: the started program opens
    /// the file as an empty StandInModel.</summary>
    public class Helper
    {
        public cOAPI CreateObject(string fullPath) => new Application(fullPath);

        class Application : cOAPI
        {
            readonly string programPath;
            public Application(string programPath) => this.programPath = programPath;
            public cSapModel SapModel { get; private set; }
            public int ApplicationStart(eUnits Units, bool Visible, string FileName)
            {
                if (!System.IO.File.Exists(programPath))
                    throw new System.IO.FileNotFoundException("SAP2000 is not installed here", programPath);
                SapModel = new StandInModel(FileName);
                return 0;
            }
            public int ApplicationExit(bool FileSave)
            {
                SapModel = null;
                return 0;
            }
        }
    }
}
