/*
 * Builds the editor controls and property-grid items for weld, region and string values, and picks
 * the weld variants from the design code. Each method is a stateless factory. The weld editor
 * choice depends on CountrySpecificHelper.LegSizeForWeldThickness and the weld property item on
 * WeldTools.HasWeldSpecialElectrode. The string editor is wired by bindings to whatever
 * DataContext it receives later.
 */
using CI.ApplicationSettings.PreDesign;
using ConModeler.RuntimeCommon;
using ConModeler.Tools;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.WsBasicTypes;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn
{
    public static class DesignViewFactory
    {
        #region Create WeldDataEditorControl

        /// <summary>
        /// Create cusotm eeditor control 
        /// </summary>
        /// <param name="designCode">code selected in RUD</param>
        /// <returns>code dependent weld control</returns> 
        public static Control CreateWeldEditorControl(CodeType designCode, string prefixAutomationId = "")
        {
            // Only the control returned when the code uses leg size for weld thickness receives
            // prefixAutomationId; the other branch ignores it.
            if (!CountrySpecificHelper.LegSizeForWeldThickness(designCode))
                return new WeldDataEditorControl();
            return new View.WeldDataControl_American(prefixAutomationId);
        }
        #endregion //Create WeldDataEditorControl

        #region Create WeldDataDropEditor

        /// <summary>
        /// Create weld data property grid item 
        /// </summary>
        /// <param name="designCode">code selected in RUD</param>
        /// <returns>code dependent weld property item</returns> 
        public static IPropertyGridItem CreateWeldDataPropertyVM(CodeType designCode, PreferredRounding rounding, DefineRec def, DataRec data, string category,
            IDictionary<int, SyneLin.Common.IUnitData> units, IConnectionEditorWr context, Action<DataRec> onChanged, Func<LibItemData> getLibItemData)
        { 
            // Both items get the same definition, data, units, context, callbacks and rounding;
            // only the code-dependent item also receives designCode.
            if (WeldTools.HasWeldSpecialElectrode(designCode))
            {
                return new WeldDataPropertyCodeDependVM(def, data, category, units, context, onChanged, getLibItemData, designCode, rounding);
            }
            else
            {
                return new WeldDataPropertyVM(def, data, category, units, context, onChanged, getLibItemData, rounding);
            }
        }
        #endregion //Create WeldDataDropEditor

        #region Create RegionDataPropertyEditor

        /// <summary>
        /// Create cusotm eeditor control 
        /// </summary>
        /// <returns>region data editor control</returns> 
        public static Control CreateRegionDataPropertyPGEditor()
        {
            return new RegionDataPropertyEditor();
        }
        #endregion //Create RegionDataPropertyEditor

        #region Create StringEditor

        /// <summary>
        /// Create custom editor control 
        /// </summary>
        /// <returns>string editor control</returns> 
        public static Control CreateStringEditor(string displayValueBindingPath = "DisplayValue", string editValueBindingPath = "EditValue", object canWriteBindingSource = null)
        {
            // The binding paths are resolved against the editor's DataContext, so with the
            // defaults it shows DisplayValue and edits EditValue of the bound item.
            var control = new StringEditor();
            control.SetBinding(StringEditor.DisplayValueProperty, displayValueBindingPath);
            control.SetBinding(StringEditor.EditValueProperty, editValueBindingPath);
            // IsEnabled follows CanWrite on the DataContext when canWriteBindingSource is null,
            // and otherwise on the given source object, so write permission can come from a
            // different object than the edited value.
            var canWriteBinding = new Binding("CanWrite");
            if (canWriteBindingSource != null)
                canWriteBinding.Source = canWriteBindingSource;
            control.SetBinding(FrameworkElement.IsEnabledProperty, canWriteBinding);
            return control;
        }
        #endregion //Create StringEditor
    }
}
