/*
 * Presents the material id stored in a MatOpCmdProp record as a combo-box property. The
 * constructor builds the choices from the context's materials whose type equals the record's
 * Filter, optionally led by a default entry with id 0. ParseUnknownParam maps the selected id to a
 * Rec, and UpdateUnknownParam writes a chosen Rec's id back into the record. Refresh rechecks the
 * stored id against the current items and falls back to the first one. The editor's button opens a
 * material dialog, adds the chosen material to the context and selects it.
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
    public class MatPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        private List<Rec> myMatList;
        /// <summary>
        /// Selected material id; 0 is also the id of the default entry when that entry is present.
        /// </summary>
        private int myActualItem;
        private IConnectionEditorWr myContext;

        public MatPropertyVM(DefineRec def, DataRec data, string category, Action<DataRec> onChanged, IConnectionEditorWr context)
            : base(def, data, category, null, onChanged)
        {
            var wr = new DataWrapper<MatOpCmdProp>(data);
            ActualItem = wr.Value.MatId;

            myContext = context;

            List<Rec> matList = new List<Rec>();
            if (wr.Value.DefaultValue)
            {
                // Id 0 marks the default entry, so a stored MatId of 0 selects it.
                matList.Add(new Rec() { Id = 0, Name = $"< {Properties.Resource.Default} >" });
            }

            foreach (var mat in myContext.Materials.List)
            {
                // Only materials whose type matches the record's Filter are offered.
                if (mat.IdMprl.Type == wr.Value.Filter)
                {
                    matList.Add(new Rec() { Id = mat.Id, Name = mat.Name });
                }
            }

            MatList = matList;
        }

        public List<Rec> MatList
        {
            set
            {
                // A different list is copied. RefreshList passes myMatList itself, so additions
                // made in place are kept.
                if (myMatList != value)
                {
                    myMatList = new List<Rec>(value);
                }

                ArrayItems = new List<object>(myMatList);
                OnPropertyChanged(nameof(ArrayItems));
            }
        }

        public int ActualItem
        {
            set
            {
                if (myActualItem == value)
                {
                    return;
                }

                myActualItem = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public override void Refresh()
        {
            DataWrapper<MatOpCmdProp> wr = new DataWrapper<MatOpCmdProp>(myData);
            int actualItem = wr.Value.MatId;
            // If the stored id is not among the items, the first item's id is used instead, or 0
            // when the list is empty or its first item is not a Rec. For example, MatId 7 with
            // items of ids 0 and 3 gives ActualItem 0. Only the selection changes; the record
            // itself is not rewritten here.
            if (ArrayItems.FirstOrDefault(o => { if (!(o is Rec rec)) { return false; } return rec.Id == actualItem; }) == null)
            {
                if (ArrayItems.Any())
                {
                    actualItem = (ArrayItems.First() as Rec)?.Id ?? 0;
                }
                else
                {
                    actualItem = 0;
                }
            }

            ActualItem = actualItem;

            OnPropertyChanged(nameof(ArrayItems));
            OnPropertyChanged(nameof(ActualItem));

            base.Refresh();
        }

        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            var ret = myMatList.FirstOrDefault(o => o.Id == myActualItem);
            if (ret == null)
            {
                ret = myMatList.FirstOrDefault();
            }

            return ret;
        }

        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            if (value == null)
            {
                return false;
            }

            var wr = new DataWrapper<MatOpCmdProp>(data);
            wr.Value.MatId = ((Rec)value).Id;
            ActualItem = wr.Value.MatId;
            wr.UpdateData();

            // Raised again so the grid refreshes even when the setter returned early for an
            // unchanged id.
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
            // The callback ignores its argument. Each call opens the material dialog seeded with
            // the context's default material for the record's Filter.
            return new PGMaterialEditor(label, pgItem,
                false,
                (arg) =>
                {
                    DataWrapper<MatOpCmdProp> wr = new DataWrapper<MatOpCmdProp>(myData);
                    var materialMprl = myContext.GetDefaultMaterial(wr.Value.Filter);
                    MprlNavigator.MaterialTypeDialog(materialMprl, (mat) =>
                        {
                            // A null result means nothing was chosen, so nothing changes.
                            if (mat != null)
                            {
                                // The material is added to the context first. The id it returns
                                // becomes both the selection and the new list entry.
                                int idMat = myContext.AddMaterial(mat, true);

                                wr.Value.MatId = idMat;
                                ActualItem = wr.Value.MatId;
                                wr.UpdateData();

                                var matSave = myContext.Materials.GetAt(idMat);

                                myMatList.Add(new Rec() { Id = idMat, Name = matSave.Name });

                                RefreshList();
                                OnPropertyChanged(nameof(Value));

                                if (myOnChangedData != null)
                                {
                                    myOnChangedData.Invoke(myData);
                                }
                            }
                        }, false);
                });
        }

        private void RefreshList()
        {
            MatList = myMatList;
        }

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
