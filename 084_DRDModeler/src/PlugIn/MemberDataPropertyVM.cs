/*
 * Shows a member-data reference as a combo-box property-grid item and keeps it in sync with the
 * model. The constructor reads the selected id from the record's contract and builds a list of
 * id/name pairs from the context's member-data collection. The grid reads the selection through
 * ParseUnknownParam and writes it back through UpdateUnknownParam, which saves the chosen contract
 * into the record. The custom editor gets the sv callback, which opens a dialog to edit the
 * selected member data or to create a new one from a copy of it.
 */
using DRDModeler.DRDPlugIn;
using SyneLin.WsLib;
using SyneLin.WsBasicTypes;
using System.Collections.Generic;
using System;
using System.Linq;
using SyneLin.Common.PlugIn;
using DRDModeler.Data;
using Unity;
using SyneLin.OpenModel.Annotation;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls;
using System.Windows;

namespace DRDModeler.PlugIn
{
    /// <summary>
    /// The property item for the MemberData user data.
    /// </summary>
    public class MemberDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        IUnityContainer container;
        /// <summary>
        /// myContext must be assigned before RefreshFullList runs, because the list is built by
        /// casting myContext to the VMController type and reading its DataContext.
        /// </summary>
        public MemberDataPropertyVM(DefineRec def, DataRec data, string category, Action<DataRec> onChanged, IMainEditorVM context, IUnityContainer container)
            : base(def, data, category, null, onChanged)
        {
            this.container = container;
            var dataWrapper = new DataWrapper<MemberDataData>(data);
            // The id of the member data currently stored in the record becomes the initial
            // selection.
            myActualItem = dataWrapper.GetContract().IdIlixmi;
            myContext = context;

            myMemberDataList = new List<Rec>();
            RefreshFullList();
        }

        List<Rec> myMemberDataList;

        public List<Rec> MemberDataList
        {
            // When the same list instance is passed, as RefreshList does, no copy is made, but the
            // combo's value list is still rebuilt.
            set
            {
                if (myMemberDataList != value)
                {
                    // Copying keeps later changes to the caller's list from reaching this item.
                    myMemberDataList = new List<Rec>(value);
                }
                // The combo's values are the Rec objects themselves, boxed as objects.
                myUnknownValueList = new List<object>(myMemberDataList);
                NotifyPropertyChanged(nameof(myUnknownValueList));
            }
        }

        int myActualItem;
        public int ActualItem
        {
            set
            {
                if (myActualItem == value)
                    return;

                myActualItem = value;
                NotifyPropertyChanged(nameof(myActualItem));
            }
        }
        IMainEditorVM myContext;

        /// <summary>
        /// Parses unknown param.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="unit">Unit.</param>
        /// <returns>Parsed unknon value.</returns>
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            // Falls back to the first entry when the stored id is no longer in the list. For
            // example, with ids 3 and 5 and a selection of 7, Rec 3 is returned. With an empty
            // list the result is null.
            Rec item = myMemberDataList.Find(o => o.Id == myActualItem);
            if (item == null)
            {
                if (myMemberDataList.Count > 0)
                {
                    item = myMemberDataList[0];
                }
            }
            return item; 
        }

        /// <summary>
        /// Updates unknown param.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="data">Data.</param>
        /// <param name="unit">Unit.</param>
        /// <param name="onChangedData">On changed data.</param>
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            DataWrapper<MemberDataData> dataWrapper = new DataWrapper<MemberDataData>(data);
            // value must be a Rec. Its Id is resolved against the live model rather than trusting
            // the cached list. An unknown id leaves the record untouched and reports false.
            MemberDataData memberDataData = GetMeberDataContract(((Rec)value).Id);
            if(memberDataData == null)
                return false;

            // The whole contract is written into the record and saved before listeners are
            // notified, so they see the saved state.
            dataWrapper.SetContract(memberDataData);
            myActualItem = dataWrapper.GetContract().IdIlixmi;
            dataWrapper.Save();
            NotifyPropertyChanged(nameof(myActualItem));

            if (onChangedData != null)
            {
                // The record's Id is set to the new selection before the callback receives it.
                data.Id = dataWrapper.GetContract().IdIlixmi;
                onChangedData(data);
            }
            return true;
        }


        /// <summary>
        /// Sets the item type.
        /// </summary>
        /// <returns>The item type.</returns>
        /// <param name="def">Def.</param>
        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            // Makes the grid show this property with the user-defined combo control.
            return typeof(SyneLin.Controls.PropertyGrid.UserDefinedCombo);
        }

        /// <summary>
        /// Checks the data property.
        /// </summary>
        /// <param name="actualId">Actual identifier.</param>
        public void CheckDataProperty(int actualId)
        {
            // The list is rebuilt first so that the new id can be found by ParseUnknownParam.
            RefreshFullList();
            myActualItem = actualId;
            NotifyPropertyChanged(nameof(myActualItem));
        }

        #region Nested classes

        /// <summary>
        /// The record.
        /// </summary>
        public class Rec
        {    
            public int Id { get; set; }

            public string Name { get; set; }

            public override string ToString()
            {
                // The combo shows the member name for each entry.
                return Name;
            }  
        }
        #endregion

        #region Responsibility for editation

        /// <summary>
        /// Gets the item editor.
        /// </summary>
        /// <returns>The item editor.</returns>
        /// <param name="pgItem">The item.</param>
        /// <param name="label">Label.</param>
        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            // sv is handed to the editor as the callback that opens the edit or new dialog.
            return new MemberDataPropertyEditor(label, pgItem, true, sv);
        }

        void RefreshFullList()
        {
            var fullList = new List<Rec>();
            // Requires myContext to be the VMController with MainDataContract. Each model member
            // becomes one entry, in the collection's enumeration order.
            foreach (var m in (myContext as VMController<MainDataContract, MainPresenterSetupWr>).DataContext.MemberData.Values)
            {
                fullList.Add(new Rec() { Id = m.IdIlixmi, Name = m.Name });
            }

            MemberDataList = fullList;
        }
        void RefreshList()
        {
            MemberDataList = myMemberDataList;
        }

        /// <summary>
        /// Returns null when no member data has the given id.
        /// </summary>
        MemberDataData GetMeberDataContract(int actId)
        {
            return (myContext as VMController<MainDataContract, MainPresenterSetupWr>).DataContext.MemberData.Values
                .FirstOrDefault(m => m.IdIlixmi == actId);
        }

        // start settings window
        void sv(string arg)
        {
            if (arg == DrdRes.EDIT)
            {
                // Editing stops silently if the selection no longer exists in the model.
                MemberDataData memberData = GetMeberDataContract(myActualItem);
                if (memberData == null)
                    return;

                // The dialog works on a copy, so cancelling leaves the model's member data
                // unchanged.
                MemberDataData memberDataCopy = new MemberDataData();
                memberData.CopyTo(memberDataCopy);
                MemberDataWr dataWrapper = new MemberDataWr(null);
                dataWrapper.Init(memberDataCopy, 0, null, false);

                MemberDataVM vm = new MemberDataVM(container);
                vm.MemberDataWrapper = dataWrapper;
                vm.IsCreationMode = false;
                MemberDataPropWindow dlg = new MemberDataPropWindow(vm);
                dlg.ResultClick += (sender, e) =>
                {
                    if (e.Result == true)
                    {
                        MemberDataVM resultVm = dlg.DataContext as MemberDataVM;
                        if (resultVm != null)
                        {
                            // The confirmed values are copied into the manager's wrapper with the
                            // same id, and the manager is refreshed for that id.
                            var wrapper = myContext.Di.MemberDataManager.Wrappers.FirstOrDefault(w => w.Id == myActualItem);
                            (wrapper as MemberDataWr).CopyFrom(resultVm.MemberDataWrapper);
                            myContext.Di.MemberDataManager.Refresh(myActualItem);

                            // The full rebuild picks up a changed name. The grid selection then
                            // moves to the edited item, and the grid is redrawn.
                            RefreshFullList();
                            NotifyPropertyChanged(nameof(myActualItem));
                            myContext.SelectModelItem(memberData.IdIlixmi);
                            myContext.InvalidateGrid(false);
                        }
                    }
                };
                dlg.ShowDialog();
            }
            else if (arg == DrdRes.NEW)
            {
                // A new member data starts as a copy of the current selection, so nothing is
                // offered when there is no selection.
                MemberDataData memberData = GetMeberDataContract(myActualItem);
                if (memberData == null)
                    return;

                MemberDataData memberDataCopy = new MemberDataData();
                memberData.CopyTo(memberDataCopy);
                MemberDataWr dataWrapper = new MemberDataWr(null);
                dataWrapper.Init(memberDataCopy, 0, null, false);
                // The default name is numbered one past the current list size. For example, with 3
                // entries the format gets 4.
                dataWrapper.Name = string.Format(DrdRes.DefaultNameMemberData, myMemberDataList.Count + 1);
                
                MemberDataVM vm = new MemberDataVM(container);
                vm.MemberDataWrapper = dataWrapper;
                MemberDataPropWindow dlg = new MemberDataPropWindow(vm);
                dlg.ResultClick += (sender, e) =>
                {
                    if (e.Result == true)
                    {
                        MemberDataVM resultVm = dlg.DataContext as MemberDataVM;
                        if (resultVm != null)
                        {
                            // AddNewWrapper returns the id of the added item, which is then
                            // resolved to its model contract.
                            int actId = myContext.AddNewWrapper(resultVm.MemberDataWrapper, double.NaN, false);

                            memberData = GetMeberDataContract(actId);
                            
                            // update data and prpperty
                            var dataWrapper2 = new DataWrapper<MemberDataData>(myData);
                            // The new contract is saved into the base item's record, myData, so
                            // the property now points at the new member data.
                            dataWrapper2.SetContract(memberData);
                            myActualItem = dataWrapper2.GetContract().IdIlixmi;
                            dataWrapper2.Save();
                            // The new entry is appended and RefreshList rebuilds only the combo
                            // values, without re-reading the model.
                            myMemberDataList.Add(new Rec() { Id = memberData.IdIlixmi, Name = memberData.Name });
                            RefreshList();
                            NotifyPropertyChanged(nameof(myActualItem));
                            if (myOnChangedData != null)
                            {
                                // This mirrors UpdateUnknownParam: the record's Id is updated
                                // before the stored change callback receives it.
                                myData.Id = dataWrapper2.GetContract().IdIlixmi;
                                myOnChangedData(myData);
                            }
                        }
                    }
                };
                dlg.ShowDialog();
            }
        }
        #endregion
    }
}
