/*
 * Three property-grid view models and the editor control's code-behind let a property grid show
 * and edit fields of a data record through typed command wrappers. Each property access wraps the
 * shared record in a new DataWrapper of a command type and reads or writes through its Data
 * object. Every setter follows the same order: return if the value is unchanged, write through the
 * Data setter, call InvokeCmdProperty, raise PropertyChanged, and finally call the change callback
 * with the record. For the grid editor, each class builds an icon control, points its DataContext
 * at the grid item and wraps it in a 22 by 22 owner-drawn editor.
 */
using CI.BasicTypes;
using CI.Common;
using CI.Geometry2D;
using DRDModeler.DRDPlugIn.Utils;
using DRDModeler.HeaderParsing.LogMessages;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.DRDesign.WsDataLib;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DRDModeler.DRDPlugIn
{
    public partial class LineSupportDataControl : UserControl, ICustomPGEditorControl
    {
        /// <summary>
        /// Builds the control's visual tree from its XAML markup through the generated
        /// InitializeComponent.
        /// </summary>
        public LineSupportDataControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gives keyboard focus to the isCheck element when the property grid asks the editor
        /// control to take focus.
        /// </summary>
        public void SetFocus()
        {
            isCheck.Focus();
        }
    }
    /// <summary>
    /// Presents one boolean of the record as two mutually exclusive choices, with texts and icons
    /// chosen by the record's code.
    /// </summary>
    public class BoolAsRadioPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        #region Fields
        IDRDEditorWr myContext;
        #endregion
        #region Constructors
        /// <summary>
        /// The units and context arguments are taken here, but null is passed to the base
        /// constructor in the units position.
        /// </summary>
        public BoolAsRadioPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged) : base(def, data, category, null, onChanged)
        {
            myContext = context;
        }
        #endregion
        /// <summary>
        /// Returns the wrapped command data itself rather than a converted value.
        /// </summary>
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            return new DataWrapper<BoolAsRadioCmdProp>(data).Data;
        }
        /// <summary>
        /// Reports success without writing to the record; edits reach the record through the typed
        /// properties below instead.
        /// </summary>
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            return true;
        }
        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return null;
        }
        #region Properties

        /// <summary>
        /// Reads the flag straight from the record on every get, so nothing is cached in this
        /// object.
        /// </summary>
        public bool BoolAsRadio
        {
            get
            {
                return new DataWrapper<BoolAsRadioCmdProp>(myData).Data.BoolAsRadio;
            }
            // An unchanged value returns early, so no command runs, no notification is raised and
            // the callback is not called.
            set
            {
                var cmd = new DataWrapper<BoolAsRadioCmdProp>(myData);
                var ret = cmd.Data;
                if (ret.BoolAsRadio == value)
                    return;

                ret.SetBoolAsRadio(value);
                cmd.InvokeCmdProperty();

                // Both properties are raised because both derive from the same stored flag.
                NotifyPropertyChanged("BoolAsRadio");
                NotifyPropertyChanged("BoolAsRadioReverse");

                // The callback runs only after the command has been invoked, so it sees the record
                // with the new value.
                if (myOnChangedData != null)
                {
                    myOnChangedData(myData);
                }
            }
        }
        /// <summary>
        /// Negation of BoolAsRadio on the same stored flag; setting this to true stores false, and
        /// setting it to false stores true.
        /// </summary>
        public bool BoolAsRadioReverse
        {
            get
            {
                return !new DataWrapper<BoolAsRadioCmdProp>(myData).Data.BoolAsRadio;
            }
            set
            {
                var cmd = new DataWrapper<BoolAsRadioCmdProp>(myData);
                var ret = cmd.Data;
                // Compares against the negated value, so assigning the value it already reports is
                // a no-op just as in BoolAsRadio.
                if (ret.BoolAsRadio == !value)
                    return;

                ret.SetBoolAsRadio(!value);
                cmd.InvokeCmdProperty();
                NotifyPropertyChanged("BoolAsRadio");
                NotifyPropertyChanged("BoolAsRadioReverse");

                if (myOnChangedData != null)
                {
                    myOnChangedData(myData);
                }
            }
        }
        /// <summary>
        /// Codes "023P" and "023R" share one title, "023Q" has its own, and any other code yields
        /// an empty string.
        /// </summary>
        public string ToolTipTitle1
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return StringsUI.IDS_BOOLASRADIO_ANCHORSHOW_ISPANEL;
                    case "023R":
                        return StringsUI.IDS_BOOLASRADIO_ANCHORSHOW_ISPANEL;
                    case "023Q":
                        return StringsUI.IDS_BOOLASRADIO_BOLTSHOW_ISPANEL;
                    default:
                        return string.Empty;
                }
            }
        }
        public string ToolTipTitle2
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return StringsUI.IDS_BOOLASRADIO_ANCHORSHOW_ISACTUAL;
                    case "023R":
                        return StringsUI.IDS_BOOLASRADIO_ANCHORSHOW_ISACTUAL;
                    case "023Q":
                        return StringsUI.IDS_BOOLASRADIO_BOLTSHOW_ISACTUAL;
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// Unlike the titles, "023R" gives an empty description here, as it does in
        /// ToolTipDescription2.
        /// </summary>
        public string ToolTipDescription1
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return StringsUI.IDS_BOOLASRADIO_ANCHORSHOW_ISPANEL_TOOLTIP;
                    case "023R":
                        return string.Empty;
                    case "023Q":
                        return StringsUI.IDS_BOOLASRADIO_BOLTSHOW_ISPANEL_TOOLTIP;
                    default:
                        return string.Empty;
                }
            }
        }
        public string ToolTipDescription2
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return StringsUI.IDS_BOOLASRADIO_ANCHORSHOW_ISACTUAL_TOOLTIP;
                    case "023R":
                        return string.Empty;
                    case "023Q":
                        return StringsUI.IDS_BOOLASRADIO_BOLTSHOW_ISACTUAL_TOOLTIP;
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// Codes "023P" and "023R" share this icon; only the second icon and image differ between
        /// those two codes.
        /// </summary>
        public string ToolTipIcon1
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return "/GUI;Component/DRDesign/BoundaryBeam/MyPanel-beam.ico";
                    case "023R":
                        return "/GUI;Component/DRDesign/BoundaryBeam/MyPanel-beam.ico";
                    case "023Q":
                        return "/GUI;Component/DRDesign/BoundaryBeam/MyBolt.ico";
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// Returns, for each code, the same path that Image2 returns.
        /// </summary>
        public string ToolTipIcon2
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Actual-beam.ico";
                    case "023R":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Actual-member.ico";
                    case "023Q":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Actual-bolt.ico";
                    default:
                        return string.Empty;
                }
            }
        }
        public string Image1
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Panel-beam.ico";
                    case "023R":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Panel-beam.ico";
                    case "023Q":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Bolt.ico";
                    default:
                        return string.Empty;
                }
            }
        }
        public string Image2
        {
            get
            {
                string kod = new DataWrapper<BoolAsRadioCmdProp>(myData).Data.Code;
                switch (kod)
                {
                    case "023P":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Actual-beam.ico";
                    case "023R":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Actual-member.ico";
                    case "023Q":
                        return "/GUI;Component/DRDesign/BoundaryBeam/Actual-bolt.ico";
                    default:
                        return string.Empty;
                }
            }
        }
        #endregion

        #region IPropertyGridEditorService Members

        /// <summary>
        /// Each call builds a new icon control; the grid item becomes its binding source, so its
        /// bindings read this view model's properties.
        /// </summary>
        SyneLin.Controls.PropertyGrid.ValueEditorBase SyneLin.Controls.PropertyGrid.IPropertyGridEditorService.CreateEditor(SyneLin.Controls.PropertyGrid.IPropertyGridItem pgItem, SyneLin.Controls.PropertyGrid.PropertyGridLabel label)
        {
            Control editControl = DRDIconHelper.GetFreeDrawIconControl();

            editControl.DataContext = pgItem;

            return label.CreateOwnerDrawEditor(pgItem, editControl, 22, 22);
        }

        #endregion
    }
    /// <summary>
    /// Couples a boolean flag with a numeric value of the record, shown and parsed as text through
    /// a converter chosen by name in the record.
    /// </summary>
    public class BoolValueDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        #region Fields
        IDRDEditorWr myContext;
        /// <summary>
        /// Cached converter, created on first use by the Converter property.
        /// </summary>
        System.Windows.Data.IValueConverter converter;
        /// <summary>
        /// Defaults to true; the constructor overwrites it and IsValueEditable only reads it.
        /// </summary>
        bool isValueEditable = true;
        #endregion

        #region Constructors
        public BoolValueDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged, bool isValueEditable = true) : base(def, data, category, null, onChanged)
        {
            myContext = context;
            this.isValueEditable = isValueEditable;
        }
        #endregion
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            return new DataWrapper<BoolValueDataCmdProp>(data).Data;
        }
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            return true;
        }
        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return null;
        }
        #region Properties
        /// <summary>
        /// Built once from ConverterName and then reused, so a later change to the record's
        /// converter name is not picked up by this instance.
        /// </summary>
        public System.Windows.Data.IValueConverter Converter
        {
            get
            {
                if (converter == null)
                {
                    converter = CreateConverter(ConverterName);
                }
                return converter;
            }
        }

        /// <summary>
        /// Formats the fixed value 1 with a localized parameter and casts the result to string.
        /// </summary>
        public string ConverterUnit
        {
            get
            {
                return ((string)Converter.Convert(1d, typeof(string), LCStr.Get(15371), null));
            }
        }
        /// <summary>
        /// Same early-return pattern as the other setters: equal values skip the command, the
        /// notification and the callback.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return new DataWrapper<BoolValueDataCmdProp>(myData).Data.BoolValue;
            }
            set
            {
                var cmd = new DataWrapper<BoolValueDataCmdProp>(myData);
                if (cmd.Data.BoolValue != value)
                {
                    cmd.Data.SetBoolValue(value);
                    cmd.InvokeCmdProperty();

                    NotifyPropertyChanged("IsChecked");
                    if (myOnChangedData != null)
                    {
                        myOnChangedData(myData);
                    }
                }
            }
        }
        /// <summary>
        /// The getter formats the stored value through the converter with a localized parameter and
        /// casts the result to string.
        /// </summary>
        public string EditValue
        {
            get
            {
                var cmd = new DataWrapper<BoolValueDataCmdProp>(myData);
                return (string)Converter.Convert(cmd.Data.Value, typeof(double), LCStr.Get(547), null);
            }
            set
            {
                var cmd = new DataWrapper<BoolValueDataCmdProp>(myData);
                // The ConvertBack result is unboxed as double, so the chosen converter has to
                // return a boxed double for this cast to succeed.
                double tempValue = (double)Converter.ConvertBack(value, typeof(double), (object)LCStr.Get(547), null);

                // Exact comparison: a parsed value equal to the stored one, for example typing 2
                // when 2.0 is stored, runs no command.
                if (cmd.Data.Value != tempValue)
                {
                    cmd.Data.SetValue(tempValue);
                    cmd.InvokeCmdProperty();

                    NotifyPropertyChanged("EditValue");

                    if (myOnChangedData != null)
                    {
                        myOnChangedData(myData);
                    }
                }
            }
        }
        /// <summary>
        /// Fixed when the object is built; it does not follow the record.
        /// </summary>
        public bool IsValueEditable { get { return isValueEditable; } }
        public string ConverterName
        {
            get
            {
                return new DataWrapper<BoolValueDataCmdProp>(myData).Data.ConverterName;
            }
        }
        #endregion

        #region IPropertyGridEditorService Members

        /// <summary>
        /// Same editor construction as the other view models, but with the icon control for the
        /// number of columns.
        /// </summary>
        SyneLin.Controls.PropertyGrid.ValueEditorBase SyneLin.Controls.PropertyGrid.IPropertyGridEditorService.CreateEditor(SyneLin.Controls.PropertyGrid.IPropertyGridItem pgItem, SyneLin.Controls.PropertyGrid.PropertyGridLabel label)
        {
            Control editControl = DRDIconHelper.GetNumOfColumnsIconControl();

            editControl.DataContext = pgItem;

            return label.CreateOwnerDrawEditor(pgItem, editControl, 22, 22);
        }

        #endregion

        /// <summary>
        /// Matches the name exactly and case-sensitively against "String", "Int" and "Bool"; any
        /// other name, including null, ends in an Exception with a localized message.
        /// </summary>
        System.Windows.Data.IValueConverter CreateConverter(string converterName)
        {
            if (converterName == "String")
            {
                return new StringConverter();
            }
            else if (converterName == "Int")
            {
                return new IntConverter();
            }
            else if (converterName == "Bool")
            {
                return new BoolConverter();
            }
            throw new Exception(LCStr.Get(46840));
        }
    }

    /// <summary>
    /// Exposes the member joint type held in the record as one editable grid property.
    /// </summary>
    public class KneeJointTypeDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        #region Fields
        IDRDEditorWr myContext;
        #endregion
        #region Constructors
        public KneeJointTypeDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged) : base(def, data, category, null, onChanged)
        {
            myContext = context;
        }
        #endregion
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            return new DataWrapper<KneeJointTypeDataCmdProp>(data).Data;
        }
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            return true;
        }
        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return null;
        }
        #region Properties

        /// <summary>
        /// The getter reads through a fresh wrapper each time; the setter runs the command only
        /// when the enum value actually changes.
        /// </summary>
        public SyneLin.DRDesign.MemberJointType Type
        {
            get
            {
                return new DataWrapper<KneeJointTypeDataCmdProp>(myData).Data.Type;
            }
            set
            {
                var cmd = new DataWrapper<KneeJointTypeDataCmdProp>(myData);
                if (cmd.Data.Type != value)
                {
                    cmd.Data.SetType(value);
                    cmd.InvokeCmdProperty();

                    NotifyPropertyChanged("Type");
                    if (myOnChangedData != null)
                    {
                        myOnChangedData(myData);
                    }
                }
            }
        }
        #endregion

        #region IPropertyGridEditorService Members

        /// <summary>
        /// Same editor construction as the other view models, but with the icon control for the
        /// member joint type.
        /// </summary>
        SyneLin.Controls.PropertyGrid.ValueEditorBase SyneLin.Controls.PropertyGrid.IPropertyGridEditorService.CreateEditor(SyneLin.Controls.PropertyGrid.IPropertyGridItem pgItem, SyneLin.Controls.PropertyGrid.PropertyGridLabel label)
        {
            Control editControl = DRDIconHelper.GetMemberJointTypeIconControl();

            editControl.DataContext = pgItem;

            return label.CreateOwnerDrawEditor(pgItem, editControl, 22, 22);
        }

        #endregion

    }
}
