/*
 * Contract for a library view model with new, edit and delete commands, items paired with strings,
 * a selection and an edit flag.
 */
using System.Collections.Generic;
using Prism.Commands;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI;

public interface ILibraryVM<T>
{
    public DelegateCommand<object> NewCommand { get; set; }
    public DelegateCommand<object> EditCommand { get; set; }
    public DelegateCommand<object> DeleteCommand { get; set; }

    public IList<KeyValuePair<T, string>> LibraryList { get; set; }
    public T SelectedItem { get; set; }
    public bool EnableEdit { get; set; }
}
