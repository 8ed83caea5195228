using System.Windows;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: its main window and its shell, each with a text of the program.</summary>
    internal static class ElementHolder
    {
        internal static void Invoke(FrameworkElement element, string text)
        {
            // What it stands for is in no file.
        }
    }
}
