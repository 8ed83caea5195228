/*
 * One node of the settings tree, which the reducers read and which is tied by PropertyInfo to a
 * settings property.
 */
using CI.Common.UnitConverters;
using System.Collections.ObjectModel;
using System.Reflection;
using UnitsEnum = CI.Common.UnitConverters.UnitsEnum;

namespace PrideZa.SettingsStore.BasicTypes
{
    public interface IHierarchicalItem
    {
        string Title { get; set; }
        /// <summary>
        /// When SuperTitle is not empty, ReducerHelper's cost update uses it instead of Title as
        /// the cost item's name.
        /// </summary>
        string SuperTitle { get; set; }
        /// <summary>
        /// Multiplies the number parsed from Content before it is stored, e.g. 5 with factor 0.01
        /// becomes 0.05.
        /// </summary>
        double TitleConversionFactor { get; set; }
        double SuperTitleConversionFactor { get; set; }
        object Content { get; set; }
        double MetaData { get; set; }
        bool Enabled { get; set; }
        IHierarchicalItem Parent { get; set; }
        bool ParentTitleEqualsTo(string value);
        ObservableCollection<IHierarchicalItem> SubItems { get; set; }
        PropertyInfo PropertyInfo { get; set; }
        void HierarchicalItemAdded(IHierarchicalItem item);
        void HierarchicalItemRemoved(IHierarchicalItem item);
        double UpperLimit { get; set; }

        void SetTitle(string title, double conversionFactor = 1);

        void SetSuperTitle(string title, double conversionFactor);

        void SetContent(object content, UnitsEnum unitsEnum = UnitsEnum.Number, string format = "");

        void SetPropertyInfo(PropertyInfo propertyInfo);

        void SetParent(IHierarchicalItem parent);
    }
}
