// Stand-in for the Revit UI application objects and the add-in contracts (external application
// and command) that the parts implement.
namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application, UIDocument activeUIDocument, System.IntPtr mainWindowHandle)
        {
            Application = application;
            ActiveUIDocument = activeUIDocument;
            MainWindowHandle = mainWindowHandle;
        }

        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; }
        public System.IntPtr MainWindowHandle { get; }
    }

    public class UIDocument
    {
        public UIDocument(DB.Document document, Selection.Selection selection)
        {
            Document = document;
            Selection = selection;
        }

        public DB.Document Document { get; }
        public Selection.Selection Selection { get; }
    }

    public class UIControlledApplication
    {
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }

        public UIApplication Application { get; }
    }

    public class ElementSet
    {
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }
}
