/*
 * View model for one operation command that builds a library item view model on demand and shows
 * its property list in a property grid. Reading LibItem or PropertyCollection starts an
 * asynchronous request for the preferred rounding. When that request returns, CreateLibItem builds
 * the item, writes a help ID into the command data if it is missing, and raises PropertyCollection
 * so the grid reads it again. Refresh compares the item's data with the wrapper's data and either
 * copies the values in place or discards the item so it is rebuilt on the next read. The Name and
 * IsActive setters call Commit on the wrapper before they notify bindings.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Collections.Generic;

    using CI.ApplicationSettings.PreDesign;

    using SyneLin.Common;
    using SyneLin.Connections.NonConformity;
    using SyneLin.Controls;
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.WsBase;
    using SyneLin.WsLib;

    using Unity;

    using ConModeler.ConnectionPlugIn.PreDesign;
    using SyneLin.Connections.PDesign;

    public class OpCommandVM : DiViewModel<OpCommandWr>, IPGViewModel
    {
        private LibCommandItemVM myLibItem;
        private IPreDesignCategoryProvider _preDesignCategoryProvider;
        private List<IConnectionModelNonconformity> nonconformity;
        /// <summary>
        /// Set while the rounding request is running, so that repeated LibItem reads do not start a
        /// second request; the request's callback clears it.
        /// </summary>
        private bool libItemPending;

        public OpCommandVM(IUnityContainer container)
            : base(container)
        {
            this._preDesignCategoryProvider = Container.Resolve<IPreDesignCategoryProvider>();
        }

        private void InitializeLibItem()
        {
            if (myLibItem != null || libItemPending)
                return;

            libItemPending = true;
            IConnectionEditorWr conEdit = Wrapper.Context.Resolve < IConnectionEditorWr>();
            conEdit.Dal.GetPreferredRounding(r =>
            {
                libItemPending = false;
                var result = CreateLibItem(r, () =>
                    {
                        // Raising PropertyCollection makes the grid read it again, and this time
                        // myLibItem is no longer null.
                        OnPropertyChanged("PropertyCollection");
                    });
            });

        }

        /// <summary>
        /// Builds the item on the "connCommand" library service and stores it in myLibItem before
        /// initialization, so later reads return it at once. The callback runs only after
        /// initialization has set the data and help ID.
        /// </summary>
        public LibCommandItemVM CreateLibItem(PreferredRounding rounding, Action callback)
        {
            IDalWsLibMulti dal = Wrapper.Context.Resolve<IDalWsLibMulti>("connCommand");
            var result = new LibCommandItemVM(dal, Wrapper.CommandId, Wrapper.Unit, Wrapper.Context.Resolve<IConnectionEditorWr>(), Container, this.Id, rounding, r =>
            {
                // Changes that the item reports are passed on to the wrapper; a null report is
                // ignored.
                if (r != null)
                    Wrapper.OnUpdate(r);
            });

            myLibItem = result;

            result.Initialize((b) =>
                {
                    // A command without data takes the item's data, tagged with this view model's
                    // Id as its help ID. The next check then finds AddData set and skips it.
                    if (Wrapper.Data == null)
                    {
                        // set help ID for software commands
                        result.ActualData.AddData = DataSerializer<SyneLin.WsLib.IntParam>.WriteBIN(new SyneLin.WsLib.IntParam() { Value = Id });
                        Wrapper.Data = result.ActualData;
                    }

                    // Existing data that has no additional data also gets the help ID and is
                    // written back to the wrapper.
                    if (result.ActualData != null && result.ActualData.AddData == null)
                    {
                        // set help ID for software commands
                        result.ActualData.AddData = DataSerializer<SyneLin.WsLib.IntParam>.WriteBIN(new SyneLin.WsLib.IntParam() { Value = Id });
                        Wrapper.Data = result.ActualData;
                    }

                    callback();
                },
                Wrapper.Data);

            return result;
        }

        /// <summary>
        /// After this, the next LibItem read builds a new item.
        /// </summary>
        public void CloseLibItem()
        {
            if (myLibItem != null)
            {
                myLibItem.Dispose();
                myLibItem = null;
            }
        }

        public string CommandItemAutomationId => Wrapper.Id + Name;

        public string Name
        {
            get { return Wrapper.Name; }
            set
            {
                if (Wrapper.Name == value)
                    return; // unchanged name
                // Rejects a name already used by any operation command in the editor, which
                // includes this one under its old name only if it is unchanged, a case already
                // handled above.
                IConnectionEditorWr conEdit = Wrapper.Context.Resolve < IConnectionEditorWr>();
                foreach (OpCommandWr item in conEdit.OpCommands.List)
                {
                    if (item.Name == value)
                    {
                        MessageDialog.Error(ConModeler.Properties.Resource.Err_ExistingNameMsg,
                            null);
                        OnPropertyChanged("Name"); // restore value
                        return;
                    }
                }

                Wrapper.Name = value;
                Wrapper.Commit();
                OnPropertyChanged("Name");
            }
        }

        public bool IsActive
        {
            get { return Wrapper.IsActive; }
            set
            {
                Wrapper.IsActive = value;
                Wrapper.Commit();
                OnPropertyChanged("IsActive");
            }
        }

        public LibCommandItemVM LibItem
        {
            get
            {
                // Can return null on the first read, while the rounding request is still running.
                InitializeLibItem();
                return myLibItem;
            }
        }

        public List<IConnectionModelNonconformity> Nonconformity
        {
            get { return nonconformity; }
            set
            {
                if (nonconformity != value)
                {
                    nonconformity = value;
                    OnPropertyChanged("Nonconformity");
                }
            }
        }

        public IEnumerable<IPropertyGridItem> PropertyCollection
        {
            get
            {
                // Returns an empty list until the item exists; the callback set in
                // InitializeLibItem then raises this property again.
                var libItem = this.LibItem;
                if (libItem == null)
                    return new List<IPropertyGridItem>();
                return libItem.PropertyList;
            }
        }

        /// <summary>
        /// Does nothing unless an item exists and holds a different data object than the wrapper.
        /// If both have the same number of entries and every key matches in TypeValue and Id, only
        /// the values are copied and the item is refreshed. Otherwise the item is disposed. For
        /// example, with two entries each where one TypeValue differs, changed stays true and the
        /// item is rebuilt.
        /// </summary>
        public void Refresh()
        {
            if (myLibItem != null && myLibItem.ActualData != Wrapper.Data)
            {
                bool changed = true;
                if (myLibItem.ActualData.Data.Count == Wrapper.Data.Data.Count)
                {
                    changed = false;
                    foreach (var item in Wrapper.Data.Data)
                    {
                        // The lookup also checks that the key exists, as equal counts can
                        // still hold different keys.
                        DataRec dat;
                        if (myLibItem.ActualData.Data.TryGetValue(item.Key, out dat) && dat.TypeValue == item.Value.TypeValue && dat.Id == item.Value.Id)
                            dat.Data = item.Value.Data;
                        else
                        {
                            changed = true;
                            break;
                        }
                    }
                }

                if (changed)
                {
                    myLibItem.Dispose();
                    myLibItem = null; // recreation needed
                }
                else
                    myLibItem.RefreshAll();

                // Raised in both branches, so bindings read LibItem again, and after disposal that
                // read builds a fresh item.
                OnPropertyChanged("LibItem");
            }
        }

        public IList<Category> PreDesignCategories
        {
            get
            {
                // Categories come from the provider only when the wrapped value is OpCommandData;
                // any other value gives an empty list.
                if (this.IDiWrapper.Value is OpCommandData opd)
                {
                    return _preDesignCategoryProvider.GetCategories(opd.CommandId);
                }
                return new List<Category>();
            }
        }
    }
}
