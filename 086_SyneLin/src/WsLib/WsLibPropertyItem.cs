/*
 * Adapts one library parameter to a property grid row: a DefineRec describes it, and its value
 * lives in a DataRec. The kind of row comes from parsing the definition's Type string into
 * TypeValue on each access, and names that don't parse fall into Unknown, which is served by
 * virtual hooks whose base versions throw. The Value getter reads the record through a DataWrapper
 * of the matching param type and formats it, using the unit's converter for doubles or a custom
 * IValueConverter for strings. The setter parses input back, writes it into the wrapper, then
 * calls the onChanged callback with the record and raises PropertyChanged. Bad input is reported
 * through MessageDialog, the logger or the ValueError event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SyneLin.WsCommon;
using CI.Common;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using System.Globalization;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows;
using System.Reflection;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Common;
using CI.BasicTypes;
using System.Windows.Media;

namespace SyneLin.WsLib
{
    public class WsLibPropertyItem : IPropertyGridItem, INotifyPropertyChanged, IUserDefinedCombo
    {
        /// <summary>
        /// Definition supplying id, header, type name, unit key, enum items, description and
        /// converter settings.
        /// </summary>
        protected DefineRec myDef;
        protected DataRec myData;
        string myCategory;
        /// <summary>
        /// Unit looked up by the definition's Unit key, or null when there is no dictionary or the
        /// key is 0.
        /// </summary>
        protected IUnitData myUnit;
        /// <summary>
        /// Receives the record after the Value setter has changed it.
        /// </summary>
        protected Action<DataRec> myOnChangedData;
        bool myEnabled = true;
        bool myShow = true;

        public WsLibPropertyItem(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
        {
            myDef = def;
            myData = data;
            myCategory = category;

            // A Unit of 0 means no unit; a nonzero key missing from the dictionary makes the
            // indexer throw KeyNotFoundException.
            if (units != null && myDef.Unit != 0)
            {
                myUnit = units[myDef.Unit];
            }
            else
            {
                myUnit = null;
            }

            myOnChangedData = onChanged;

            // The definition's enum items serve as the combo choices.
            ArrayItems = myDef.EnumDef;
        }

        #region IPropertyGridItem Members

        public string PgId { get; set; }

        public int Id
        {
            get { return myDef.Id; }
        }

        public string AutomationId
        {
            // Built from Name, which is the numeric id, so id 12 gives "LibProp_12".
            get { return "LibProp_" + Name; }
        }

        public virtual void UpdateData(DataRec newData)
        {
            // Swaps in the new record and notifies Value so bindings re-read it; the onChanged
            // callback is not called here.
            myData = newData;
            OnPropertyChanged("Value");
        }

        public string Name
        {
            get { return myDef.Id.ToString(); }
        }

        public virtual string DisplayName
        {
            get
            {
                if (myUnit != null)
                {
                    return myUnit.ShortCut.FormatUnit(myDef.Header);
                }
                else
                {
                    return myDef.Header;
                }
            }
        }

        public string Category
        {
            get { return myCategory; }
        }

        public virtual void Refresh()
        {
            OnPropertyChanged("Value");
        }

        public object PresentationValue
        {
            get
            {
                // Doubles with a unit are converted with the "default" parameter, whereas Value
                // passes null; every other case returns Value.
                if (myUnit != null && this.TypeValue == TypeValue.Double)
                {
                    var strctData = new DataWrapper<DoubleParam>(myData);
                    return myUnit.Converter.Convert(strctData.Value.Value, typeof(string), "default", null);
                }
                return this.Value;
            }
        }

        public object Value
        {
            get
            {
                // Each case wraps myData in a DataWrapper of its param type to read the typed
                // value.
                switch (TypeValue)
                {
                    case TypeValue.Header:
                        {
                            return Name;
                        }
                    case TypeValue.String:
                        {
                            var strctData = new DataWrapper<StringParam>(myData);
                            // A converter instance is created by type name on every read, with the
                            // definition's ConverterParameter.
                            if (myDef.ValueConverter != null)
                            {
                                return CreateCustomConverter(myDef.ValueConverter).Convert(strctData.Value.Value, typeof(string), myDef.ConverterParameter, null);
                            }
                            else
                            {
                                return strctData.Value.Value;
                            }
                        }
                    case TypeValue.Int:
                        {
                            var strctData = new DataWrapper<IntParam>(myData);
                            // Ints are returned as text, which the setter parses back with
                            // Int32.Parse.
                            return strctData.Value.Value.ToString();
                        }
                    case TypeValue.Double:
                        {
                            var strctData = new DataWrapper<DoubleParam>(myData);
                            if (myUnit != null)
                            {
                                return myUnit.Converter.Convert(strctData.Value.Value, typeof(string), null, null);
                            }
                            else
                            {
                                // G8 keeps up to eight significant digits, so 3.14159265358979
                                // shows as "3.1415927".
                                return strctData.Value.Value.ToString("G8");
                            }
                        }
                    case TypeValue.Bool:
                        {
                            var strctData = new DataWrapper<BoolParam>(myData);
                            return strctData.Value.Value;
                        }
                    case TypeValue.Combo:
                        {
                            var strctData = new DataWrapper<StringParam>(myData);
                            // Returns the enum item whose Value equals the stored string, or null
                            // when none matches.
                            return myDef.EnumDef.FirstOrDefault(o => o.Value == strctData.Value.Value);
                        }
                    case TypeValue.Unknown:
                        {
                            // Unknown types go to the virtual hook, which subclasses must override
                            // because the base version throws.
                            return ParseUnknownParam(myData, myUnit);
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }
            }
            set
            {
                // Both the callback and the notification at the end depend on this flag, so
                // entering an equal value raises nothing.
                bool bChanged = false;
                try
                {
                    switch (TypeValue)
                    {
                        case TypeValue.String:
                            {
                                var strctData = new DataWrapper<StringParam>(myData);
                                string parsedValue;
                                if (myDef.ValueConverter != null)
                                {
                                    try
                                    {
                                        // A converter failure shows its message and breaks out of
                                        // the switch, leaving the record unchanged and bypassing
                                        // the outer catch.
                                        parsedValue = (string)CreateCustomConverter(myDef.ValueConverter).ConvertBack(value, typeof(string), myDef.ConverterParameter, null);
                                    }
                                    catch (Exception e)
                                    {
                                        MessageDialog.Error(e.Message);
                                        break;
                                    }
                                }
                                else
                                {
                                    parsedValue = (string)value;
                                }

                                // Every case follows the same order: set the typed value, call
                                // UpdateData on the wrapper, then mark the change.
                                if (strctData.Value.Value != parsedValue)
                                {
                                    strctData.Value.Value = parsedValue;
                                    strctData.UpdateData();
                                    bChanged = true;
                                }
                            }
                            break;
                        case TypeValue.Combo:
                            {
                                var strctData = new DataWrapper<StringParam>(myData);
                                // A value that isn't an EnumRec<string> becomes null, so the
                                // member access below throws and the outer catch raises
                                // ValueError.
                                var comboVal = value as EnumRec<string>;
                                if (strctData.Value.Value != comboVal.Value)
                                {
                                    strctData.Value.Value = comboVal.Value;
                                    strctData.UpdateData();
                                    bChanged = true;
                                }
                            }
                            break;
                        case TypeValue.Int:
                            {
                                var strctData = new DataWrapper<IntParam>(myData);
                                // Text such as "abc" makes Parse throw FormatException; the outer
                                // catch then raises ValueError and re-notifies Value.
                                int newData = System.Int32.Parse((string)value);
                                if (strctData.Value.Value != newData)
                                {
                                    strctData.Value.Value = newData;
                                    strctData.UpdateData();
                                    bChanged = true;
                                }
                            }
                            break;
                        case TypeValue.Double:
                            {
                                var strctData = new DataWrapper<DoubleParam>(myData);
                                double newData;
                                if (myUnit != null)
                                {
                                    try
                                    {
                                        // The converter is called with "NoFormat"; an unparseable
                                        // input comes back as DependencyProperty.UnsetValue rather
                                        // than as an exception.
                                        object ob = myUnit.Converter.ConvertBack(value, typeof(double), "NoFormat", null);
                                        // The message depends on the unit. For "in" with a
                                        // StraightConverter whose unit format is Decimal,
                                        // BadFormat is shown with the input. For any other "in"
                                        // case ImperialExample is shown, and every other unit
                                        // shows BadFormat.
                                        if (ob == DependencyProperty.UnsetValue)
                                        {
                                            if (myUnit.ShortCut == "in")
                                            {
                                                if (myUnit.Converter is StraightConverter)
                                                {
                                                    var newInitFmt = ((StraightConverter)myUnit.Converter).Key;
                                                    if (CI.Common.UnitConverters.UnitDataControler.Instance.UnitDataObject(newInitFmt).Format == UnitFormat.Decimal)
                                                    {
                                                        MessageDialog.Error(string.Format(SyneLin.Controls.PropertyGrid.Properties.Resources.BadFormat, value));
                                                    }
                                                    else MessageDialog.Error(string.Format(SyneLin.Controls.PropertyGrid.Properties.Resources.ImperialExample));
                                                }
                                                else MessageDialog.Error(string.Format(SyneLin.Controls.PropertyGrid.Properties.Resources.ImperialExample));
                                            }
                                            else MessageDialog.Error(string.Format(SyneLin.Controls.PropertyGrid.Properties.Resources.BadFormat, value));
                                            // After the message, break leaves the record untouched
                                            // and skips the outer catch, so no ValueError is
                                            // raised.
                                            break;
                                        }
                                        newData = (double)ob;
                                    }
                                    catch (Exception ee)
                                    {
                                        // An exception from ConvertBack or the cast is logged
                                        // instead of being raised as ValueError.
                                        PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("Common.SyneLinWsBase").LogError("Conversion from object to double failed", ee);
                                        break;
                                    }
                                }
                                else
                                {
                                    // Without a unit, input is parsed with the current culture, so
                                    // "1,5" reads as 1.5 where the comma is the decimal separator;
                                    // bad text throws into the outer catch.
                                    newData = Convert.ToDouble((string)value, CultureInfo.CurrentCulture);
                                }
                                // Exact double comparison, so any difference at all counts as a
                                // change.
                                if (strctData.Value.Value != newData)
                                {
                                    strctData.Value.Value = newData;
                                    strctData.UpdateData();
                                    bChanged = true;
                                }
                            }
                            break;
                        case TypeValue.Bool:
                            {
                                var strctData = new DataWrapper<BoolParam>(myData);
                                // A non-bool value makes the cast throw, which the outer catch
                                // handles.
                                bool newData = (bool)value;
                                if (strctData.Value.Value != newData)
                                {
                                    strctData.Value.Value = newData;
                                    strctData.UpdateData();
                                    bChanged = true;
                                }
                            }
                            break;
                        case TypeValue.Unknown:
                            {
                                // The hook decides the write and returns whether it changed
                                // anything; if it returns true, myOnChangedData is also invoked
                                // below.
                                bChanged = UpdateUnknownParam(value, myData, myUnit, myOnChangedData);
                            }
                            break;
                        default:
                            // Header is absent from the setter's switch, so setting a header row
                            // lands here, and the catch turns it into ValueError.
                            throw new NotImplementedException();
                    }
                }
                catch (Exception)
                {
                    if (ValueError != null)
                    {
                        ValueError.Invoke(this, new ExceptionEventArgs(new Exception(String.Format(SyneLin.WsBase.Properties.Resources.ErrInputValue, value.ToString()))));
                    }
                    bChanged = false;
                    // Re-notifying Value makes the bound editor re-read the stored value and drop
                    // the rejected input.
                    OnPropertyChanged("Value");
                }

                // The callback runs before the Value notification, so it sees the updated record
                // first.
                if (bChanged && myOnChangedData != null)
                {
                    myOnChangedData.Invoke(myData);
                }

                if (bChanged)
                    OnPropertyChanged("Value");
            }
        }

        IValueConverter CreateCustomConverter(string valueConverter)
        {
            // A value with exactly one space is read as "assembly type", so "ConvAsm Conv.Type"
            // loads ConvAsm and gets Conv.Type from it. Any other value is looked up in the
            // calling assembly.
            var parsedType = valueConverter.Split(' ');
            Type converterType;
            if (parsedType.Length == 2)
            {
                converterType = Assembly.Load(parsedType[0]).GetType(parsedType[1]);
            }
            else
            {
                converterType = Assembly.GetCallingAssembly().GetType(valueConverter);
            }

            //call converter constructor without parameters, if unit has not been defined
            var obj = myUnit == null ? Activator.CreateInstance(converterType) : Activator.CreateInstance(converterType, myUnit.Converter);
            // A type that doesn't implement IValueConverter yields null here.
            return obj as IValueConverter;
        }

        public virtual bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            // Overridden together with ParseUnknownParam and PropertyTypeUnknownParam by
            // subclasses that support types outside TypeValue's handled cases.
            throw new NotImplementedException();
        }

        public virtual object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Tells the grid which editor type to use; Combo maps to UserDefinedCombo, and Header has
        /// none.
        /// </summary>
        public Type PropertyType
        {
            get
            {
                switch (TypeValue)
                {
                    case TypeValue.Header:
                        return null;
                    case TypeValue.String:
                        return typeof(string);
                    case TypeValue.Int:
                        return typeof(int);
                    case TypeValue.Double:
                        return typeof(double);
                    case TypeValue.Bool:
                        return typeof(bool);
                    case TypeValue.Combo:
                        return typeof(UserDefinedCombo);
                    case TypeValue.Unknown:
                        return PropertyTypeUnknownParam(myDef);
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        public virtual Type PropertyTypeUnknownParam(DefineRec def)
        {
            throw new NotImplementedException();
        }

        public virtual bool CanWrite
        {
            get
            {
                return myEnabled;
            }
            set
            {
                // Returning early when the value is equal avoids raising a needless CanWrite
                // notification.
                if (myEnabled == value)
                    return;
                myEnabled = value;
                OnPropertyChanged("CanWrite");
            }
        }

        public bool IsHeader
        {
            get { return TypeValue == TypeValue.Header; }
        }

        public bool Show
        {
            get
            {
                return myShow;
            }
            set
            {
                if (myShow == value)
                    return;
                myShow = value;
                OnPropertyChanged("Show");
            }
        }

        /// <summary>
        /// Set from EnumDef in the constructor; subclasses can replace the choices through the
        /// protected setter.
        /// </summary>
        public IEnumerable<object> ArrayItems
        {
            get;
            protected set;
        }


        /// <summary>
        /// Raised when error happens during setting value in property grid
        /// </summary>
        public event EventHandler<ExceptionEventArgs> ValueError;
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        protected TypeValue TypeValue
        {
            // Parsed again on every access from the definition's Type string, never cached.
            get { return ParseType(myDef); }
        }

        public static TypeValue ParseType(DefineRec def)
        {
            TypeValue retVal;
            // TryParse is case-sensitive, so "Double" matches but "double" becomes Unknown. A
            // numeric string such as "99" parses even when no member has that value, and that
            // value then reaches the default branches.
            if (Enum.TryParse<TypeValue>(def.Type, out retVal))
            {
                return retVal;
            }

            return TypeValue.Unknown;
        }

        public object ToolTip
        {
            get
            {
                // An empty description gives null, so the row shows no tooltip.
                return string.IsNullOrEmpty(myDef.Description) ? null : myDef.Description;
            }
        }

        public object Object
        {
            get
            {
                // Returns the raw typed value, unlike Value, which formats it; Combo gives the
                // stored string rather than the enum item, and unlisted types give null instead of
                // throwing.
                switch (TypeValue)
                {
                    case TypeValue.Header:
                        return null;
                    case TypeValue.String:
                    case TypeValue.Combo:
                        {
                            var strctData = new DataWrapper<StringParam>(myData);
                            return strctData.Value.Value;
                        }
                    case TypeValue.Int:
                        {
                            var strctData = new DataWrapper<IntParam>(myData);
                            return strctData.Value.Value;
                        }
                    case TypeValue.Double:
                        {
                            var strctData = new DataWrapper<DoubleParam>(myData);
                            return strctData.Value.Value;
                        }
                    case TypeValue.Bool:
                        {
                            var strctData = new DataWrapper<BoolParam>(myData);
                            return strctData.Value.Value;
                        }
                    case TypeValue.Unknown:
                        {
                            return ParseUnknownParam(myData, myUnit);
                        }
                    default:
                        return null;
                }
            }
        }

        /// <summary>Tells a property's change, the property named by an expression (101's weld rows: <c>OnPropertyChanged(() => Size)</c>).</summary>
        protected void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> property)
        {
            // The body is cast to MemberExpression, so a lambda that isn't a plain member access
            // throws InvalidCastException.
            OnPropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
        }
    }
}
