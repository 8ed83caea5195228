using System.ComponentModel;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// One row of the code values' list: a setup value (Key is its id, the index in the setup's
    /// values) with its general value, its national annex value where the annex has one, and which
    /// of the two is in force. An edit of either value, or a switch between them, is reported as a
    /// change of the row.
    /// </summary>
    public class CodeValueViewModel : INotifyPropertyChanged
    {
        private IValueViewModel value;
        private IValueViewModel valueNad;
        private bool isNadValue;

        public CodeValueViewModel(IValueViewModel value, IValueViewModel valueNad)
        {
            Value = value;
            ValueNad = valueNad;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The setup value's id.</summary>
        public int Key { get; set; }

        /// <summary>The code clause the value belongs to ("G..." general, "F..." fire, else a chapter number).</summary>
        public string Clause { get; set; }

        /// <summary>The chapter the row is listed under.</summary>
        public string Chapter { get; set; }

        /// <summary>The general (code) value.</summary>
        public IValueViewModel Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                Watch(this.value, value);
                this.value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>The national annex value (null where the annex has none).</summary>
        public IValueViewModel ValueNad
        {
            get { return valueNad; }
            set
            {
                if (valueNad == value)
                    return;
                Watch(valueNad, value);
                valueNad = value;
                OnPropertyChanged(nameof(ValueNad));
                OnPropertyChanged(nameof(ExistNadValue));
            }
        }

        /// <summary>Whether the national annex value is in force instead of the general one.</summary>
        public bool IsNadValue
        {
            get { return isNadValue; }
            set
            {
                if (isNadValue == value)
                    return;
                isNadValue = value;
                OnPropertyChanged(nameof(IsNadValue));
            }
        }

        /// <summary>Whether the row has a national annex value.</summary>
        public bool ExistNadValue => valueNad != null;

        private void Watch(IValueViewModel oldValue, IValueViewModel newValue)
        {
            if (oldValue != null)
                oldValue.PropertyChanged -= OnValueChanged;
            if (newValue != null)
                newValue.PropertyChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(sender == valueNad ? nameof(ValueNad) : nameof(Value));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
