/*
 * Property grid entry for a weld data command parameter that edits the weld size and material
 * through DataWrapper<WeldDataCmdProp> views of the stored data record. The constructor takes the
 * unit stored under key 35 and builds a list of material choices from the editor's weld materials,
 * headed by a default entry with ID -1 that stands for no material. Each setter checks the new
 * value, writes it into the record, raises Value and its own property, and passes the record to
 * the change callback. CreateEditor fills the identifier strings from the definition header and
 * wraps a weld editor control chosen for the design code.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CI.ApplicationSettings.PreDesign;

    using SyneLin.Common;
    using SyneLin.Controls;
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssClient;

    public class WeldDataPropertyVM : WeldDataPropertyVMBase, IPropertyGridEditorService
    {
        private IConnectionEditorWr myContext;
        private List<MaterialLstItem> materialLst = null;
        private string nameId;

        public class MaterialLstItem
        {
            public MaterialLstItem(string name, int id) 
            { 
                this.Name = name; this.ID = id; 
            }

            public string Name { get; set; }
            public int ID { get; set; }

            public override string ToString()
            {
                return Name;
            }
        }

        public WeldDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IConnectionEditorWr context, Action<DataRec> onChanged, Func<LibItemData> getLibItemData, PreferredRounding rounding)
            : base(def, data, category, units, onChanged, getLibItemData, rounding)
        {
            this.myUnit = units[35];
            this.myContext = context;

            CreateMaterialList();
        }

        public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
        {
            // Returns the record's content read as WeldDataCmdProp.
            DataWrapper<WeldDataCmdProp> dat = new DataWrapper<WeldDataCmdProp>(data);
            return dat.Value;
        }

        public override void UpdateData(DataRec newData)
        {
            base.UpdateData(newData);
            OnPropertyChanged(""); // refresh all properties
        }

        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            return true; // not relevant
        }

        public override System.Type PropertyTypeUnknownParam(DefineRec def)
        {
            return null; // not editable part
        }

        private void CreateMaterialList()
        {
            materialLst = new List<MaterialLstItem>();
            // The entry at index 0 is the default choice with ID -1; the Material getter returns
            // it when no material is stored.
            materialLst.Add(new MaterialLstItem(string.Format("< {0} >", ConModeler.Properties.Resource.Default), -1));
            foreach (var item in myContext.Materials.List)
            {
                // Only materials of weld type are offered.
                if (item.MatType == SyneLin.WsLibCssService.MaterialType.Weld)
                {
                    materialLst.Add(new MaterialLstItem(item.Name, item.Id));
                }
            }
        }

        public IList<MaterialLstItem> Materials
        {
            get
            {                
                return this.materialLst;
            }
        }

        public MaterialLstItem Material
        {
            get
            {
                DataWrapper<WeldDataCmdProp> dat = new DataWrapper<WeldDataCmdProp>(myData);
                if (dat.Value.Material == null)
                    return this.materialLst[0];

                // Returns null when the stored material's Id matches no entry in the list, for
                // example when that material is not of weld type.
                return this.materialLst.FirstOrDefault(x => x.ID == dat.Value.Material.Id);
            }

            set
            {
                DataWrapper<WeldDataCmdProp> dat = new DataWrapper<WeldDataCmdProp>(myData);
                // Choosing the current material, or the default entry when no material is stored,
                // does nothing, so no change is reported.
                if (dat.Value.Material != null && dat.Value.Material.Id == value.ID)
                    return;

                if (dat.Value.Material == null && value.ID == -1)
                    return;

                // An ID with no matching material, including -1 for the default entry, leaves
                // materialMprl null, so the stored material is cleared.
                SyneLin.WsLibCssClient.MaterialDiWrapper material = myContext.Materials.List.FirstOrDefault(x => x.Id == value.ID);
                SyneLin.WsLibCssService.MaterialMprlData materialMprl = null;
                if (material != null)
                    materialMprl = material.IdMprl;

                dat.Value.Material = materialMprl; 
                dat.UpdateData();
                OnPropertyChanged("Value");
                OnPropertyChanged("Material");
                if (myOnChangedData != null)
                    myOnChangedData(myData);
            }
        }

        public override double Size
        {
            get
            {
                DataWrapper<WeldDataCmdProp> dat = new DataWrapper<WeldDataCmdProp>(myData);
                return dat.Value.Size;
            }
            set
            {
                DataWrapper<WeldDataCmdProp> dat = new DataWrapper<WeldDataCmdProp>(myData);

                // Values below -0.000001 are rejected with an error, and the dialog callback
                // raises Size so the editor shows the stored value again. A tiny negative such as
                // -0.0000005 passes this check and is stored.
                if (value < -0.000001)
                {
                    MessageDialog.Error(ConModeler.Properties.Resource.MustBePositive, ()=>
                        {OnPropertyChanged("Size");  }); 
                    return;
                }

                // A difference under 0.00001 counts as unchanged. For example, 5.0 against
                // 5.000004 differs by 0.000004, so nothing is written or reported.
                if (Math.Abs(dat.Value.Size - value) < 0.00001) // same value
                    return;

                dat.Value.Size = value;
                dat.UpdateData();
                OnPropertyChanged("Value");
                OnPropertyChanged("Size");
                if (myOnChangedData != null)
                    myOnChangedData(myData);
            }
        }

        public string NameId
        {
            get { return nameId; }
            set { nameId = value; }
        }

        /// <summary>
        /// These identifier strings stay null until CreateEditor sets each one to the definition
        /// header plus a fixed suffix, so they differ from one parameter to the next.
        /// </summary>
        public string WeldLeft { get; set; }

        public string WeldRight { get; set; }

        public string WeldBoth { get; set; }

        public string Weld { get; set; }

        public string NotWeld { get; set; }

        public string TextView { get; set; }

        public string TextEdit { get; set; }

        public string Combo { get; set; }

        public string BtnUp { get; set; }

        public string BtnDown { get; set; }

        /// <summary>
        /// The weld editor control is chosen by the editor's design code, and its DataContext is
        /// the grid item rather than this view model. It is placed inside a custom value editor
        /// with both size arguments set to 22.
        /// </summary>
        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            nameId = myDef.Header;
            WeldLeft = myDef.Header + "WeldLeft";
            WeldRight = myDef.Header + "WeldRight";
            WeldBoth = myDef.Header + "WeldBoth";
            Weld = myDef.Header + "Weld";
            NotWeld = myDef.Header + "NotWeld";
            TextEdit = myDef.Header + "PART_TbEditText";
            TextView = myDef.Header + "PART_TbDisplayText";
            Combo = myDef.Header + "Combo";
            BtnDown = myDef.Header + "BtnDown";
            BtnUp = myDef.Header + "BtnUp";

            var weldEditorControl = DesignViewFactory.CreateWeldEditorControl(this.myContext.HeaderData.DesignCode, "");
            weldEditorControl.DataContext = pgItem;
            return new CustomValueEditor(label, pgItem, weldEditorControl, 22d, 22d);
        }
    }
}
