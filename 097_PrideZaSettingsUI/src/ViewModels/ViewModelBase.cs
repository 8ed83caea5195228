using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrideZa.SettingsUI.ViewModels
{
    /// <summary>
    /// The settings dialogs' view-model base; its <see cref="BindableBase"/> is the base of the
    /// dialogs' list items (a load item, a merged bar), which tell the view of each changed value.
    /// </summary>
    public abstract class ViewModelBase
    {
        public abstract class BindableBase : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Stores the value and tells the view, unless the field holds it already.
            /// </summary>
            protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
            {
                if (EqualityComparer<T>.Default.Equals(storage, value))
                {
                    return false;
                }
                storage = value;
                OnPropertyChanged(propertyName);
                return true;
            }

            protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
