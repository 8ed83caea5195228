/*
 * Supports editing of load case ages: which load cases belong to which point on the prestress time
 * axis, and where a slice sits along a design beam. LoadCaseAgeConverter turns an ILoadCaseAge
 * into either a load description or a short age symbol, chosen by the converter parameter. Each
 * LoadCaseAgesControl is meant for one TimeAxisAge. It splits a shared list of load case ages into
 * two grids: items with other ages and items with this age. Moving rows between the grids rewrites
 * each item's Age. SliceCreateViewModel keeps a relative position (0 to 1) and an absolute
 * position consistent against the length of the whole beam or of one member, and
 * SliceGenerationViewModel only holds generation settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading;

namespace GALVENO.UI.Services.Prestress
{
    using StructModel = GALVENO.StructModel;
    #region Obsolete

    /// <summary>
    /// Converter for shortcuts from load case age to string.
    /// </summary>
    [Obsolete]
    [ValueConversion(typeof(LoadCaseAgeConverter), typeof(string))]
    internal class LoadCaseAgeConverter : IValueConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadCaseAgeConverter"/> class.
        /// </summary>
        public LoadCaseAgeConverter()
        {
        }

        /// <summary>
        /// Converter for shortcuts from load case age to string.
        /// </summary>
        /// <param name="value">from value.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>String.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws for a value that is not an ILoadCaseAge; a null value skips both
            // branches and yields an empty string.
            var loadcaseage = (ILoadCaseAge)value;
            if (loadcaseage != null)
            {
                // The parameter must be non-null, since Equals is called on it; only "Description"
                // and "Age" produce text, and any other parameter returns an empty string.
                if (parameter.Equals("Description"))
                {
                    switch (loadcaseage.LoadCase.LoadType)
                    {
                        case LoadCaseType.Permanent: // Permanent
                            // Permanent loads are labelled by sub type, and any sub type not
                            // listed still gets the generic permanent label.
                            switch (loadcaseage.LoadCase.Type)
                            {
                                case LoadCaseSubType.Prestress:
                                    return "Prestress";
                                case LoadCaseSubType.SelfWeight: // self weight
                                case LoadCaseSubType.SelfWeigthConcrete: // self weight
                                    return "Self weght";
                                case LoadCaseSubType.Permanent: // permanent
                                    return "Permanent";
                                default:
                                    return "Permanent";
                            }

                        case LoadCaseType.Variable: // variable
                            // Variable loads are labelled by duration rather than sub type; a
                            // duration not listed gets the plain "Variable" label.
                            switch (loadcaseage.LoadCase.Duration)
                            {
                                case TypeDuration.Permanent: // long
                                    return "Long term variable";
                                case TypeDuration.VeryShort: // short
                                    return "Short term variable";
                                case TypeDuration.ShortTerm: // medium
                                    return "Medium term vartiable";
                                case TypeDuration.Instantaneous: // instantneous
                                    return "Instantaneous term vartiable";
                                default:
                                    return "Variable";
                            }

                        case LoadCaseType.Accidential: // Accidential
                            return "Accidental";
                        default:
                            // A load type not handled above leaves this branch without returning
                            // and then fails the "Age" test, so the result is an empty string.
                            break;
                    }
                }

                if (parameter.Equals("Age"))
                {
                    // The symbols are "t" plus the same index that LoadCaseAgesControl.SetControls
                    // writes into its label, e.g. Service gives "tq" here and "q" there; an age
                    // not listed falls through to an empty string.
                    switch (loadcaseage.Age)
                    {
                        case TimeAxisAge.BeforeStressing:
                            return "ta";
                        case TimeAxisAge.BeforeCuring:
                            return "tg0";
                        case TimeAxisAge.ReleaseCuring:
                            return "tg1";
                        case TimeAxisAge.Service:
                            return "tq";
                        case TimeAxisAge.Instantaneous:
                            return "tinf";
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// ConvertBack is not supported.
        /// </summary>
        /// <param name="value">from value.</param>
        /// <param name="targetType">targetType.</param>
        /// <param name="parameter">parameter.</param>
        /// <param name="culture">culture.</param>
        /// <returns>Nothing, always throws.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Because conversion back always throws, the converter only suits one-way bindings.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A grid for load case ages.
    /// </summary>
    [Obsolete]
    public partial class LoadCaseAgeGrid : ViewModelDataGrid<ILoadCaseAge>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadCaseAgeGrid"/> class.
        /// </summary>
        public LoadCaseAgeGrid()
           : base()
        {
            // Loads the markup that defines this grid's columns and appearance.
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for LoadCaseAgesControl.xaml.
    /// </summary>
    [Obsolete]
    public partial class LoadCaseAgesControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadCaseAgesControl"/> class.
        /// </summary>
        public LoadCaseAgesControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets age (one instance of the user control for each).
        /// </summary>
        public TimeAxisAge Age { get; set; }

        /// <summary>
        /// Hides the button that would move rows to this control's own age, since rows in this
        /// control already have it, and sets the label index for that age. The inlines are cleared
        /// first so that a repeated Loaded event does not append the index twice.
        /// </summary>
        private void SetControls()
        {
            this.LabelTindex.Inlines.Clear();
            switch (this.Age)
            {
                case TimeAxisAge.BeforeStressing:
                    this.buttonTa.Visibility = System.Windows.Visibility.Hidden;
                    LabelTindex.Inlines.Add(new System.Windows.Documents.Run("a"));
                    break;
                case TimeAxisAge.BeforeCuring:
                    this.buttonTg0.Visibility = System.Windows.Visibility.Hidden;
                    LabelTindex.Inlines.Add(new System.Windows.Documents.Run("g0"));
                    break;
                case TimeAxisAge.ReleaseCuring:
                    this.buttonTg1.Visibility = System.Windows.Visibility.Hidden;
                    LabelTindex.Inlines.Add(new System.Windows.Documents.Run("g1"));
                    break;
                case TimeAxisAge.Service:
                    this.buttonTq.Visibility = System.Windows.Visibility.Hidden;
                    LabelTindex.Inlines.Add(new System.Windows.Documents.Run("q"));
                    break;
                case TimeAxisAge.Instantaneous:
                    this.buttonTinf.Visibility = System.Windows.Visibility.Hidden;
                    LabelTindex.Inlines.Add(new System.Windows.Documents.Run("inf"));
                    break;
            }
        }

        /// <summary>
        /// Age is a plain property assigned after construction, so the controls are configured on
        /// Loaded rather than in the constructor.
        /// </summary>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SetControls();
        }

        private void UserControl_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The source list is copied into two new lists, so moving rows between grids changes
            // the copies, not the list in the DataContext. Age changes still reach the shared item
            // objects. Example: five items, two with Age Service; a control for Service shows
            // three rows in dataGridAll and two in dataGridTx.
            if (this.DataContext is IList<ILoadCaseAge>)
            {
                var loadcaseages = this.DataContext as IList<ILoadCaseAge>;
                var allloadcaseages = new List<ILoadCaseAge>(loadcaseages.Where(lca => lca.Age != this.Age));
                var tageloadcaseages = new List<ILoadCaseAge>(loadcaseages.Where(lca => lca.Age == this.Age));

                System.Windows.Data.Binding allbinding = new System.Windows.Data.Binding();
                allbinding.Source = allloadcaseages;
                this.dataGridAll.SetBinding(System.Windows.Controls.DataGrid.ItemsSourceProperty, allbinding);

                System.Windows.Data.Binding tbinding = new System.Windows.Data.Binding();
                tbinding.Source = tageloadcaseages;
                this.dataGridTx.SetBinding(System.Windows.Controls.DataGrid.ItemsSourceProperty, tbinding);
            }
        }

        private void buttonAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Add();
        }

        private void buttonAddAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selecting every row first makes Add move the whole left grid into this control's
            // age.
            this.dataGridAll.SelectAll();
            this.Add();
        }

        private void buttonTa_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each age button sends the rows selected in dataGridTx back to the left grid with
            // that button's age, e.g. a control for Service with the ta button turns its selected
            // rows into BeforeStressing items.
            this.Remove(TimeAxisAge.BeforeStressing);
        }

        private void buttonTg0_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Remove(TimeAxisAge.BeforeCuring);
        }

        private void buttonTg1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Remove(TimeAxisAge.ReleaseCuring);
        }

        private void buttonTq_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Remove(TimeAxisAge.Service);
        }

        private void buttonTinf_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Remove(TimeAxisAge.Instantaneous);
        }

        private void Add()
        {
            // Age is assigned to every selected row before any row is moved, so each item already
            // carries this control's age when it appears in dataGridTx.
            foreach (var model in this.dataGridAll.SelectedItems)
            {
                (model as ILoadCaseAge).Age = this.Age;
            }

            // The lists are plain List instances and raise no change events, so the grid's
            // selection is not altered while rows are removed here during enumeration.
            foreach (var model in this.dataGridAll.SelectedItems)
            {
                (this.dataGridTx.ItemsSource as IList<ILoadCaseAge>).Add(model as ILoadCaseAge);
                (this.dataGridAll.ItemsSource as IList<ILoadCaseAge>).Remove(model as ILoadCaseAge);
            }

            // Without a refresh the grids would keep showing the old rows, because the lists send
            // no collection change notifications.
            this.dataGridAll.Items.Refresh();
            this.dataGridTx.Items.Refresh();

            // update binding of updated items - added in dataGridTx
            var dgTxBinding = this.dataGridTx.GetBindingExpression(System.Windows.Controls.DataGrid.ItemsSourceProperty);
            if (dgTxBinding != null)
                dgTxBinding.UpdateTarget();

            // update binding of updated items - removed from dataGridAll
            var dgAllBinding = this.dataGridAll.GetBindingExpression(System.Windows.Controls.DataGrid.ItemsSourceProperty);
            if (dgAllBinding != null)
                dgAllBinding.UpdateTarget();
        }

        private void Remove(TimeAxisAge age)
        {
            // Mirrors Add in the other direction: rows selected in dataGridTx get the given age
            // and are moved to dataGridAll.
            foreach (var model in this.dataGridTx.SelectedItems)
            {
                (model as ILoadCaseAge).Age = age;
            }

            foreach (var model in this.dataGridTx.SelectedItems)
            {
                (this.dataGridAll.ItemsSource as IList<ILoadCaseAge>).Add(model as ILoadCaseAge);
                (this.dataGridTx.ItemsSource as IList<ILoadCaseAge>).Remove(model as ILoadCaseAge);
            }

            // As in Add, refreshes are needed because the underlying lists do not notify the
            // grids.
            this.dataGridAll.Items.Refresh();
            this.dataGridTx.Items.Refresh();

            // update binding of updated items - removed from dataGridTx
            var dgTxBinding = this.dataGridTx.GetBindingExpression(System.Windows.Controls.DataGrid.ItemsSourceProperty);
            if (dgTxBinding != null)
                dgTxBinding.UpdateTarget();

            // update binding of updated items - added in dataGridAll
            var dgAllBinding = this.dataGridAll.GetBindingExpression(System.Windows.Controls.DataGrid.ItemsSourceProperty);
            if (dgAllBinding != null)
                dgAllBinding.UpdateTarget();
        }

        private void dataGridAll_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double click on the left grid moves the selected rows, like the add button.
            this.Add();
        }
    }

    /// <summary>
    /// Slice creation logic.
    /// </summary>
    [Obsolete]
    internal class SliceCreateViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Length against which positions are measured: the sum of all member lengths, or one
        /// member's length when OnMember is set.
        /// </summary>
        private double actualLength;
        private double relPosition;
        private double absPosition;

        private bool isRelative;
        private bool onMember;
        private StructModel.Structure.IMember1D member;

        /// <summary>
        /// Initializes a new instance of the <see cref="SliceCreateViewModel"/> class.
        /// </summary>
        /// <param name="actualDesignBeam">Actul design beam.</param>
        public SliceCreateViewModel(IDesignBeam actualDesignBeam)
        {
            // With no members the length is zero and member stays null. Example: members of length
            // 4 and 6 give a length of 10 and an absolute position of 5 for the default relative
            // position 0.5.
            this.ActualDesignBeam = actualDesignBeam;
            this.actualLength = actualDesignBeam.Members.Sum(c => c.Geometry.GetLength());
            this.member = actualDesignBeam.Members.FirstOrDefault();
            this.onMember = false;
            this.isRelative = true;
            this.relPosition = 0.5;
            this.absPosition = actualLength * 0.5;

            this.Update();
        }

        /// <summary>
        /// Gets or sets actual design beam.
        /// </summary>
        public IDesignBeam ActualDesignBeam { get; set; }

        /// <summary>
        /// Method for getting or setting relative.
        /// </summary>
        public bool IsRelative
        {
            get
            {
                return this.isRelative;
            }

            set
            {
                // Only a real change notifies and resyncs, so switching mode recomputes the
                // dependent position from the one now leading.
                if (this.isRelative != value)
                {
                    this.isRelative = value;
                    this.NotifyPropertyChanged("IsRelative");
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Method for getting or setting onMember.
        /// </summary>
        public bool OnMember
        {
            get
            {
                return this.onMember;
            }

            set
            {
                if (this.onMember != value)
                {
                    this.onMember = value;
                    this.NotifyPropertyChanged("OnMember");
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Method for getting or setting Member.
        /// </summary>
        public StructModel.Structure.IMember1D Member
        {
            get
            {
                return this.member;
            }

            set
            {
                // Changing the member only recomputes positions, and it raises no notification for
                // Member itself.
                if (this.member != value)
                {
                    this.member = value;
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Gets Members.
        /// </summary>
        public IList<StructModel.Structure.IMember1D> Members
        {
            get
            {
                return this.ActualDesignBeam.Members;
            }
        }

        /// <summary>
        /// Method for getting or setting relPosition.
        /// </summary>
        [CI.DataModel.LimitingValues(0, 1)]
        public double RelPosition
        {
            get
            {
                return this.relPosition;
            }

            set
            {
                // There is no equality check, so every assignment runs Update. In absolute mode,
                // Update calls back into this setter; the second Update then finds the value equal
                // within tolerance and stops, which ends the recursion.
                this.relPosition = value;
                this.Update();
            }
        }

        /// <summary>
        /// Method for getting or setting AbsPosition.
        /// </summary>
        [CI.DataModel.LimitingValues(CI.DataModel.ValueLimiting.Less, 0)]
        public double AbsPosition
        {
            get
            {
                return this.absPosition;
            }

            set
            {
                // In relative mode, Update rebuilds the absolute position from the relative one,
                // so a value set here is overwritten. Example: length 10, relative 0.5, setting 3
                // here ends with 5.
                this.absPosition = value;
                this.Update();
            }
        }

        /// <summary>
        /// Event PropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void Update()
        {
            // With OnMember set but no member chosen, the previous length is kept.
            if (this.OnMember)
            {
                if (this.Member != null)
                {
                    this.actualLength = this.Member.Geometry.GetLength();
                }
            }
            else
            {
                this.actualLength = this.ActualDesignBeam.Members.Sum(c => c.Geometry.GetLength());
            }

            if (this.IsRelative)
            {
                // A zero length, e.g. a beam with no members, skips all recomputation, which also
                // keeps the division below from dividing by zero.
                if (this.actualLength.IsGreater(0, 0.0000000001))
                {
                    var newAbsPosition = this.actualLength * this.relPosition;
                    // The setter raises no notification itself, so the change is announced here;
                    // the tolerance stops the setter-to-Update recursion after one round.
                    if (absPosition.IsEqual(newAbsPosition, 0.0000000001) == false)
                    {
                        this.AbsPosition = newAbsPosition;
                        this.NotifyPropertyChanged("AbsPosition");
                    }
                }
            }
            else
            {
                if (this.actualLength.IsGreater(0, 0.0000000001))
                {
                    // Clamps an absolute position beyond the end to the length, writing the field
                    // directly to avoid another Update. Example: length 10 and position 12 give 10
                    // and then a relative position of 1.
                    if (this.actualLength.IsLesser(this.absPosition, 0.0000000001))
                    {
                        this.absPosition = Math.Min(this.absPosition, this.actualLength);
                        this.NotifyPropertyChanged("AbsPosition");
                    }

                    // Example: position 2.5 on a length of 10 gives a relative position of 0.25.
                    var newRelPositon = this.absPosition / this.actualLength;
                    if (this.relPosition.IsEqual(newRelPositon, 0.0000000001) == false)
                    {
                        this.RelPosition = newRelPositon;
                        this.NotifyPropertyChanged("RelPosition");
                    }
                }
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            // Copying is not done, so listeners are read from the event field at the time of the
            // call.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }

    /// <summary>
    /// Slice genration logic.
    /// </summary>
    [Obsolete]
    internal class SliceGenerationViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SliceGenerationViewModel"/> class.
        /// </summary>
        public SliceGenerationViewModel()
        {
            // Defaults: three positions one unit apart, on ends and middle, relative along the
            // whole beam, keeping existing slices. The class does not implement change
            // notification, so a bound view will not see values changed in code after binding.
            this.OnMember = false;
            this.IsRelative = true;
            this.PositionsNumber = 3;
            this.PositionsDistance = 1;
            this.OnEnds = true;
            this.OnMiddle = true;
            this.OnQuarter = false;
            this.DeleteCurrent = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether on member.
        /// </summary>
        public bool OnMember { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether relataive.
        /// </summary>
        public bool IsRelative { get; set; }

        /// <summary>
        /// Gets or sets a value for position number.
        /// </summary>
        public int PositionsNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether delete current.
        /// </summary>
        public bool DeleteCurrent { get; set; }

        /// <summary>
        /// Gets or sets a value for positions distance.
        /// </summary>
        public double PositionsDistance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether on ends.
        /// </summary>
        public bool OnEnds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether on middle.
        /// </summary>
        public bool OnMiddle { get; set; }

        /// <summary>
        /// Gets or sets a value on quater.
        /// </summary>
        public bool OnQuarter { get; set; }
    }
    #endregion
}
