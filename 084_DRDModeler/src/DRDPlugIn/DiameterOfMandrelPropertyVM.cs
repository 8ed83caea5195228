/*
 * Serves as a property-grid entry for a mandrel diameter setting whose data is a
 * DataWrapper<DiameterOfMandrelCmdProp>. It bypasses the base unknown-parameter path: parsing
 * hands back the wrapped object, and updating writes nothing. The UserValue flag and the EditValue
 * text each write into the wrapped data, call Normalize and UnknownParamChg, and invoke the change
 * callback. It also builds its own radio-and-combo editor for the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using SyneLin.Common;
using SyneLin.WsLib;
using CI.Common.UnitConverters;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Data;
using SyneLin.DRDesign.Commands;
namespace DRDModeler.DRDPlugIn {
    public class DiameterOfMandrelPropertyVM : WsLibPropertyItem, IPropertyGridEditorService {
        private IDRDEditorWr myContext;
        private IValueConverter converter;

        /// <summary>
        /// No units dictionary is passed to the base; the units argument is dropped.
        /// </summary>
        public DiameterOfMandrelPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
                    : base(def, data, category, (IDictionary<int, IUnitData>)null, onChanged) {
            this.myContext = context;
            this.converter = new CoeffConverter();
        }

        /// <summary>
        /// Returns the wrapped object itself; any other DataRec type fails the cast with
        /// InvalidCastException.
        /// </summary>
        public override object ParseUnknownParam(DataRec data, IUnitData unit) {
            return ((DataWrapper<DiameterOfMandrelCmdProp>)data).Data;
        }

        /// <summary>
        /// Reports success without writing; edits arrive through UserValue and EditValue instead.
        /// </summary>
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData) {
            return true;
        }

        public override Type PropertyTypeUnknownParam(DefineRec def) {
            return null;
        }

        public override void Refresh() {
            this.UnknownParamChg("xxx1");
            this.UnknownParamChg("xxx2");
        }

        public IValueConverter Converter {
            get {
                // This fallback runs only when the field is null, since the constructor already
                // assigns a CoeffConverter.
                if (converter == null)
                    this.converter = new NormalizedLengthConverter();
                return converter;
            }
        }

        public bool UserValue {
            get {
                return ((DataWrapper<DiameterOfMandrelCmdProp>)myData).Data.UserValue;
            }
            set {
                DataWrapper<DiameterOfMandrelCmdProp> data = (DataWrapper<DiameterOfMandrelCmdProp>)myData;
                // Acts only on a real change, in this order: store, Normalize, notify, then the
                // callback with the whole record.
                if (data.Data.UserValue != value) {
                    data.Data.UserValue = value;
                    Normalize(data);
                    UnknownParamChg("xxx1");
                    if (this.myOnChangedData != null)
                        ((Action<DataRec>)myOnChangedData)(myData);
                }
            }
        }

        public string EditValue {
            get {
                DataWrapper<DiameterOfMandrelCmdProp> data = (DataWrapper<DiameterOfMandrelCmdProp>)myData;
                return (string)Settings.StrOfNum(data.Data.Input, typeof(double), "0.0000", null);
            }
            set {
                DataWrapper<DiameterOfMandrelCmdProp> data = (DataWrapper<DiameterOfMandrelCmdProp>)myData;
                // Parses with the same pattern used for display, and a parsed value equal to the
                // stored one changes nothing.
                double doubleValue = (double)Settings.NumOfStr(value, typeof(double), "0.0000", null);
                if (data.Data.Input != doubleValue) {
                    data.Data.Input = doubleValue;
                    Normalize(data);
                    UnknownParamChg("xxx1");
                    if (this.myOnChangedData != null)
                        ((Action<DataRec>)myOnChangedData)(myData);
                }
            }
        }

        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label) {
            // The host control is linked to the grid item before the editor is built around it.
            UserControl uc = new UserControl();
            UC.PropertiesControllCommon.DRD_RadioValueProps.ControlService.SetPropertyGridItem(uc, pgItem);
            return UC.PropertiesControllCommon.DRD_RadioValueProps.CreateFullTextRadioComboEditor(label, pgItem, uc, 22d, 22d);
        }
    }
}
