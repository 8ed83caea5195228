namespace SyneLin.Controls.PropertyGrid
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Property grid row for one property of an object: its value is read and written through the
    /// property, and a change the object reports is passed on as a change of Value.
    /// </summary>
    public class PGItem : DependencyObject, IPropertyGridItem, INotifyPropertyChanged
    {
        private readonly PropertyInfo info;
        private bool show = true;
        private object toolTip;

        public PGItem(string propertyName, object parent)
        {
            this.Name = propertyName;
            this.DisplayName = propertyName;
            this.ParentModel = parent;
            this.info = parent?.GetType().GetProperty(propertyName);
            this.CanWrite = this.info != null && this.info.CanWrite;
            if (parent is INotifyPropertyChanged notifier)
            {
                notifier.PropertyChanged += (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
                    {
                        this.NotifyPropertyChanged(nameof(this.Value));
                    }
                };
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string PgId { get; set; }

        /// <summary>
        /// Gets the name of the property the row shows.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the object whose property the row shows.
        /// </summary>
        public object ParentModel { get; }

        public string DisplayName { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }

        public string TooltipText { get; set; }

        /// <summary>
        /// Gets or sets the unit shown beside the value: its sign, or the unit's data (IUnitData).
        /// </summary>
        public object Unit { get; set; }

        /// <summary>
        /// Shows the unit's data beside the value.
        /// </summary>
        public void SetUnit(SyneLin.Common.IUnitData unit)
        {
            this.Unit = unit;
        }

        public bool CanWrite { get; set; }

        /// <summary>
        /// Gets or sets whether the row can be edited (<see cref="CanWrite"/>, as 026's grids name it).
        /// </summary>
        public bool IsEditable
        {
            get => this.CanWrite;
            set => this.CanWrite = value;
        }

        /// <summary>
        /// Gets or sets the id of the category the row falls under (<see cref="Category"/>).
        /// </summary>
        public string CategoryId
        {
            get => this.Category;
            set => this.Category = value;
        }

        /// <summary>
        /// Gets or sets the row's id in its grid (<see cref="PgId"/>).
        /// </summary>
        public string ItemId
        {
            get => this.PgId;
            set => this.PgId = value;
        }

        public bool Show
        {
            get => this.show;
            set
            {
                this.show = value;
                this.NotifyPropertyChanged(nameof(this.Show));
            }
        }

        public Type PropertyType => this.info?.PropertyType ?? typeof(object);

        /// <summary>
        /// Gets or sets the property's value; a value of another type (text typed in) is converted to
        /// the property's type.
        /// </summary>
        public virtual object Value
        {
            get => this.info?.GetValue(this.ParentModel);
            set
            {
                if (this.info == null || !this.info.CanWrite)
                {
                    return;
                }

                if (value != null && !this.PropertyType.IsInstanceOfType(value))
                {
                    value = TypeDescriptor.GetConverter(this.PropertyType).ConvertFrom(null, CultureInfo.CurrentCulture, value);
                }

                this.info.SetValue(this.ParentModel, value);
                this.NotifyPropertyChanged(nameof(this.Value));
            }
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the change of a property; with <paramref name="notifyValue"/> the row's
        /// <see cref="Value"/> is told changed too (051's and 026's rows pass false: only the property).
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName, bool notifyValue)
        {
            this.NotifyPropertyChanged(propertyName);
            if (notifyValue && propertyName != nameof(this.Value))
            {
                this.NotifyPropertyChanged(nameof(this.Value));
            }
        }

        /// <summary>
        /// Gets the property the row shows (the name 051's rows read).
        /// </summary>
        protected PropertyInfo myPropInfo => this.info;

        /// <summary>
        /// Gets the object whose property the row shows (<see cref="ParentModel"/>, the name 051's rows read).
        /// </summary>
        protected object myParent => this.ParentModel;

        /// <summary>
        /// The row's tooltip: a text (then the same as <see cref="TooltipText"/>) or any content.
        /// </summary>
        public object ToolTip
        {
            get => this.toolTip ?? this.TooltipText;
            set
            {
                this.toolTip = value;
                if (value is string text)
                {
                    this.TooltipText = text;
                }
            }
        }

        /// <summary>
        /// Binds one of the row's dependency properties (its list of items, ...).
        /// </summary>
        public BindingExpressionBase SetBinding(DependencyProperty property, BindingBase binding)
        {
            return BindingOperations.SetBinding(this, property, binding);
        }
    }
}
