/*
 * Models one editable row of a reflection-driven property grid, together with its child rows. Init
 * links an item to its parent and copies the data and connection models from the top grid. It then
 * reads the attributes on a field to bind the row to a property path, set its visibility and
 * attach validators. Reads of InternalValue pull from the connection model and then the data model
 * through cached PropertyInfo objects, and pass the result through an optional IValueConverter.
 * Writes convert back, validate doubles and store into the data model. The focus commands toggle
 * FocusChanged, which switches the display format and decides whether a write raises
 * DataChangedEvent.
 */
namespace PropertyGrid.Models
{

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Data;
    using PropertyGrid.Atributes;
    using PropertyGrid.Validators;
    using Prism.Commands;
    using SyneLin.MprlModel.Material;
    using Interfaces;
    using System.Collections.ObjectModel;
    using System.Collections;
    using PropertyGrid.Models.PropertyItemModels;

    /// <summary>
    /// Represents one item in Grid of Intput fields
    /// </summary>
    public abstract class PropertyItem : DependencyObject, INotifyPropertyChanged, IItem, IDisposable
    {
        #region FIELDS
        /// <summary>
        /// Property resolved from the InGeneratedModel path on the connection model. The
        /// InternalValue getter reads it against ConnectionModel, but nothing in this class writes
        /// through it.
        /// </summary>
        [NonSerialized]
        private PropertyInfo findInConnectionModel;

        /// <summary>
        /// Property resolved from either the InDataModel path on Model or the InDescription path on
        /// the grid's Description. InternalValue reads and writes it against Context.
        /// </summary>
        [NonSerialized]
        private PropertyInfo findInModel;

        /// <summary>
        /// Validator attributes taken from the field by IntializeBasedOnAttributes. When there are
        /// none, this is an empty array, so the loop in Validate runs zero times.
        /// </summary>
        private ValidateAttribute[] validators;

        /// <summary>
        /// True only when the field carries at least one ValidateAttribute and no
        /// CalculatedPropertyAttribute. Besides enabling validation in the setter, this flag also
        /// decides whether the IsReadOnly getter returns the stored value or always true.
        /// </summary>
        private bool willValidate = false;

        /// <summary>
        /// Defaults for the three dependency properties: not read only, valid, and an empty
        /// validation message.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(PropertyItem), new PropertyMetadata(false));
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register("IsValid", typeof(bool), typeof(PropertyItem), new PropertyMetadata(true));
        public static readonly DependencyProperty ValidationMessageProperty = DependencyProperty.Register("ValidationMessage", typeof(string), typeof(PropertyItem), new PropertyMetadata(""));
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Set in Init; true only for items whose direct parent is the grid itself.
        /// </summary>
        public virtual bool CanAdd { get; private set; }

        public object ConnectionModel { get; set; }

        /// <summary>
        /// The object that owns the property in findInModel, which is not necessarily Model. For an
        /// InModel path "A.B", Context is the value of Model.A and findInModel is property B of
        /// that object.
        /// </summary>
        public object Context { get; set; }

        /// <summary>
        /// If bool goes true to false or number doesnt go through validation - Change DataModel
        /// </summary>
        public bool FocusChanged { get; set; }

        /// <summary>
        /// Every read of this property builds a new command. Running it enters the edit state, and
        /// the InternalValue notification makes the binding fetch the value again, now formatted
        /// with "NoFormat".
        /// </summary>
        public DelegateCommand GotFocusCommand => new DelegateCommand(() =>
        {
            // We already moved to the "edit" state...
            if (FocusChanged)
            {
                return;
            }
            // Only move to the "edit" state if we aren't readonly...
            if (!this.IsReadOnly)
            {
                FocusChanged = true;
            }

            // Notify that values have changed now...
            this.OnPropertyChanged("InternalValue");
        });

        /// <summary>
        /// Value of given item - Number,Bool.Material.
        /// </summary>
        public object InternalValue
        {
            get
            {
                // While the last write failed validation, the getter returns the raw rejected
                // input instead of the model value. This way the editor keeps showing what the
                // user typed.
                if (!IsValid)
                {
                    return this._value;
                }

                // The getter also refreshes the _value cache. When both properties are bound, the
                // data-model read below overwrites the connection value, so the data model wins.
                if (this.findInConnectionModel != null)
                {
                    this._value = this.findInConnectionModel.GetValue(ConnectionModel, null);
                }

                if (this.findInModel != null)
                {
                    this._value = this.findInModel.GetValue(Context, null);
                }

                // During editing, FocusChanged is true and "NoFormat" goes to the converter so the
                // user edits the plain value; otherwise XAMLUnitConverterParameter is passed.
                // Without a converter, the cached value is returned unchanged.
                return this.XAMLValueConverter == null
                    ? this._value
                    : this.XAMLValueConverter.Convert(
                        this._value,
                        typeof(string),
                        FocusChanged ? "NoFormat" : XAMLUnitConverterParameter,
                        CultureInfo.InvariantCulture);
            }
            set
            {
                object convertedValue = value;
                // The bound text is turned back into a model value first, so validation and the
                // model write both see the converted value rather than the user's text.
                if (this.XAMLValueConverter != null)
                {
                    convertedValue = this.XAMLValueConverter.ConvertBack(
                                            value,
                                            typeof(string),
                                            XAMLUnitConverterParameter,
                                            CultureInfo.InvariantCulture);
                }

                string errMessage;
                // Validation runs only when willValidate is set and the converted value is not
                // null. A null value skips the check and goes on to be written.
                if (willValidate && convertedValue != null && !Validate(convertedValue, out errMessage))
                {
                    // On failure, the unconverted input is kept for the getter and the model is
                    // not touched. Clearing FocusChanged means a later valid write raises
                    // DataChangedEvent only if GotFocusCommand runs again first.
                    _value = value;
                    IsValid = false;
                    ValidationMessage = errMessage;
                    this.FocusChanged = false;
                    // Notify that values have changed now...
                    this.OnPropertyChanged("InternalValue");

                    return;
                }

                this.IsValid = true;
                this.ValidationMessage = null;

                if (this.findInModel != null)
                {
                    // An IConvertible value is coerced to the property's type before the write;
                    // for example, an int 5 going into a double property is stored as 5.0. Other
                    // values are assigned as they are.
                    if (convertedValue is IConvertible)
                    {
                        this.findInModel.SetValue(Context, 
                            Convert.ChangeType(convertedValue, findInModel.PropertyType));
                    }
                    else
                    {
                        this.findInModel.SetValue(Context, convertedValue);
                    }
                }
     
                // CSS service set one value at the time
                this._value = value;
                // DataChangedEvent is raised only when the edit began with GotFocusCommand. Writes
                // made from code leave FocusChanged false and raise nothing.
                if (FocusChanged)
                {
                    // Raise an event that we changed something...
                    this.DataChangedEvent?.Invoke(
                        this,
                        new MaterialEventArgs { DataModel = Context });
                }

                // Clear the focus changed...
                this.FocusChanged = false;

                // Notify that values have changed now...
                this.OnPropertyChanged("InternalValue");
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }

        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
                this.OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Leaving the editor ends the edit state without writing anything. The notification makes
        /// the getter format the value with XAMLUnitConverterParameter again.
        /// </summary>
        public DelegateCommand LostFocusCommand => new DelegateCommand(() =>
        {
            // If we haven't moved to the "edit" state, skip this...
            if (!this.FocusChanged)
            {
                return;
            }

            this.FocusChanged = false;
            this.OnPropertyChanged("InternalValue");
        });

        public object Model { get; set; }

        /// <summary>
        /// The parent element of this element
        /// </summary>
        public IItem ParentElement { get; set; }
        
        public string Tooltip
        {
            get
            {
                return this.tooltip;
            }
            set
            {
                this.tooltip = value;
                this.OnPropertyChanged("Tooltip");
            }
        }

        /// <summary>
        /// Walks up ParentElement recursively until it reaches the UIPropertyGrid. It returns null
        /// when an item in the chain has no parent.
        /// </summary>
        public UIPropertyGrid TopMostParent
        {
            get
            {
                if (this.ParentElement is UIPropertyGrid)
                {
                    return (UIPropertyGrid)this.ParentElement;
                }
                else
                {
                    return ((PropertyItem)this.ParentElement)?.TopMostParent;
                }
            }
        }
        
        /// <summary>
        /// Filled by FindConvertersFromParent from the grid's converter lookup for the pair of
        /// connection-model and data-model types.
        /// </summary>
        public Action<object, object> ValueConverter { get; set; }

        public Visibility Visibility { get; set; }

        /// <summary>
        /// Keys are the items whose visibility depends on this one; each value is that item's
        /// Invert flag. Entries are added by the dependent items' VisibleWhen attributes, not by
        /// this item.
        /// </summary>
        public Dictionary<IItem, bool> VisibleWhen { get; set; }
        
        public object XAMLUnitConverterParameter
        {
            get
            {
                return this.xAMLUnitConverterParameter;
            }
            set
            {
                this.xAMLUnitConverterParameter = value;
                this.OnPropertyChanged("XAMLUnitConverterParameter");
            }
        }

        public IValueConverter XAMLValueConverter { get; set; }
        /// <summary>
        /// All subcollection  items of given item in passed in a collection
        /// </summary>
        /// <param name="input"></param>
        public virtual ObservableCollection<PropertyItem> GetElementTree(ObservableCollection<PropertyItem> input)
        {
            // Depth-first and children first: an item A whose leaf children are B and C yields [B,
            // C, A]. A null input adds nothing, but the recursion still runs.
            foreach (PropertyItem element in ItemSource)
            {
                input = element.GetElementTree(input);
            }
            input?.Add(this);
            return input;
        }

        public void Init(IItem parent, FieldInfo info)
        {
            // The order matters. The parent must be set before InitializeFromParent, which uses
            // TopMostParent. Attributes need Model, which is copied from the grid. The converter
            // lookup needs ConnectionModel, which is also copied from the grid.
            this.ParentElement = parent;
            this.InitializeFromParent();
            this.IntializeBasedOnAttributes(info);
            this.FindConvertersFromParent();
            CanAdd = ParentElement is UIPropertyGrid;

            this.RefreshRequest();
        }
        
        /// <summary>
        /// Notification for bindings
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The base version only asks bindings to reread Visibility; subclasses extend it.
        /// </summary>
        public virtual void RefreshRequest()
        {
            OnPropertyChanged("Visibility");
        }

        #endregion PROPERTIES

        #region DependencyProperties
        public bool IsReadOnly
        {
            get
            {
                // Items without active validation always report read only, whatever was stored.
                return willValidate ? (bool)GetValue(IsReadOnlyProperty) : true;
            }
            set
            {
                // Without validation, only the expander, label, combo and material-strength item
                // types may store a value; every other type is forced to read only. Either way,
                // the value spreads to the children through SetReadOnly.
                if (!willValidate &&
                    !(GetType() == typeof(IdeaExpanderItem)
                    || GetType() == typeof(IdeaLabelItem)
                    || GetType() == typeof(IdeaComboItem)
                    || GetType() == typeof(IdeaMaterialStrengthItem))
                    )
                {
                    SetValue(IsReadOnlyProperty, true);
                    SetReadOnly(true); 
                    return;
                }

                SetValue(IsReadOnlyProperty, value);
                SetReadOnly(value);
            }
        }

        public bool IsValid
        {
            get
            {
                return (bool)GetValue(IsValidProperty);
            }
            set
            {
                SetValue(IsValidProperty, value);
            }
        }

        public string ValidationMessage
        {
            get
            {
                return (string)GetValue(ValidationMessageProperty);
            }
            set
            {
                SetValue(ValidationMessageProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Tryes to find property in passed source and out current object sharing desired property as "context" to share source object
        /// </summary>
        /// <param name="src"></param>
        /// <param name="propName"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static PropertyInfo GetPropertyInfo(object src, string propName, out object context)
        {
            // Resolves a dotted path one segment at a time. For example, "A.B.C" is split into "A"
            // and "B.C", the value of A is read, and the rest of the path is resolved on that
            // value. The out context is the object that owns the final property.
            if (src == null) throw new ArgumentException("Value cannot be null.", "src");
            if (propName == null) throw new ArgumentException("Value cannot be null.", "propName");

            if (propName.Contains("."))//propName has type of x.y
            {
                var temp = propName.Split(new char[] { '.' }, 2);
                if (temp[0].Contains('['))
                {
                    // For a segment such as "Items[1]", the single character after '[' is parsed
                    // as the list index (here 1). The list property named before '[' is then read,
                    // and that element becomes the source for the rest of the path.
                    int index = int.Parse(temp[0].Substring(temp[0].IndexOf('[') + 1, 1));

                    return GetPropertyInfo((IList)GetPropertyInfo(src, temp[0].Substring(0, temp[0].IndexOf('[')), out _).GetValue(src), temp[1], index, out context);
                }
                else
                {
                    return GetPropertyInfo(GetPropertyInfo(src, temp[0], out _).GetValue(src), temp[1], out context);
                }
            }
            else
            {
                // When no public property has this name, the result is null while context is still
                // set. Callers check for null or fail when they use the result.
                PropertyInfo info = src.GetType().GetProperty(propName);
                context = src;
                return info;
            }
        }

        /// <summary>
        /// Tryes to find property in passed source and out current object sharing desired property as "context" to share source object
        /// </summary>
        /// <param name="src"></param>
        /// <param name="propName"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static PropertyInfo GetPropertyInfo(IList src, string propName, int index, out object context)
        {
            if (src == null) throw new ArgumentException("Value cannot be null.", "src");
            if (propName == null) throw new ArgumentException("Value cannot be null.", "propName");

            var p = src[index].GetType();
            // Continues the path lookup on the list element at the index. An index outside the
            // list throws.
            return GetPropertyInfo(src[index], propName, out context);
        }

        /// <summary>
        /// Disposing any item disposes the top grid, which is cast to IDisposable.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Validates value against validation rules from number only and sets context variable
        /// </summary>
        /// <param name="value"></param>
        /// <param name="errMessage"> Message if validation fails </param>
        /// <returns>Is validation succesfull</returns>
        public bool Validate(object value, out string errMessage)
        {
            // Only boxed doubles are checked; any other value passes with a null message. The
            // value is turned to text and parsed again before the validators see it. Checking
            // stops at the first validator that fails.
            if (value is double)
            {
                double val;
                if (!double.TryParse(value.ToString(), out val))
                {
                    errMessage = $"{Label} cannot be converted into number.";
                    return false;
                }
                foreach (ValidateAttribute validator in validators)
                {
                    if (!validator.ValidationClass.Validate(val))
                    {
                        // For a limits validator, the message shows which bound failed and that
                        // bound's value, formatted by XAMLValueConverter. If both checks fail, the
                        // max branch runs second and its text wins.
                        if (validator.ValidationClass is NumericAttributeLimitsValidator attributeLimitsValidator)
                        {
                            string sign = string.Empty;
                            string symVal = string.Empty;
                            if (!attributeLimitsValidator.ValidateMinValue(val))
                            {
                                symVal = (string)XAMLValueConverter.Convert(
                                    validator.MinValue,
                                    typeof(string),
                                    string.Empty,
                                    CultureInfo.InvariantCulture);
                                sign = " value must be greater than ";
                            }

                            if (!attributeLimitsValidator.ValidateMaxValue(val))
                            {
                                symVal = (string)XAMLValueConverter.Convert(
                                    validator.MaxValue,
                                    typeof(string),
                                    string.Empty,
                                    CultureInfo.InvariantCulture);
                                sign = " value must be lower than ";
                            }

                            // The unit symbol is obtained by passing "signOnly" to the converter.
                            // It fills the fourth placeholder of the validator's ErrorMessage,
                            // after Label, the sign phrase and the limit value.
                            string sym = (string)this.XAMLValueConverter.Convert(
                                    validator.MaxValue,
                                    typeof(double),
                                    "signOnly",
                                    null);

                            errMessage = string.Format(validator.ErrorMessage, Label, sign, symVal, sym);
                            return false;

                        }
                        // Other validators format their message with the label as the only
                        // argument.
                        errMessage = string.Format(validator.ErrorMessage, Label);
                        return false;
                    }
                }
            }
            errMessage = null;
            return true;
        }
        /// <summary>
        /// Finds converters from parent. Converters are used to DataModels from PlugIn and other sources
        /// </summary>
        internal void FindConvertersFromParent()
        {
            // in case we are tied to Connection not to design model
            if (ConnectionModel == null)
            {
                return;
            }
            ValueConverter = UIPropertyGrid.FindConverter(ConnectionModel.GetType(), Model.GetType());
        }

        internal virtual void InitializeFromParent()
        {
            // Each item takes its models from the top grid, not from its parent. Adding itself to
            // a PropertyItem parent's ItemSource is how the child tree is built, one Init call at
            // a time.
            this.Model = this.TopMostParent.DataModel;
            this.ConnectionModel = this.TopMostParent.ConnectionModel;
            // Ak sme zase o uroven vyssie nachadzam skupinu a teraz sa nastavuju property - do nachadzajucej skupiny nastavim tieto nove aby sa mali kde zobrazit
            if (this.ParentElement is PropertyItem)
            {
                ((PropertyItem)this.ParentElement).ItemSource.Add(this);
            }
        }
        /// <summary>
        /// Based on attributes establishes visibility, model binding, label and tooltip
        /// </summary>
        /// <param name="info"></param>
        internal virtual void IntializeBasedOnAttributes(FieldInfo info)
        {
            // Clearing first removes any children passed to the constructor. Children get back
            // into this collection only through their own InitializeFromParent.
            this.ItemSource.Clear();
            // každé prepojenie na dáta v Designe, v connectione, description
            InDataModelAttribute inDataModelAtt = (InDataModelAttribute)Attribute.GetCustomAttribute(info, typeof(InDataModelAttribute));
            InGeneratedModelAttribute inGeneratedModel = (InGeneratedModelAttribute)Attribute.GetCustomAttribute(info, typeof(InGeneratedModelAttribute));
            var writeAsAtt = (WriteAsAttribute)Attribute.GetCustomAttribute(info, typeof(WriteAsAttribute));
            VisibleWhenAttribute[] visWhenAtts = (VisibleWhenAttribute[])Attribute.GetCustomAttributes(info, typeof(VisibleWhenAttribute));
            VisibleByPropertyAttribute visPropertyAtt = (VisibleByPropertyAttribute)Attribute.GetCustomAttribute(info, typeof(VisibleByPropertyAttribute));
            VisibleWhenSymmetricAttribute visibleWhenSymmetricAtt = (VisibleWhenSymmetricAttribute)Attribute.GetCustomAttribute(info, typeof(VisibleWhenSymmetricAttribute));
            HideIfNullOrEmptyAttribute hideIfNullProAtt = (HideIfNullOrEmptyAttribute)Attribute.GetCustomAttribute(info, typeof(HideIfNullOrEmptyAttribute));
            DataJoinAttribute inDataJoinAtt = (DataJoinAttribute)Attribute.GetCustomAttribute(info, typeof(DataJoinAttribute));
            
            ValidateAttribute[] validateAtt = (ValidateAttribute[])Attribute.GetCustomAttributes(info, typeof(ValidateAttribute));
            CalculatedPropertyAttribute calcProperty = (CalculatedPropertyAttribute)Attribute.GetCustomAttribute(info, typeof(CalculatedPropertyAttribute));
            MinValueAttribute minValueAtt = (MinValueAttribute)Attribute.GetCustomAttribute(info, typeof(MinValueAttribute));
            MaxValueAttribute maxValueAtt = (MaxValueAttribute)Attribute.GetCustomAttribute(info, typeof(MaxValueAttribute));

            InDescriptionAttribute inDescriptionAtt = (InDescriptionAttribute)Attribute.GetCustomAttribute(info, typeof(InDescriptionAttribute));
            // This join branch needs InDataModelAttribute as well, because it reads the geometry
            // and material of the first two components under that path. It then replaces Model
            // with a new instance of TargetValue built from those four values. The InDataModel
            // lookup below therefore runs against the new object.
            if (inDataJoinAtt != null)
            {
                object context;
                //Nacitanie pomocných parametrov, keďže sa jedná o spojenie 2 slabov a teda potrebujem parametre každého
                object geometryCSection1 = GetPropertyInfo(this.Model, inDataModelAtt.InModel + ".Components.Items[0].Geometry", out context).GetValue(context);
                object geometryCSection2 = GetPropertyInfo(this.Model, inDataModelAtt.InModel + ".Components.Items[1].Geometry", out context).GetValue(context);
                object materialCSection1 = GetPropertyInfo(this.Model, inDataModelAtt.InModel + ".Components.Items[0].Material", out context).GetValue(context);
                object materialCSection2 = GetPropertyInfo(this.Model, inDataModelAtt.InModel + ".Components.Items[1].Material", out context).GetValue(context);

                //Zapíšem vstupy do Modelu, ktorý je zároveň aj výstupom
                this.Model = Activator.CreateInstance(inDataJoinAtt.TargetValue, geometryCSection1, geometryCSection2, materialCSection1, materialCSection2);

            }
            
            //support of all sub properties
            #region InDataModelAtt
            if (inDataModelAtt != null)
            {
                object context;
                try
                {
                    // If the path is not found directly, it is tried again under
                    // "Components.Items[0].Geometry.". A null result from both attempts throws,
                    // and the error is rethrown with the path and the model's type.
                    this.findInModel = GetPropertyInfo(this.Model, inDataModelAtt.InModel, out context);
                    if (this.findInModel == null)
                    {
                        this.findInModel = GetPropertyInfo(this.Model, "Components.Items[0].Geometry." + inDataModelAtt.InModel, out context)
                            ?? throw new Exception();
                    }

                }
                catch (Exception e)
                {
                    throw new Exception(
                        $"Property v Modelu z InModel atributu nebyla nalezena. Properta nenalezana: {inDataModelAtt.InModel} v typu: {this.Model.ToString()}",
                        e);
                }
                this.OnPropertyChanged("InternalValue");
                this.Context = context;
            }
            #endregion
            #region inDescriptionAtt
            if (inDescriptionAtt != null)
            {
                // Both attributes set findInModel and Context, so they cannot be combined.
                if (inDataModelAtt != null)
                {
                    throw new NotSupportedException("You can't use inDataModel and inDescription at once! Remove one of the attributes!");
                }
                object context;
                 
                try
                {
                    // The path is resolved on the grid's Description instead of Model, so
                    // InternalValue then reads and writes the description object.
                    this.findInModel = GetPropertyInfo(this.TopMostParent.Description, inDescriptionAtt.InModel, out context);

                }
                catch (Exception e)
                {
                    throw new Exception(
                        $"Property v Description z InModel atributu nebyla nalezena. Properta nenalezana: {inDescriptionAtt.InModel} v typu: {this.Model.ToString()}",
                        e);
                }
                this.OnPropertyChanged("InternalValue");
                this.Context = context;
            }
            #endregion
            //support of leafs only
            #region InGeneratedModel
            if (inGeneratedModel != null && ConnectionModel != null)
            {
                object context;

                this.findInConnectionModel = GetPropertyInfo(this.ConnectionModel, inGeneratedModel.InConModel, out context) 
                    ?? throw new Exception($"Property v Connection Modelu z InConModel atributu nebyla nalezena. Properta nenalezana: {inGeneratedModel.InConModel}");   
              
                this.OnPropertyChanged("InternalValue");
                // Context is taken from the connection lookup only when no data-model property was
                // bound, so the setter keeps writing against the data-model owner.
                if (this.findInModel == null)
                {
                    this.Context = context;
                }
            }
            #endregion
            #region hideifNullAtt
            // Visibility follows the value of TargetElement. A null value hides the item, an IList
            // or MaterialStrengthProperty list with items shows it, and an empty one hides it.
            // Inverted swaps these cases. Any other non-null value leaves Visibility unchanged.
            if (hideIfNullProAtt != null)
            {
                object listCollection;
                try
                {
                    // If the property is missing, GetValue is called on null. That failure is
                    // caught and rethrown with the attribute's target name.
                    var val = GetPropertyInfo(this.Model, hideIfNullProAtt.TargetElement, out listCollection);
                    listCollection = val.GetValue(listCollection);
                }
                catch (Exception e)
                {

                    throw new Exception($"Property v atributu nebyla nalezena. Properta {hideIfNullProAtt.TargetElement} nenalezena v typu: {hideIfNullProAtt.ToString()}",
                        e);
                }

                //Is null
                if (listCollection == null)
                {
                    Visibility = hideIfNullProAtt.Inverted ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    var collection = listCollection as IList;
                    // Is not empty
                    if (collection != null)
                    {
                        if (collection.Count > 0)
                        {
                            Visibility = hideIfNullProAtt.Inverted ? Visibility.Collapsed : Visibility.Visible;
                        }
                        else
                        {
                            Visibility = hideIfNullProAtt.Inverted ? Visibility.Visible : Visibility.Collapsed;

                        }
                    }

                    //Is not empty

                    var funErTable = listCollection as MaterialStrengthProperty;
                    if (funErTable != null)
                    {
                        if (funErTable.List.Count > 0)
                        {
                            Visibility = hideIfNullProAtt.Inverted ? Visibility.Collapsed : Visibility.Visible;
                        }
                        else
                        {
                            Visibility = hideIfNullProAtt.Inverted ? Visibility.Visible : Visibility.Collapsed;

                        }
                    }
                }
                
            }

            #endregion

            #region VisibleWhen
            // An attribute with a fixed Visible value sets Visibility and stops the loop, so
            // attributes after it are ignored. Otherwise the target is a public instance field of
            // the grid's Description with the TargetElement name, and it must already hold an
            // item.
            if (visWhenAtts != null && visWhenAtts.Any())
            {
                VisibleWhen = new Dictionary<IItem, bool>();
                var items = TopMostParent.Description.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);

                foreach (VisibleWhenAttribute item in visWhenAtts)
                {
                    if (item.Visible != null)
                    {
                        Visibility = (bool)item.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                    FieldInfo itemTarget = items.FirstOrDefault(x => x.Name == item.TargetElement);
                    if (itemTarget == null)
                    {
                        throw new Exception("Not found VisibleWhen target element of name: " + item.TargetElement);
                    }
                    var target = (IItem)itemTarget.GetValue(TopMostParent.Description);
                    if (target.VisibleWhen == null)
                        target.VisibleWhen = new Dictionary<IItem, bool>();

                    // This registers the current item on the target so the target can update it
                    // later. Dictionary.Add throws if the same item is registered on the same
                    // target twice.
                    target.VisibleWhen.Add(this, item.Invert);

                    if (target is PropertyItemModels.IdeaCheckBoxItem checkIt)
                    {
                        // For a checkbox target, the initial state is computed here. With
                        // CheckedValue null and InternalValue true, the item is Visible, or
                        // Collapsed when Invert is set. Otherwise the item is visible when
                        // InternalValue equals CheckedValue.
                        if (item.Invert)
                            Visibility = checkIt.CheckedValue == null ? ((bool)checkIt.InternalValue ? Visibility.Collapsed : Visibility.Visible) : (Equals(checkIt.CheckedValue, checkIt.InternalValue) ? Visibility.Collapsed : Visibility.Visible);
                        else
                            Visibility = checkIt.CheckedValue == null ? ((bool)checkIt.InternalValue ? Visibility.Visible : Visibility.Collapsed) : (Equals(checkIt.CheckedValue, checkIt.InternalValue) ? Visibility.Visible : Visibility.Collapsed);

                        OnPropertyChanged("Visibility");
                    }
                }
            }
            #endregion

            #region VisibleByProperty
            if (visPropertyAtt != null)
            {
                bool hideElement = false;
                try
                {
                    object collection;

                    // The property is looked up on Model first and then on the grid's Description.
                    // Its value must be a boxed bool, or the cast throws and is rethrown with the
                    // property name.
                    PropertyInfo var = GetPropertyInfo(this.Model, visPropertyAtt.PropertyInModel, out collection);
                    if (var == null)
                    {
                        var = GetPropertyInfo(this.TopMostParent.Description, visPropertyAtt.PropertyInModel, out collection);
                    }

                    hideElement = (bool)var.GetValue(collection);
                }
                catch (Exception e)
                {
                    throw new Exception($"Property v atributu nebyla nalezena. Properta {visPropertyAtt.PropertyInModel} nenalezena v typu: {visPropertyAtt.ToString()}",
                        e);
                }

                // Without Invert, a true property value makes the item Visible and false collapses
                // it; Invert swaps this.
                if (visPropertyAtt.Invert)
                {
                    Visibility = hideElement ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    Visibility = hideElement ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            #endregion

            #region VisibleWhenSymmetric
            if (visibleWhenSymmetricAtt != null)
            {
                double alpha = 0;
                try
                {
                    object materialBend;

                    // CssCharact.Alpha is read from Model as a boxed double; any failure is
                    // rethrown with the attribute.
                    alpha = (double)GetPropertyInfo(this.Model, "CssCharact.Alpha", out materialBend).GetValue(materialBend);
                }
                catch (Exception e)
                {
                    throw new Exception($"Property v atributu nebyla nalezena. Properta CssCharact.Alpha nenalezena v typu: {visibleWhenSymmetricAtt.ToString()}",
                        e);
                }

                // Alpha is converted from radians to degrees. For example, 0.005 rad is about
                // 0.29°, which lies inside ±0.5°, so the flag is true. An alpha of 0.01 rad is
                // about 0.57° and gives false. Without Inverted, true means Visible.
                double nonRad = alpha * (180 / Math.PI);
                bool hideElement = (nonRad < +0.5 && nonRad > -0.5);



                if (visibleWhenSymmetricAtt.Inverted)
                {
                    Visibility = hideElement ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    Visibility = hideElement ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            #endregion

            #region ValidateAttribute
            if (validateAtt != null && validateAtt.Length > 0)
            {
                double? minVal = null;
                double? maxVal = null;
                // Optional limits are read from model properties that must hold boxed doubles. If
                // both are present, a minimum greater than the maximum throws before any validator
                // is set up.
                if (minValueAtt != null)
                {
                    try
                    {
                        object collection;
                        PropertyInfo transferedPropInfo = GetPropertyInfo(this.Model, minValueAtt.MinValueInModel, out collection);

                        minVal = (double)transferedPropInfo.GetValue(collection);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(
                            $"Property v atributu nebyla nalezena. Properta nenalezena: {minValueAtt.MinValueInModel} v typu: {minValueAtt.ToString()}",
                            e);
                    }
                }

                if (maxValueAtt != null)
                {
                    try
                    {
                        object collection;
                        PropertyInfo transferedPropInfo = GetPropertyInfo(this.Model, maxValueAtt.MaxValueInModel, out collection);

                        maxVal = (double)transferedPropInfo.GetValue(collection);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(
                            $"Property v atributu nebyla nalezena. Properta nenalezena: {maxValueAtt.MaxValueInModel} v typu: {maxValueAtt.ToString()}",
                            e);
                    }
                }

                if (minVal != null && maxVal != null && minVal.Value.CompareTo(maxVal.Value) > 0)
                {
                    throw new ArgumentException($"Spatne zvolene hodnoty k porovnani v atributech {minValueAtt} a {maxValueAtt}");
                }

                // Every validator gets this item as its Parent. Limits validators also take the
                // min and max read above, replacing whatever bounds they already held.
                willValidate = true;
                this.validators = validateAtt;
                foreach (var validator in this.validators)
                {
                    // To show in exept dialog
                    validator.Parent = this;
                    if (validator.ValidationClass is NumericAttributeLimitsValidator)
                    {
                        if (minVal != null)
                        {
                            validator.MinValue = minVal.Value;
                        }

                        if (maxVal != null)
                        {
                            validator.MaxValue = maxVal.Value;
                        }
                    }
                }

                
            }
            else
            {
                // Without validators, validation is turned off, which also makes the IsReadOnly
                // getter return true.
                this.validators = Array.Empty<ValidateAttribute>();
                this.willValidate = false;
            }

            // Each validator hands its own definition to its ValidationClass. This runs after the
            // limits are copied in, so the class receives the final bounds.
            foreach (var validator in this.validators)
            {
                validator.ValidationClass.InsertValidationDefinition(validator);
            }
            #endregion

            // A calculated property turns validation off even when validators were found. As a
            // result, its IsReadOnly getter also returns true.
            if (calcProperty != null)
            {
                willValidate = false;
            }
        }

        protected virtual void DataChanged(EventArgs e)
        {
            this.DataChangedEvent?.Invoke(this, e);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path reaches this method, which disposes the top grid.
            if (disposing)
            {
                ((IDisposable)this.TopMostParent).Dispose();
            }
        }

        private void SetReadOnly(bool value)
        {
            // The change spreads through the whole subtree, because each child's IsReadOnly setter
            // calls SetReadOnly on its own children. The same forcing rule applies at every level.
            foreach (PropertyItem element in this.ItemSource)
            {
                element.IsReadOnly = value;
            }
        }
        private bool isSelected;

        private string label;

        private string tooltip;

        /// <summary>
        /// Holds the last value read from the model, or the raw input from a failed write, which
        /// the getter then returns while IsValid is false.
        /// </summary>
        public object _value;

        private object xAMLUnitConverterParameter;

        public abstract ObservableCollection<PropertyItem> ItemSource { get; set; }

        public event EventHandler DataChangedEvent;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passed with DataChangedEvent and carries the item's Context as DataModel.
        /// </summary>
        public class MaterialEventArgs : EventArgs
        {
            public object DataModel { get; set; }
        }

        /// <summary>
        /// The items passed in become the initial ItemSource, but IntializeBasedOnAttributes clears
        /// that collection during Init.
        /// </summary>
        protected PropertyItem(string label, [Localizable(true)] string tooltip, params PropertyItem[] propertyItems)
        {
            this.Label = label;
            this.Tooltip = tooltip;
            this.ItemSource = new ObservableCollection<PropertyItem>(propertyItems);
        }

        protected PropertyItem()
        {
            this.ItemSource = new ObservableCollection<PropertyItem>();
        }
    }
}
