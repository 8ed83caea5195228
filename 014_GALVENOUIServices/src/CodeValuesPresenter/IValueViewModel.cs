/*
 * A change-notifying view model pairing a value's description with the value as an object.
 */
using System.ComponentModel;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    public interface IValueViewModel : INotifyPropertyChanged
    {
        CodeValueDescription Description { get; }
        object ValueObject { get; }
    }
}
