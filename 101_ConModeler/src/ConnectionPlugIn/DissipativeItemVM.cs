/*
 * Presents one dissipative zone item to the UI and keeps its library command editor in step with
 * the stored data. Name and IsActive write through to the DissipativeItemWr and commit at once.
 * The library item behind LibItem and PropertyCollection is built lazily: the first read asks the
 * connection editor for the preferred rounding and builds the item in the callback, so both return
 * null or empty until then. Refresh either reuses that item or drops it for rebuilding when the
 * stored data changes, and edits made in the library item flow back through the wrapper's
 * OnUpdate.
 */
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class DissipativeItemVM : DiViewModel<DissipativeItemWr>, IPGViewModel
    {
        private LibCommandItemVM myLibItem = null;
        /// <summary>
        /// Set while the rounding request is outstanding, so repeated reads of LibItem do not start
        /// a second request.
        /// </summary>
        private bool libItemPending;
        public DissipativeItemVM(IUnityContainer container) : base(container)
        {
        }

        public bool IsActive
        {
            get { return Wrapper.IsActive; }
            set
            {
                Wrapper.IsActive = value;
                Wrapper.Commit();
                OnPropertyChanged(() => IsActive);
            }
        }

        public LibCommandItemVM LibItem
        {
            get
            {
                InitializeLibItem();
                return myLibItem;
            }
        }

        public string DissipativeItemAutomationId
        {
            // Id and name are joined without a separator; for example, Id 7 and name Zone give
            // 7Zone.
            get { return Wrapper.Id.ToString() + this.Name; }
        }

        public string Name
        {
            get { return this.Wrapper.Name; }
            set
            {
                if (this.Wrapper.Name == value)
                {
                    return;
                }

                var content = Wrapper.Context.Resolve<IConnectionEditorWr>();

                // check the new value
                foreach (var data in content.DissipativeZones.List)
                {
                    if (data.Name == value)
                    {
                        SyneLin.Controls.MessageDialog.Error(Properties.Resource.Err_ExistingNameMsg, null);
                        // Raised after the error so the bound editor reads the old name back and
                        // drops the rejected text.
                        OnPropertyChanged(() => Name);
                        return;
                    }
                }

                this.Wrapper.Name = value;
                this.Wrapper.Commit();
                OnPropertyChanged(() => Name);
            }
        }
        public IEnumerable<IPropertyGridItem> PropertyCollection
        {
            get
            {
                return this.LibItem?.PropertyList ?? new List<IPropertyGridItem>();
            }
        }

        public void CloseLibItem()
        {
            if (myLibItem != null)
            {
                myLibItem.Dispose();
                myLibItem = null;
            }
        }

        public LibCommandItemVM CreateLibItem(CI.ApplicationSettings.PreDesign.PreferredRounding rounding)
        {
            var dal = Wrapper.Context.Resolve<IDalWsLibMulti>("connCommand");
            var ret = new LibCommandItemVM(dal,
                Wrapper.CommandId, Wrapper.Unit, Wrapper.Context.Resolve<IConnectionEditorWr>(),
                this.Container, this.Id, rounding, r =>
                {
                    if (r != null)
                    {
                        // Each non-null change from the library editor is stored and committed
                        // through the wrapper.
                        this.Wrapper.OnUpdate(r);
                    }
                });
            ret.Initialize(a =>
            {
                // A new item with no stored data adopts the library item's initial data as its
                // own.
                if (this.Wrapper.Data == null)
                {
                    this.Wrapper.Data = ret.ActualData;
                }
            }, this.Wrapper.Data);
            return ret;
        }


        public void Refresh()
        {
            if (myLibItem != null && myLibItem.ActualData != Wrapper.Data)
            {
                var needs_refresh_lib_item = true;
                // The existing library item is kept only when both hold the same number of entries
                // and every key matches in type and Id; in that case only the values are copied
                // across. For example, three entries with the same keys, types and Ids are copied
                // and refreshed, while a fourth entry or a changed type forces a rebuild.
                if (Wrapper.Data != null && myLibItem.ActualData.Data.Count == Wrapper.Data.Data.Count)
                {
                    needs_refresh_lib_item = false;
                    foreach (var item in Wrapper.Data.Data)
                    {
                        // A key missing from the library item data counts as a mismatch.
                        DataRec item_to;
                        if (myLibItem.ActualData.Data.TryGetValue(item.Key, out item_to) && item_to.TypeValue == item.Value.TypeValue && item_to.Id == item.Value.Id)
                        {
                            item_to.Data = item.Value.Data;
                        }
                        else
                        {
                            needs_refresh_lib_item = true;
                            break;
                        }
                    }
                }
                if (needs_refresh_lib_item)
                {
                    // Dropping the item makes the next LibItem read build a fresh one from the
                    // current data.
                    myLibItem.Dispose();
                    myLibItem = null;
                }
                else
                {
                    myLibItem.RefreshAll();
                }
                OnPropertyChanged(() => LibItem);
            }
        }


        private void InitializeLibItem()
        {
            if (myLibItem == null && !libItemPending)
            {
                libItemPending = true;
                var connection_editor = Wrapper.Context.Resolve<IConnectionEditorWr>();
                connection_editor.Dal.GetPreferredRounding(r => { libItemPending = false; myLibItem = CreateLibItem(r); });
            }
        }
    }
}
