using System.Collections.Generic;

namespace PrideZa.SettingsUI.ViewModels
{
    /// <summary>
    /// The dialog that lets the user pick one of a list of names (a material, a bolt grade, a
    /// library); the picked one is <see cref="SelectedElement"/>.
    /// </summary>
    public class SimpleDialogViewModel
    {
        public SimpleDialogViewModel(IList<string> data)
        {
            Items = data;
        }

        public string Title { get; set; }

        public IList<string> Items { get; }

        public string SelectedElement { get; set; }
    }
}
