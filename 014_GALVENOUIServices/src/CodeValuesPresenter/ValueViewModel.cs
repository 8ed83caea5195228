using System.ComponentModel;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// A code setup value as a view edits it: the value (a copy of the setup's, written back on the
    /// presenter's Commit) and the description it is shown with.
    /// </summary>
    /// <typeparam name="T">The type the value is edited as (int for enum-like choices).</typeparam>
    public class ValueViewModel<T> : IValueViewModel
    {
        private T value;

        public ValueViewModel(T value, CodeValueDescription description)
        {
            this.value = value;
            Description = description;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public CodeValueDescription Description { get; }

        /// <summary>The edited value; a change is reported as a change of Value and ValueObject.</summary>
        public T Value
        {
            get { return value; }
            set
            {
                if (Equals(this.value, value))
                    return;
                this.value = value;
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(ValueObject));
            }
        }

        public object ValueObject => value;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
