/*
 * Shows reinforcement view models in a Telerik grid, sorted by Id and grouped into categories by
 * the ClassId of each item's Data. The static Guid lists map command ids to a category, and
 * Categories holds one group per category plus a final catch-all group. Whenever the items source
 * or the underlying data list changes, SetSortingAndGrouping rebuilds the sort and group
 * descriptors. The group descriptor then calls GetGroupingValue for each row to find its category.
 */
using CI.ControlLibraryWpf.Dg.Columns;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Controls.Di;
using SyneLin.WsBase.Controls.Di.Reinfor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
    public class DataGridReinfor : DiGridView<ReinforVM>
    {
        #region Static members
        /// <summary>
        /// Each of these lists holds the command Guids whose items fall into one category;
        /// GetGroupingValue is the only code that reads them, through Contains.
        /// </summary>
        static List<Guid> GroupBarOperations = new List<Guid>()
        {
            new Guid(DRDRes.Res.ID_COMMAND_GROUP_BAR_ADD),
            new Guid(DRDRes.Res.ID_COMMAND_GROUP_BAR_EDIT),
        };

        static List<Guid> WireOperations = new List<Guid>()
        {
            new Guid(DRDRes.Res.ID_COMMAND_WIRE_ADD),
        };

        static List<Guid> CagesOperations = new List<Guid>()
        {
            new Guid(DRDRes.Res.ID_COMMAND_ADD_CONTINUOUS_REINFORCEMENT),
            new Guid(DRDRes.Res.ID_COMMAND_RECTANGULAR_STIRRUPS_ADD),
            new Guid(DRDRes.Res.ID_COMMAND_STRAIGHT_CAGES_ADD),
        };

        static List<Guid> InclinedBarOperations = new List<Guid>()
        {
            new Guid(DRDRes.Res.ID_COMMAND_ADD_BARS),
        };

        static List<Guid> TendonOperations = new List<Guid>()
        {
            new Guid(DRDRes.Res.ID_COMMAND_ADD_TENDONS),
        };

        /// <summary>
        /// The position of each entry matters: GetGroupingValue returns Categories[0] to [4] for
        /// the five lists and Categories[5] for anything else, so reordering this list changes
        /// which header each row gets.
        /// </summary>
        static List<CategoryGroup> Categories = new List<CategoryGroup>()
        {
            new CategoryGroup(DRDRes.Res.X_GRID_Tendon_HEADER, 0),
            new CategoryGroup(DRDRes.Res.X_GRID_GROUPBAR_HEADER, 1),
            new CategoryGroup(DRDRes.Res.X_GRID_WIRE_HEADER, 2),
            new CategoryGroup(DRDRes.Res.X_GRID_INCLINEDBAR_HEADER, 3),
            new CategoryGroup(DRDRes.Res.X_GRID_CAGES_HEADER, 4),
            new CategoryGroup(DRDRes.Res.X_OPERATION_ALL_SELECTED, int.MaxValue)
        };
        #endregion

        #region ctor
        public DataGridReinfor()
            : base()
        {
            this.RowIndicatorVisibility = Visibility.Collapsed;
            this.IsExPropChanged = true;
        }

        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue); ;
            this.SetSortingAndGrouping();
        }
        protected override void OnDataListChanged(string listId, SyneLin.Common.DataChangedEventArg.Rec arg)
        {
            base.OnDataListChanged(listId, arg);
            this.SetSortingAndGrouping();
        }
        #endregion

        private void SetSortingAndGrouping()
        {
            // Both collections are cleared first because this runs on every source or data change;
            // without the clear, each call would stack another sort and group descriptor on the
            // grid.
            this.SortDescriptors.Clear();
            this.GroupDescriptors.Clear();

            // Within a group, rows are ordered by ascending Id; the cast requires every item in
            // the grid to be a ReinforVM.
            SortDescriptor<object, int> sort = new SortDescriptor<object, int>()
            {
                Member = (object c) => ((ReinforVM)c).Id,
                SortDirection = ListSortDirection.Ascending
            };

            this.SortDescriptors.Add(sort);

            GroupDescriptor<object, CategoryGroup, int> groupdesc = new GroupDescriptor<object, CategoryGroup, int>()
            {
                Member = c => GetGroupingValue(c)
            };
            this.GroupDescriptors.Add(groupdesc);
        }
        private static CategoryGroup GetGroupingValue(object c)
        {
            ReinforVM operation = c as ReinforVM;
            if (operation != null)
            {
                // The lists are checked in this order and the first match wins, so a ClassId
                // present in two lists goes to the earlier category; for example, an
                // ID_COMMAND_ADD_TENDONS item returns the Tendon header group.
                if (TendonOperations.Contains(operation.Data.ClassId))
                    return Categories[0];
                if (GroupBarOperations.Contains(operation.Data.ClassId))
                    return Categories[1];
                if (WireOperations.Contains(operation.Data.ClassId))
                    return Categories[2];
                if (InclinedBarOperations.Contains(operation.Data.ClassId))
                    return Categories[3];
                if (CagesOperations.Contains(operation.Data.ClassId))
                    return Categories[4];
            }
            // Items that are not ReinforVM, or whose ClassId is in none of the lists, go to the
            // last group.
            return Categories[5];
        }
    }
}
