/*
 * Exposes one line-support data record as bindable properties for a property grid, with a custom
 * editor view. Each getter wraps the shared myData record in a new DataWrapper and reads a field
 * of LineSupportDataCmdProp. Each setter wraps it, compares, writes, calls Save, raises change
 * notifications and then invokes the optional myOnChangedData callback. EditValue passes its value
 * through the converter in both directions, and Refresh re-raises notifications for every bound
 * property so the view rereads the record.
 */
using CI.Common;
using CI.Common.UnitConverters;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.MprlManager;
using SyneLin.MprlManager.Export;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// View model for DataRecProp based on DataRecL1Props, it contains imformation about one Member Support type.
    /// </summary>
    public class LineSupportDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
    {
        /// <summary>
        /// Assigned in the constructor. The Converter getter falls back to CreateConverter only
        /// while this is still null.
        /// </summary>
        IValueConverter converter = null;

        IDRDEditorWr myContext;

        /// <summary>
        /// Forwards def, data, category and onChanged to the base, keeps the context, and creates
        /// the converter up front, so Converter returns it without consulting ConverterName.
        /// </summary>
        public LineSupportDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
            : base(def, data, category, null, onChanged)
        {
            myContext = context;
            this.converter = new STIF_F_GConverter();
        }

        #region Implement of abstract function from WsLibPropertyItem

        /// <summary>
        /// Parse unknown param for LineSupportDataCmdProp
        /// </summary>
        /// <returns>LineSupportDataCmdProp</returns>
        public override object ParseUnknownParam(DataRec data, IUnitData unit)
        {
            // The grid receives the whole LineSupportDataCmdProp object held by the wrapper, not a
            // single scalar.
            var ls = new DataWrapper<LineSupportDataCmdProp>(data);
            return ls.Data;
        }

        /// <summary>
        /// Update unknown param for LineSupportDataCmdProp
        /// </summary>
        /// <param name="value">user interface value</param>
        /// <param name="data">data record of the line support</param>
        public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
        {
            // Returns true without touching data. Edits arrive through the individual property
            // setters, which save the record themselves.
            return true; // not used
        }

        /// <summary>
        /// Not used because of using UnknownPropertyCreate
        /// </summary>		
        /// <returns></returns>
        public override Type PropertyTypeUnknownParam(DefineRec def)
        {
            return null;
        }

        /// <summary>
        /// Recreate custom view model properties, should be called if needed
        /// </summary>
        public override void Refresh()
        {
            // IsPressureOnlyVisible is included because it is derived from IsChecked and
            // PressureOnlyEnabled rather than stored.
            NotifyPropertyChanged("IsChecked");
            NotifyPropertyChanged("ConverterUnit");
            NotifyPropertyChanged("OnlyPressure");
            NotifyPropertyChanged("UserValue");
            NotifyPropertyChanged("EditValue");
            NotifyPropertyChanged("IsPressureOnlyVisible");
        }
        #endregion

        /// <summary>
        /// Converter
        /// </summary>
        public IValueConverter Converter
        {
            get
            {
                // Lazy creation keyed on the record's ConverterName. CreateConverter throws for
                // names it does not recognise.
                if (converter == null)
                {
                    converter = this.CreateConverter(this.ConverterName);
                }
                return converter;
            }
        }

        /// <summary>
        /// Unit converter string
        /// </summary>
        public string ConverterUnit
        {
            get
            {
                // Converts the fixed value 1.0 with a fixed parameter and casts the result to
                // string. A non-string, non-null result would throw InvalidCastException here.
                return (string)this.Converter.Convert(1.0, typeof(string), "15371", null);
            }
        }

        /// <summary>
        /// Boolean value representing state of checkbox in UI
        /// </summary>		
        public bool IsChecked
        {
            get
            {
                // A new wrapper per read means the value always reflects the current contents of
                // myData.
                return new DataWrapper<LineSupportDataCmdProp>(myData).Data.IsChecked;
            }
            set
            {
                var data = new DataWrapper<LineSupportDataCmdProp>(myData);
                // Comparing first means setting the same value again neither saves nor fires the
                // callback.
                if (data.Data.IsChecked != value)
                {
                    data.Data.IsChecked = value;
                    data.Save();
                    NotifyPropertyChanged("IsChecked");
                    // Visibility of the pressure-only option depends on IsChecked, so it is
                    // notified alongside it.
                    NotifyPropertyChanged("IsPressureOnlyVisible");
                    // The callback is optional and runs only after the record has been saved.
                    if (myOnChangedData != null)
                    {
                        myOnChangedData(myData);
                    }
                }
            }
        }

        /// <summary>
        /// Boolean value representing state of checkbox in UI
        /// </summary>		
        public bool OnlyPressure
        {
            get
            {
                return new DataWrapper<LineSupportDataCmdProp>(myData).Data.OnlyPressure;
            }
            set
            {
                var data = new DataWrapper<LineSupportDataCmdProp>(myData);
                // Same compare, save, notify, callback order as IsChecked. No derived property
                // depends on this one.
                if (data.Data.OnlyPressure != value)
                {
                    data.Data.OnlyPressure = value;
                    data.Save();
                    NotifyPropertyChanged("OnlyPressure");
                    if (myOnChangedData != null)
                    {
                        myOnChangedData(myData);
                    }
                }
            }
        }

        /// <summary>
        /// Boolean value representing state of checkbox in UI
        /// </summary>		
        public bool UserValue
        {
            get
            {
                return new DataWrapper<LineSupportDataCmdProp>(myData).Data.UserValue;
            }
            set
            {
                var data = new DataWrapper<LineSupportDataCmdProp>(myData);
                // Same compare, save, notify, callback order as the other flags.
                if (data.Data.UserValue != value)
                {
                    data.Data.UserValue = value;
                    data.Save();
                    NotifyPropertyChanged("UserValue");
                    if (myOnChangedData != null)
                    {
                        myOnChangedData(myData);
                    }
                }
            }
        }

        /// <summary>
        /// Edit value in UI, converted to the current unit
        /// </summary>		
        public string EditValue
        {
            get
            {
                var data = new DataWrapper<LineSupportDataCmdProp>(myData);
                // The stored numeric Value is passed through the converter with a fixed parameter,
                // and the result is cast to string for display.
                return (string)this.Converter.Convert(data.Data.Value, typeof(double), "547", null);
            }
            set
            {
                DataWrapper<LineSupportDataCmdProp> data = new DataWrapper<LineSupportDataCmdProp>(myData);
                // ConvertBack turns the UI text into a double. The unboxing cast throws if the
                // converter returns anything other than a boxed double, including null.
                double val = (double)this.Converter.ConvertBack(value, typeof(double), "547", null);
                // Comparison happens after conversion, so two different texts that convert to the
                // same double do not trigger a save. The comparison is an exact floating-point
                // equality.
                if (data.Data.Value != val)
                {
                    data.Data.Value = val;
                    data.Save();
                    NotifyPropertyChanged("EditValue");
                    if (myOnChangedData != null)
                    {
                        myOnChangedData(myData);
                    }
                }
            }
        }

        /// <summary>
        /// True if OnlyPressure checkbox is visiable, false otherwise
        /// </summary>
        public bool IsPressureOnlyVisible
        {
            get
            {
                // Both conditions must hold. For example, PressureOnlyEnabled true with IsChecked
                // false gives false, and PressureOnlyEnabled false gives false whatever IsChecked
                // is.
                if (new DataWrapper<LineSupportDataCmdProp>(myData).Data.PressureOnlyEnabled)
                {
                    return this.IsChecked;
                }
                return false;
            }
        }

        /// <summary>
        /// Converter type as string
        /// </summary>
        public string ConverterName
        {
            get
            {
                // Read from the record on each access, so CreateConverter sees whatever name the
                // record currently holds.
                return new DataWrapper<LineSupportDataCmdProp>(myData).Data.ConverterName;
            }
        }

        #region IPropertyGridEditorService
        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            // A new view is built per call, and its DataContext is the grid item passed in, so
            // bindings resolve against pgItem.
            Control control = new LineSupportDataEditorView();
            control.DataContext = pgItem;
            return label.CreateCustomEditor(pgItem, control, 22, 22);
        }
        #endregion

        private IValueConverter CreateConverter(string converterName)
        {
            // Only this one name maps to a converter. Any other value, including null, reaches the
            // ArgumentException below.
            if (converterName == "28")
            {
                return new STIF_F_GConverter();
            }

            // No converter, property has no units
            throw new ArgumentException("13");
        }
    }
}
