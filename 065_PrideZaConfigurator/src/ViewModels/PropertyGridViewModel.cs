/*
 * Base for view models that show their own properties in a property grid. Subclasses describe the
 * rows by calling the Add helpers from BuildProperties, which runs once, the first time
 * PropertyCollection is read.
 */
using System.Collections.Generic;

using Telerik.Windows.Controls;
using GALVENO.Services.Common.Validation;
using GALVENO.Services.Common.Numbers;

using SyneLin.Controls.PropertyGrid;
using SyneLin.Common;

namespace PrideZa.Configurator.ViewModels
{
    public abstract class PropertyGridViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Category id shared by subclasses that put all their rows in one category.
        /// </summary>
        protected const string DefaultCategory = "dc";
        List<IPropertyGridItem> propertyCollection;
        #endregion

        #region IDataProvider
        protected abstract void BuildProperties();
        #endregion

        #region Properties

        public IEnumerable<IPropertyGridItem> PropertyCollection
        {
            get
            {
                // The list is created before BuildProperties runs, so the Add calls inside it have
                // a target. Later reads return the same list without rebuilding it.
                if (propertyCollection == null)
                {
                    propertyCollection = new List<IPropertyGridItem>();
                    BuildProperties();
                }
                return propertyCollection;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Binds a row to propertyName on source, or on this view model when source is null.
        /// CanWrite is the inverse of readOnly, and a unit is set only when one is given. Before
        /// PropertyCollection has been read the list is null, so the row is returned but not added.
        /// </summary>
        protected PGItem AddBool(string categoryId, string propertyName, string displayName, string tooltip = null, IUnitData unit = null, object source = null, bool readOnly = false)
        {
            var item = new PGItem(propertyName, source ?? this)
            {
                CanWrite = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                ToolTip = tooltip,
            };
            if (unit != null)
            {
                item.Unit = unit;
            }
            propertyCollection?.Add(item);
            return item;
        }

        protected PGCategory AddCategory(string categoryId, string categoryDisplayName)
        {
            var item = new PGCategory(categoryId)
            {
                DisplayName = categoryDisplayName,
            };
            propertyCollection?.Add(item);
            return item;
        }

        /// <summary>
        /// Builds a row in the same way as AddBool, with an optional unit.
        /// </summary>
        protected PGItem AddNumber(string categoryId, string propertyName, string displayName, string tooltip = null, IUnitData unit = null, object source = null, bool readOnly = false)
        {
            var item = new PGItem(propertyName, source ?? this)
            {
                CanWrite = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                ToolTip = tooltip
            };
            if (unit != null)
            {
                item.Unit = unit;
            }
            propertyCollection?.Add(item);
            return item;
        }

        /// <summary>
        /// Same as AddNumber, but without a unit parameter.
        /// </summary>
        protected PGItem AddString(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false)
        {
            var item = new PGItem(propertyName, source ?? this)
            {
                CanWrite = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                ToolTip = tooltip,
            };
            propertyCollection?.Add(item);
            return item;
        }
        #endregion

    }
}
