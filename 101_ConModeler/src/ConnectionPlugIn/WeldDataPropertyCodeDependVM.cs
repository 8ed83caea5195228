/*
 * Property grid item for a weld's settings that adds a design-code-specific weld material list and
 * stores the weld size as entered. When the grid asks for an editor, the material list is reloaded
 * for the item's design code and a code-specific weld editor view is built with the item as its
 * data context. Material and Size read and write the weld record inside myData. They then notify
 * the bindings and report the changed record through the change callback.
 */
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.ControlLibraryWpf.Interfaces;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient.Mprl;
using SyneLin.WsLibCssService;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WSDataEditor;
using WSDataEditorControls;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// WeldDataProperty with depedence on codeType
    /// </summary>
    internal class WeldDataPropertyCodeDependVM : WeldDataPropertyVMBase, IPropertyGridEditorService
    {        
        IConnectionEditorWr myContext;
        /// <summary>
        /// Filled in place by CreateMaterialList and returned as is by Materials, so each reload
        /// notifies Materials explicitly.
        /// </summary>
        private List<MaterialMprlData> materialLst = new List<MaterialMprlData>();      

        public WeldDataPropertyCodeDependVM(DefineRec def, DataRec data,
            string category, IDictionary<int, IUnitData> units, IConnectionEditorWr context, Action<DataRec> onChanged, Func<LibItemData> getLibItemData, CodeType designCode, PreferredRounding rounding)
            : base(def, data, category, units, onChanged, getLibItemData, rounding)
        {
            myContext = context;
            // The code given here drives the material list and the base class thickness steps,
            // while DesignCode and the editor view read the code from the connection header.
            myDesignCode = designCode;
        }
        
        
        
        /// <summary>
        /// Static, so the default material is shared by all instances.
        /// </summary>
        public static MaterialMprlData LastUsedWeldMaterial
        {
            get;
            set;
        }
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            var w = new DataWrapper<WeldDataCmdProp>(data);
            return w.Value;
        }

        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            return true;
        }

        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return null;
        }
        public override void UpdateData(DataRec newData)
        {
            base.UpdateData(newData);
            // An empty property name tells WPF bindings that every property of this item may have
            // changed.
            this.OnPropertyChanged("");
        }

       

        private void CreateMaterialList()
        {
            IDalMprl mprlService = new DalMprl();
            // Tables are requested by a key such as AISC|WeldingMaterial; each table's elements
            // are then loaded synchronously inside the callback.
            mprlService.GetMaterialTables($"{myDesignCode.ToString()}|WeldingMaterial",
                (tbls) =>
                {
                    // An empty table result leaves the previous list untouched.
                    if (tbls.Any())
                    {
                        materialLst.Clear();

                        foreach (var t in tbls)
                        {
                            foreach (var elem in mprlService.GetElementsSync(t.Id))
                            {
                                materialLst.Add(new MaterialMprlData()
                                {
                                    CountryCode = myDesignCode,
                                    Name = elem,
                                    TableId = t.Id,
                                    Type = MaterialType.WELD,
                                });
                            }
                        }

                        this.OnPropertyChanged(() => Materials);
                    }
                });
        }

        public IList<MaterialMprlData> Materials
        {
            get
            {
                return materialLst;
            }
        }

        public MaterialMprlData Material
        {
            get
            {
                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);
                // With no material stored yet, the getter proposes a default but does not write it
                // into the record.
                if (data.Value.Material == null)
                {
                    if (LastUsedWeldMaterial == null)
                    {
                        // The second list entry is the default; until at least two materials are
                        // loaded no default is chosen and null is returned.
                        if (materialLst.Count < 2)
                        {
                            return null;
                        }
                        LastUsedWeldMaterial = materialLst[1];
                    }

                    // The default is matched by name and table Id, so the returned object is the
                    // list's own instance whenever the list holds one; otherwise the static object
                    // itself is returned.
                    MaterialMprlData sameMaterial = materialLst.FirstOrDefault(m => m.Name == LastUsedWeldMaterial.Name && m.TableId == LastUsedWeldMaterial.TableId);
                    return sameMaterial == null ? LastUsedWeldMaterial : sameMaterial;
                }
                else
                {
                    // A stored material is matched by name only and gives null if the current list
                    // lacks that name, for example before the list has loaded.
                    return materialLst.FirstOrDefault(x => x.Name == data.Value.Material.Name);
                }
            }
            set
            {
                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);
                // Once a material is stored, null and a material of the same name are ignored;
                // with none stored, any value including null is written.
                if (data.Value.Material != null)
                {
                    if (value == null || data.Value.Material.Name == value.Name)
                    {
                        return;
                    }
                }
                data.Value.Material = value;
                data.UpdateData();
                OnPropertyChanged(() => Value);
                this.OnPropertyChanged("Material");
                if (this.myOnChangedData != null)
                {
                    this.myOnChangedData(this.myData);
                }
            }
        }

        /// <summary>
        /// Weld size taken as stored, without the conversion of the base class
        /// </summary>
        public override double Size
        {
            get
            {
                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);
                return data.Value.Size;
            }
            // A value within 1e-6 below zero is accepted. Anything more negative shows an error
            // whose callback re-raises Size, so the editor shows the stored value again. For
            // example, entering 6 stores 6, where the base class would store about 4.24.
            set
            {
                double val = value;


                DataWrapper<WeldDataCmdProp> data = new DataWrapper<WeldDataCmdProp>(this.myData);

                if (val < -1e-6)
                {
                    MessageDialog.Error(Resource.MustBePositive, () => this.OnPropertyChanged(() => Size));
                    return;
                }
                // Changes smaller than 1e-6, such as from 5 to 5.0000005, count as no change and
                // raise nothing.
                if (Math.Abs(data.Value.Size - val) < 1e-6)
                {
                    return;
                }
                data.Value.Size = val;
                data.UpdateData();
                OnPropertyChanged(() => Value);
                this.OnPropertyChanged(() => Size);
                if (this.myOnChangedData != null)
                {
                    this.myOnChangedData(this.myData);
                }
            }
        }

        
        
        
        public CodeType DesignCode
        {
            get
            {
                return this.myContext.HeaderData.DesignCode;
            }
        }

        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            // The material list is reloaded asynchronously each time an editor is created, and
            // Materials is notified when it arrives.
            CreateMaterialList();

            string partSizeBinding;

            // Flanges is tested first, so a name containing both words binds to Flanges, and a
            // name with neither gets an empty binding.
            if (pgItem.DisplayName.Contains("Flanges"))
            {
                partSizeBinding = "Flanges";
            }
            else if (pgItem.DisplayName.Contains("Webs"))
            {
                partSizeBinding = "Webs";
            }
            else
            {
                partSizeBinding = "";
            }

            var view = DesignViewFactory.CreateWeldEditorControl(myContext.HeaderData.DesignCode, partSizeBinding);

            view.DataContext = pgItem;
            return new CustomValueEditor(label, pgItem, view, 22d, 22d);
        }
    }
}
