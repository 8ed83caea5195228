// Stand-in for the MahApps.Metro library's dialog coordinator: the one instance that view models are handed.
namespace MahApps.Metro.Controls.Dialogs
{
    public interface IDialogCoordinator
    {
    }

    public class DialogCoordinator : IDialogCoordinator
    {
        public static readonly IDialogCoordinator Instance = new DialogCoordinator();
    }
}
