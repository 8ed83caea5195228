using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using SyneLin.Common;
using SyneLin.GeometricItems;
using System.Linq;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// converts double value to user's unit 
    /// </summary>
    public class WSUnitConverter : IValueConverter
    {
        /// <summary>
        /// Represents a unit of measure.
        /// </summary>
        private IUnitData unit;

        /// <summary>
        /// Initializes a new instance of the <see cref="WSUnitConverter"/> class.
        /// </summary>
        /// <param name="unit">The unit.</param>
        public WSUnitConverter(IUnitData unit)
        {
            this.unit = unit;
        }

        /// <summary>
        /// Converts any type of object to user's unit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The culture passed in by the binding is ignored, so display and parsing always
            // follow the current thread's culture.
            culture = Thread.CurrentThread.CurrentCulture;
            // Stored values are in base units and are divided by ScaleCoeff for display. For
            // example, with ScaleCoeff 1000 a stored 2500 shows as 2.5, and ConvertBack multiplies
            // by the same factor to reverse it.
            double convertedValue = (double)value / this.unit.ScaleCoeff;

            // to prevent "1.4901161193847656E-08" numbers:
            if (Math.Abs(convertedValue) < 1.0e-12)
            {
                convertedValue = 0;
            }

            // This branch rounds the snapped value to three decimals and returns it with the
            // default number format.
            if (parameter != null && parameter.ToString().Contains("0,3"))
            {
                double scaleD = Math.Round(convertedValue, 3);
                return scaleD.ToString(culture);
            }
            else if (parameter != null && parameter.ToString().Contains("PointValueBehavior"))
            {
                // custom format string:
                string customFormat = this.GetCustomFormat(parameter.ToString());
                // An empty format from GetCustomFormat falls back to the general format of
                // double.ToString.
                return convertedValue.ToString(customFormat, culture);
            }
            else if (parameter != null && parameter.ToString().Contains("PointUnitBehavior"))
            {
                // Returns only the unit abbreviation; the value itself is not used, apart from the
                // null check above.
                return this.unit.ABBREVIATION;
            }
            else
            {
                // Shows up to six decimals and drops trailing zeros. The second section formats
                // negatives and the third forces an exact zero to show as "0". For example,
                // 0.1234567 shows as "0.123457".
                return convertedValue.ToString("0.######;-#.######;0", culture);
            }
        }

        /// <summary>
        /// Converts back from user's unit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws here, because ConvertBack has no null check, unlike Convert.
            string valueString = value.ToString();

            culture = Thread.CurrentThread.CurrentCulture;

            double returnValue;
            if (double.TryParse(valueString, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, culture, out returnValue))
            {
                return returnValue * this.unit.ScaleCoeff;
            }

            // UnsetValue tells the binding that no value was produced, so the source property
            // keeps its previous value when the text does not parse.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Gets the custom format.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        private string GetCustomFormat(string parameter)
        {
            // The parameter is a space-separated list. The format is the token directly after
            // "PointValueBehavior", with its apostrophes removed.
            string[] parts = parameter.Split(new char[] { ' ' });
            for (int i = 0, len = parts.Length; i < len; i++)
            {
                if (parts[i] == "PointValueBehavior")
                {
                    if (i < parts.Length - 1)
                    {
                        return parts[i + 1].RemoveApostrophes();
                    }
                }
            }

            // Returned when the marker is missing or is the last token.
            return string.Empty;
        }
    }

    /// <summary>
    /// Observable collection class for DiaD reinforcement line
    /// </summary>
    /// <seealso cref="System.Collections.ObjectModel.ObservableCollection&lt;DRDModeler.DRDPlugIn.UserDiagramReinforcementSegmentVM&gt;" />
    /// <seealso cref="System.ComponentModel.IEditableObject" />
    public class UserDiagramReinforcementVM : ObservableCollection<UserDiagramReinforcementSegmentVM>, IEditableObject
    {
        /// <summary>
        /// The units provider
        /// </summary>
        private readonly IUnitsProvider unitsProvider;

        /// <summary>
        /// The model
        /// </summary>
        private readonly Polyline model;

        /// <summary>
        /// The yield point inx PRESSURE
        /// </summary>
        private int yieldPointInxPressure = -1;

        /// <summary>
        /// The yield point inx TENSION
        /// </summary>
        private int yieldPointInxTension = -1;

        /// <summary>
        /// The selected item
        /// </summary>
        private UserDiagramReinforcementSegmentVM selectedItem;

        /// <summary>
        /// The last added item - used for tracing cursor at last item
        /// </summary>
        private UserDiagramReinforcementSegmentVM lastAddedItem;

        /// <summary>
        /// The edited
        /// </summary>
        private bool edited;

        /// <summary>
        /// The edited
        /// </summary>
        private bool editedItem;

        /// <summary>
        /// Occurs when edit in the properity collection ended.
        /// </summary>
        public event EventHandler EditEnded;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDiagramReinforcementVM" /> class.
        /// </summary>
        /// <param name="model">Segments.</param>
        /// <param name="yieldPointInxTension">The yield point inx.</param>
        /// <param name="yieldPointInxPressure"></param>
        /// <param name="unitsProvider">The units provider.</param>
        public UserDiagramReinforcementVM(Polyline model, int yieldPointInxTension, int yieldPointInxPressure, IUnitsProvider unitsProvider)
        {
            this.unitsProvider = unitsProvider;
            this.model = model;

            this.yieldPointInxTension = yieldPointInxTension;
            this.yieldPointInxPressure = yieldPointInxPressure;
            this.Initialize();
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        public UserDiagramReinforcementSegmentVM SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                if (this.selectedItem != value)
                {
                    this.selectedItem = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedItem"));
                }
            }
        }

        /// <summary>
        /// Gets the model.
        /// </summary>
        internal Polyline Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// Gets the yield point inx PRESSURE.
        /// </summary>
        internal int YieldPointInxPressure
        {
            get
            {
                return this.yieldPointInxPressure;
            }
        }

        /// <summary>
        /// Gets the yield point inx TENSION.
        /// </summary>
        internal int YieldPointInxTension
        {
            get
            {
                return this.yieldPointInxTension;
            }
        }
        /// <summary>
        /// Begin the edit.
        /// </summary>
        public void BeginEdit()
        {
            this.edited = true;
        }

        /// <summary>
        /// Cancel the edit.
        /// </summary>
        public void CancelEdit()
        {
            this.edited = false;
        }

        /// <summary>
        /// End the edit
        /// </summary>
        public void EndEdit()
        {
            this.edited = false;
            this.NotifyEditEnded();
        }

        /// <summary>
        /// update list of items is based on user's edit
        /// </summary>
        public void UpdateModel()
        {
            // Yield indices are rebuilt from scratch. The first item with negative strain becomes
            // the compression yield point, and the first with positive strain becomes the tension
            // one. A yield item with zero strain is never recorded.
            yieldPointInxPressure = -1;
            yieldPointInxTension = -1;
            List<Segment> segments = this.model.GetSegments();
            // The segment list from the model is cleared and refilled in the order of this
            // collection. Items whose UpdateModel returns false are left out.
            segments.Clear();

            for (int i = 0; i < this.Count; i++)
            {
                UserDiagramReinforcementSegmentVM item = this[i];
                if (item.UpdateModel(this.unitsProvider))
                {
                    segments.Add(item.Model);
                }

                if (item.YieldPoint)
                {
                    if (item.Epsilon < 0 && yieldPointInxPressure == -1)
                    {
                        // The stored index is the position in the segment list.
                        yieldPointInxPressure = segments.Count - 1;
                    }
                    else if (item.Epsilon > 0 && yieldPointInxTension == -1)
                    {
                        yieldPointInxTension = segments.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Handles CollectionChanged event
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base call runs first, so new items are already in the collection when they are
            // looked up by index below.
            base.OnCollectionChanged(e);

            if (e.OldItems != null)
            {
                foreach (UserDiagramReinforcementSegmentVM item in e.OldItems)
                {
                    this.UnSubscribePropertyChanged(item);
                }
            }

            if (e.NewItems != null)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    int index = i + e.NewStartingIndex;
                    UserDiagramReinforcementSegmentVM item = this[index];
                    this.SubscribePropertyChanged(item);
                }

                if (e.NewItems.Count > 0)
                {
                    if (this.lastAddedItem != null)
                    {
                        // Only the most recently added item keeps Edited false. Any earlier "last
                        // added" item is marked edited once a newer one arrives.
                        this.lastAddedItem.Edited = true;
                    }

                    this.lastAddedItem = e.NewItems[e.NewItems.Count - 1] as UserDiagramReinforcementSegmentVM;
                    this.lastAddedItem.Edited = false;
                }
            }

            // Raised for every collection change, but NotifyEditEnded suppresses it while an edit
            // is open.
            this.NotifyEditEnded();
        }

        /// <summary>
        /// Subscribes the property changed.
        /// </summary>
        /// <param name="item">The item.</param>
        private void SubscribePropertyChanged(UserDiagramReinforcementSegmentVM item)
        {
            item.PropertyChanged += this.OnPropertyChanged;
        }

        /// <summary>
        /// Uns the subscribe property changed.
        /// </summary>
        /// <param name="item">The item.</param>
        private void UnSubscribePropertyChanged(UserDiagramReinforcementSegmentVM item)
        {
            item.PropertyChanged -= this.OnPropertyChanged;
        }

        /// <summary>
        /// to handle some change in line properties
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // UpdateItem clears YieldPoint on other items, which re-enters this handler. The flag
            // stops that nested change from being processed again.
            if (this.editedItem)
            {
                return;
            }

            UserDiagramReinforcementSegmentVM item = sender as UserDiagramReinforcementSegmentVM;
            // The handler indexes the collection with this value, so the sender must still be an
            // item in this collection.
            int index = this.IndexOf(item);
            this.UpdateItem(index, e.PropertyName);
            this.NotifyEditEnded();
        }

        /// <summary>
        /// Updates the item.
        /// </summary>
        /// <param name="index">Index of segment</param>
        /// <param name="propertyName">Name of property</param>
        private void UpdateItem(int index, string propertyName)
        {
            // While the flag is true, the YieldPoint changes made below do not trigger UpdateItem
            // again.
            editedItem = true;
            UserDiagramReinforcementSegmentVM item = this[index];
            if (propertyName == UserDiagramReinforcementSegmentVM.YieldPointName)
            {
                if (item.YieldPoint)
                {
                    if (item.Epsilon < 0)
                    {
                        // Only one yield point is allowed per sign of strain, so the previous
                        // holder is cleared before the new index is stored.
                        if (this.yieldPointInxPressure > -1)
                        {
                            // The stored index can be stale after items are removed, so every
                            // other compression yield point is cleared instead.
                            for (int j = 0; j < this.Count; j++)
                            {
                                if (j != index && this[j].YieldPoint && this[j].Epsilon < 0)
                                {
                                    this[j].YieldPoint = false;
                                }
                            }
                        }

                        this.yieldPointInxPressure = index;
                    }
                    else if (item.Epsilon > 0)
                    {
                        if (this.yieldPointInxTension > -1)
                        {
                            for (int j = 0; j < this.Count; j++)
                            {
                                if (j != index && this[j].YieldPoint && this[j].Epsilon > 0)
                                {
                                    this[j].YieldPoint = false;
                                }
                            }
                        }

                        this.yieldPointInxTension = index;
                    }
                    else 
                    {
                        // A point with zero strain belongs to neither tension nor compression, so
                        // it cannot be a yield point.
                        this[index].YieldPoint = false;
                    }
                }
            }

            editedItem = false;
        }

        /// <summary>
        /// Notifies the edit ended.
        /// </summary>
        private void NotifyEditEnded()
        {
            // Between BeginEdit and EndEdit, EditEnded is suppressed. EndEdit raises it once after
            // clearing the flag.
            if (!this.edited)
            {
                EventHandler handler = this.EditEnded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            int inx = -1;
            foreach (Segment segment in this.model.GetSegments())
            {
                inx++;
                // An index of -1 never matches, so with no stored yield point every item starts
                // with YieldPoint false.
                bool isYieldPoint = this.yieldPointInxTension == inx || this.yieldPointInxPressure == inx;
                UserDiagramReinforcementSegmentVM item = new UserDiagramReinforcementSegmentVM(segment, isYieldPoint);
                // Items are initialized before Add, so the handler subscribed in
                // OnCollectionChanged never sees their construction-time property changes.
                item.Initialize(this.unitsProvider);
                this.Add(item);
            }

            // Null when the polyline has no segments.
            this.SelectedItem = this.FirstOrDefault();
        }
    }

    /// <summary>
    /// ViewModel for Segment
    /// </summary>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    /// <seealso cref="SyneLin.Common.IDeletable" />
    public partial class UserDiagramReinforcementSegmentVM : INotifyPropertyChanged, IDeletable
    {
        /// <summary>
        /// the name of <see cref="Epsilon"/> property.
        /// </summary>
        internal const string EpsilonName = "Epsilon";

        /// <summary>
        /// the name of <see cref="Sigma"/> property.
        /// </summary>
        internal const string SigmaName = "Sigma";

        /// <summary>
        /// the name of <see cref="YieldPoint"/> property.
        /// </summary>
        internal const string YieldPointName = "YieldPoint";

        /// <summary>
        /// The type
        /// </summary>
        private SegmentType type = SegmentType.DR_LINE;

        /// <summary>
        /// The DRD model
        /// </summary>
        private Segment model;

        /// <summary>
        /// The strain
        /// </summary>
        private double epsilon;

        /// <summary>
        /// The sigma
        /// </summary>
        private double sigma;

        /// <summary>
        /// is yield point
        /// </summary>
        private bool yieldPoint;

        /// <summary>
        /// The parameters
        /// </summary>
        private object parameters;

        /// <summary>
        /// The edited
        /// </summary>
        private bool edited;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDiagramReinforcementSegmentVM" /> class.
        /// </summary>
        public UserDiagramReinforcementSegmentVM()
        {
            // This constructor creates an item without a model. UpdateModel writes such an item to
            // the diagram only once it has been edited.
            this.parameters = new List<double>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDiagramReinforcementSegmentVM" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="isYieldPoint">is yield point</param>
        public UserDiagramReinforcementSegmentVM(Segment model, bool isYieldPoint)
        {
            this.model = model;
            // Segment parameters are read positionally: index 0 is the strain and index 1 is the
            // stress.
            this.Epsilon = model.GetParameters()[0];
            this.Sigma = model.GetParameters()[1];
            // These setters raise PropertyChanged and set edited to true even during construction.
            // No handler is attached yet, so only the flag changes.
            this.YieldPoint = isYieldPoint;
        }

        /// <summary>
        /// Gets or sets the strain.
        /// </summary>
        /// <value>
        /// The strain.
        /// </value>
        public double Epsilon
        {
            get
            {
                return this.epsilon;
            }

            set
            {
                if (this.epsilon != value)
                {
                    this.epsilon = value;
                    this.NotifyPropertyChanged(EpsilonName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the stress.
        /// </summary>
        /// <value>
        /// The stress.
        /// </value>
        public double Sigma
        {
            get
            {
                return this.sigma;
            }

            set
            {
                if (this.sigma != value)
                {
                    this.sigma = value;
                    this.NotifyPropertyChanged(SigmaName);
                }
            }
        }

        /// <summary>
        /// Gets or sets YieldPoint property
        /// </summary>
        public bool YieldPoint
        {
            get
            {
                return this.yieldPoint;
            }

            set
            {
                if (this.yieldPoint != value)
                {
                    this.yieldPoint = value;
                    this.NotifyPropertyChanged(YieldPointName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public SegmentType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    this.NotifyPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public object Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is deletable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is deletable; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeletable
        {
            get
            {
                // BI_LINE segments cannot be deleted; every other segment type can be.
                return this.type != SegmentType.BI_LINE;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UserDiagramReinforcementSegmentVM" /> is edited.
        /// </summary>
        internal bool Edited
        {
            get { return this.edited; }
            set { this.edited = value; }
        }

        /// <summary>
        /// Gets the model.
        /// </summary>
        internal Segment Model
        {
            get
            {
                return this.model;
            }
        }

        /// <summary>
        /// Updates the model.
        /// </summary>
        /// <param name="unitsProvider">UI's units provider</param>
        /// <returns>
        /// true if segment was updated or created new one
        /// </returns>
        internal bool UpdateModel(IUnitsProvider unitsProvider)
        {
            if (this.model != null)
            {
                // An existing segment is updated in place, so its identity in the model is kept.
                this.model.Type = this.type;
                this.model.SetParameters(this.CreateParameters(unitsProvider));

                return true;
            }
            else if (this.edited)
            {
                // A new Segment is created for an edited item without a model. An unedited item
                // without a model makes UpdateModel return false.
                this.model = new Segment();
                this.model.Type = this.type;
                this.model.SetParameters(this.CreateParameters(unitsProvider));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            // Any property change marks the item as edited, whether or not anyone is subscribed.
            this.edited = true;
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
