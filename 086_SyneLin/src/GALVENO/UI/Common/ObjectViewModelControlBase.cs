using System.Linq;
using System.Reflection;
using System.Windows;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A view that edits one object of the model (<see cref="Model"/>), usually through a copy set as its
    /// data context; <see cref="Commit"/> accepts the edits, <see cref="Cancel"/> drops them.
    /// </summary>
    public class ObjectViewModelControlBase : ObjectPresentationControl
    {
        /// <summary>
        /// The object edited.
        /// </summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(object), typeof(ObjectViewModelControlBase),
            new PropertyMetadata(null, (d, e) => ((ObjectViewModelControlBase)d).OnModelChanged(e.OldValue, e.NewValue)));

        /// <summary>
        /// The object edited.
        /// </summary>
        public object Model
        {
            get => GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        /// <summary>
        /// Writes the values of the public properties of <paramref name="source"/> (the edited copy) into
        /// the same properties of <paramref name="target"/> (the object of the model).
        /// </summary>
        public static void UpdateModel(object source, object target)
        {
            if (source == null || target == null || ReferenceEquals(source, target))
            {
                return;
            }

            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetSetMethod() == null || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                PropertyInfo from = source.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
                if (from != null && from.CanRead && from.GetIndexParameters().Length == 0 && property.PropertyType.IsAssignableFrom(from.PropertyType))
                {
                    property.SetValue(target, from.GetValue(source));
                }
            }
        }

        /// <summary>
        /// Accepts the edits; false when they can't be accepted.
        /// </summary>
        public virtual bool Commit()
        {
            return true;
        }

        /// <summary>
        /// Drops the edits.
        /// </summary>
        public virtual void Cancel()
        {
        }

        /// <summary>
        /// Saves the object edited, where the view keeps it in a file.
        /// </summary>
        public virtual void Save()
        {
        }

        /// <summary>
        /// Loads the object edited, where the view keeps it in a file.
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Puts the object edited back to its defaults, where it has them.
        /// </summary>
        public virtual void Reset()
        {
        }

        /// <summary>
        /// Called when another object is set to be edited; the view shows it.
        /// </summary>
        protected virtual void OnModelChanged(object oldValue, object newValue)
        {
            DataContext = newValue;
        }
    }
}
