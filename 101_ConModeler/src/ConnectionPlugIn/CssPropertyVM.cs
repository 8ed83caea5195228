/*
 * Presents the cross-section id stored in a CssOpCmdProp record as a combo-box property in a
 * property grid. The constructor reads the stored id into myActualItem and builds one Rec per
 * cross-section of the editor context. ParseUnknownParam turns the id into the Rec shown, and
 * UpdateUnknownParam writes a chosen Rec's id back into the record and reports it through the
 * callback. The editor's button callbacks edit or create a cross-section, patch myCssList in
 * place, then republish it through RefreshList so the combo items follow.
 */
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
    public class CssPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        /// <summary>
        /// Id/name pairs offered by the combo; ArrayItems is rebuilt from this list on every set of
        /// CssList.
        /// </summary>
        private List<Rec> myCssList;
        /// <summary>
        /// Selected cross-section id. It starts at 0, so a stored id of 0 is taken without raising
        /// a change.
        /// </summary>
        private int myActualItem;
        private IConnectionEditorWr myContext;

        public CssPropertyVM(DefineRec def, DataRec data, string category, Action<DataRec> onChanged, IConnectionEditorWr context)
            : base(def, data, category, null, onChanged)
        {
            var wr = new DataWrapper<CssOpCmdProp>(data);
            // The setter uses only myActualItem and change notification, so it does not need
            // myContext to be assigned yet.
            ActualItem = wr.Value.CssId;

            myContext = context;

            List<Rec> cssList = new List<Rec>();
            foreach (var css in myContext.CrossSections.List)
            {
                cssList.Add(new Rec() { Id = css.Id, Name = css.Name });
            }

            CssList = cssList;
        }

        public List<Rec> CssList
        {
            set
            {
                // A different list is copied. RefreshList passes myCssList itself, so edits
                // already made in place to it are kept and no copy is made.
                if (myCssList != value)
                {
                    myCssList = new List<Rec>(value);
                }

                // ArrayItems gets a fresh List<object> holding the same Rec instances on each set,
                // and the change event lets the combo reload its items.
                ArrayItems = new List<object>(myCssList);
                OnPropertyChanged(nameof(ArrayItems));
            }
        }

        public int ActualItem
        {
            set
            {
                // Raises the Value change only when the id actually changes.
                if (myActualItem == value)
                {
                    return;
                }

                myActualItem = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public override void UpdateData(DataRec newData)
        {
            var wr = new DataWrapper<CssOpCmdProp>(newData);
            // Syncs the selection from the new record before the base class takes the new data.
            ActualItem = wr.Value.CssId;

            base.UpdateData(newData);
        }

        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            // If the stored id is not in the list, the first item is shown instead; with no
            // cross-sections there is none.
            var ret = myCssList.FirstOrDefault(o => o.Id == myActualItem);
            if (ret == null)
            {
                ret = myCssList.FirstOrDefault();
            }

            return ret;
        }

        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            if (value == null)
            {
                return false;
            }

            var wr = new DataWrapper<CssOpCmdProp>(data);
            // Casts without a check, so the grid must pass one of the Rec items from ArrayItems.
            wr.Value.CssId = ((Rec)value).Id;
            ActualItem = wr.Value.CssId;
            wr.UpdateData();

            // Raised again so the grid refreshes even when the chosen id equals the current one
            // and the setter returned early.
            OnPropertyChanged(nameof(Value));

            if (onChangedData != null)
            {
                onChangedData.Invoke(data);
            }

            return true;
        }

        public override System.Type PropertyTypeUnknownParam(DefineRec def)
        {
            return typeof(UserDefinedCombo);
        }

        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            // In online user mode only the favorite button is shown; in any other mode the select
            // button is added too. The callback's argument picks the action, "Edit" or "Add", and
            // any other value does nothing.
            return new PGComboCssEditor(label, pgItem, SyneLin.WsBase.SharedAppData.IsAppUserMode(
                SyneLin.AppUserModeType.AuOnline) ? PGComboCssEditor.ButtonFlag.FavoriteButton : PGComboCssEditor.ButtonFlag.FavoriteButton | PGComboCssEditor.ButtonFlag.SelectButton,
                (arg) =>
                {
                    if (arg == "Edit")
                    {
                        DataWrapper<CssOpCmdProp> wr = new DataWrapper<CssOpCmdProp>(myData);
                        // Reads the id from myData when the button is pressed, and reuses the same
                        // wrapper inside the dialog callback to find the list entry.
                        ConnectionEditorVM.EditCrossSectionDialog(myContext, wr.Value.CssId,
                            (b) =>
                            {
                                // A false result leaves the list untouched.
                                if (b)
                                {
                                    // If the edited id is missing from the list, actualIndex stays
                                    // -1 and nothing is replaced.
                                    int actualIndex = -1;
                                    for (int i = 0; i < myCssList.Count; i++)
                                    {
                                        if (myCssList[i].Id == wr.Value.CssId)
                                        {
                                            actualIndex = i;
                                            break;
                                        }
                                    }

                                    if (actualIndex < 0)
                                        return;

                                    Rec actualRec = myCssList[actualIndex];
                                    // Replaces the entry with a new Rec whose name is reread from
                                    // the context after the dialog, so a renamed cross-section
                                    // shows its new name under the same id.
                                    myCssList[actualIndex] = new Rec() { Id = actualRec.Id, Name = myContext.CrossSections.GetAt(actualRec.Id).Name };

                                    RefreshList();
                                    OnPropertyChanged(nameof(Value));
                                }
                            });

                        return;
                    }
                    else if (arg == "Add")
                    {
                        ConnectionEditorVM.NewCrossSectionDialog(myContext, (id) =>
                        {
                            // An id of 0 makes the callback do nothing. For example, id 5 is
                            // stored in CssId, becomes ActualItem, is appended as Rec {5, name},
                            // and myData is then passed to myOnChangedData.
                            if (id != 0)
                            {
                                DataWrapper<CssOpCmdProp> wr = new DataWrapper<CssOpCmdProp>(myData);

                                wr.Value.CssId = id;
                                ActualItem = wr.Value.CssId;

                                wr.UpdateData();

                                var css = myContext.CrossSections.GetAt(id);

                                myCssList.Add(new Rec() { Id = id, Name = css.Name });

                                RefreshList();
                                OnPropertyChanged(nameof(Value));

                                if (myOnChangedData != null)
                                {
                                    myOnChangedData.Invoke(myData);
                                }
                            }

                        });

                        return;
                    }
                });
        }

        private void RefreshList()
        {
            // Passing the same reference skips the copy in the setter, so the call only rebuilds
            // ArrayItems and raises the change.
            CssList = myCssList;
        }

        /// <summary>
        /// ToString returns Name, which is the text the combo shows for each entry.
        /// </summary>
        public class Rec
        {
            public int Id { get; set; }

            public string Name { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
