// Stand-in for Revit's database-level add-in contract and the few enums that go with it.
namespace Autodesk.Revit.DB
{
    public enum ExternalDBApplicationResult { Succeeded }

    public enum UndoOperation { TransactionUndone, TransactionRedone }

    public interface IExternalDBApplication
    {
        ExternalDBApplicationResult OnStartup(ApplicationServices.ControlledApplication application);
        ExternalDBApplicationResult OnShutdown(ApplicationServices.ControlledApplication application);
    }
}
