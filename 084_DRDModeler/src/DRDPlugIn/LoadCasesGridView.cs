/*
 * Grid of calc cases that sorts rows by Id and groups them into four fixed categories. The sort
 * and group descriptors are rebuilt whenever the items source or the data list changes. Load cases
 * fall into the first category. Combinations are split by their cached CombinationData, and
 * everything else lands in Other.
 */
using static SyneLin.Common.DataChangedEventArg;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Controls.Di;
using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	public class LoadCasesGridView : DiGridView<CalcCaseDataVM>
	{
        /// <summary>
        /// Shared by all instances; GetGroupingValue depends on this index order, with
        /// Categories[3] being Other.
        /// </summary>
        private static List<CategoryGroup> Categories;

		#region Public Constructor(s), Destructor

        public LoadCasesGridView() : base()
        {
            // Filters are hidden and references are shown for this grid.
            ShowFilters = System.Windows.Visibility.Collapsed;
            ShowReferences = true;

        }
        static LoadCasesGridView()
        {
            var cats = new List<CategoryGroup>();
            cats.Add(new CategoryGroup(SyneLin.DRDesign.Properties.Resources.lcType_Load, 0));
            cats.Add(new CategoryGroup(SyneLin.DRDesign.Properties.Resources.lcType_Reaction, 1));
            cats.Add(new CategoryGroup(SyneLin.DRDesign.Properties.Resources.lcType_Combination, 2));
            // Other gets int.MaxValue, the largest possible int.
            cats.Add(new CategoryGroup(SyneLin.DRDesign.Properties.Resources.Other, int.MaxValue));
            Categories = cats;
        }
        #endregion

        #region Public Methods


        /// <summary>
        /// The descriptors are reapplied after each items-source change.
        /// </summary>
        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            SetSortingAndGrouping();
        }

        /// <summary>
        /// The descriptors are also reapplied after each data-list change.
        /// </summary>
        protected override void OnDataListChanged(string listId, Rec arg)
        {
            base.OnDataListChanged(listId, arg);
            SetSortingAndGrouping();
        }
        #endregion

        #region Private Methods

        private void SetSortingAndGrouping()
        {
            // Clearing first keeps repeated calls from stacking duplicate descriptors.
            GetGroupsView().SortDescriptors.Clear();
            GetGroupsView().GroupDescriptors.Clear();
            GetGroupsView().SortDescriptors.Add(new SortDescriptor<object, int>() { SortingExpression = o => (o as CalcCaseDataVM).Id, SortDirection = System.ComponentModel.ListSortDirection.Ascending });
            GetGroupsView().GroupDescriptors.Add(new GroupDescriptor<object, CategoryGroup, int>() { GroupingExpression = o => GetGroupingValue(o) });
        }

        /// <summary>
        /// Maps a row to its group. An item that is not a CalcCaseDataVM, or has an unknown
        /// command, goes to Other.
        /// </summary>
        private static CategoryGroup GetGroupingValue(object c)
        {
            if (c is CalcCaseDataVM lc)
            {
                if (lc.Data.CommandGuid.Equals(DRDesignCmdTypes.CreateLoadCaseCommandGuid))
                {
                    return Categories[0];
                }
                else if (lc.Data.CommandGuid.Equals(DRDesignCmdTypes.CreateCombinationCommandGuid))
                {
                    try
                    {
                        // A combination without a VM cannot be read, so it goes to Other.
                        if (lc.Data.GetVM() is null)
                        {
                            return Categories[3];
                        }
                        else
                        {
                            var combination = lc.Container.Resolve<IDRDEditorDAL>().GetCommandReader().ReadCommandByGuid(DRDesignCmdTypes.CreateCombinationCommandGuid).GetCachedData(lc.Data.GetVM(), null) as CombinationData;
                            // A combination whose cached data has IsCombiRule set goes to
                            // Categories[1], otherwise to Categories[2].
                            if (combination.IsCombiRule)
                            {
                                return Categories[1];
                            }
                            else
                            {
                                return Categories[2];
                            }
                        }
                    }
                    catch (Unity.ResolutionFailedException)
                    {
                        return Categories[3];
                    }
                }
            }
            return Categories[3];
        }
        #endregion
    }
}
