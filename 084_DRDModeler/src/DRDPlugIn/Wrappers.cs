/*
 * Wraps plug-in data objects so they can be bound and have their changes recorded, and adds a WPF
 * enum-to-visibility converter and a report host control. The two DiWrapper subclasses pass each
 * property through to the wrapped instance in myValue and call SavePropertyChange after every
 * write. They take identity and copying from the wrapped type's Id field and its Copy method.
 * CheckSetupDataWr holds no wrapped field of its own and reads and writes every property by a name
 * string through the GetProperty and SetProperty methods of UrClientComplex. The converter
 * compares a bound enum value with the binding parameter, and MainReportControl forwards print,
 * preview and save requests to its html control and disposes that control once.
 */
using System;

namespace DRDModeler.DRDPlugIn
{
  #region DRDPlugIn.CheckSettingWr

/// <summary>
/// Exposes check flags, each paired with a limit value. Every setter writes the wrapped object and
/// then calls SavePropertyChange, so changes made on the wrapped object directly bypass that call.
/// </summary>
public class CheckSettingWr: SyneLin.Common.DiWrapper<CheckSetting>
  {
    /// <summary>
    /// Unity uses the constructor marked with this attribute when it resolves the wrapper, and the
    /// container is handed on to the base class.
    /// </summary>
    [Unity.InjectionConstructorAttribute]
    public CheckSettingWr(Unity.IUnityContainer unity)
                        : base(unity)
    { }
    
    public bool WstCheck
    {
      get { return myValue.WstCheck; }
      // The value is stored before SavePropertyChange runs, so that call already sees the new
      // value; the other setters keep the same order.
      set { myValue.WstCheck = value; SavePropertyChange(); }
    }
        
    public double WstLimit
    {
      get { return myValue.WstLimit; }
      set { myValue.WstLimit = value; SavePropertyChange(); }
    }
        
    public bool WltCheck
    {
      get { return myValue.WltCheck; }
      set { myValue.WltCheck = value; SavePropertyChange(); }
    }
        
    public double WltLimit
    {
      get { return myValue.WltLimit; }
      set { myValue.WltLimit = value; SavePropertyChange(); }
    }
        
    public bool TotalDeflectionCheck
    {
      get { return myValue.TotalDeflectionCheck; }
      set { myValue.TotalDeflectionCheck = value; SavePropertyChange(); }
    }
        
    public double TotalDeflectionLimit
    {
      get { return myValue.TotalDeflectionLimit; }
      set { myValue.TotalDeflectionLimit = value; SavePropertyChange(); }
    }
        
    public bool IncrementDeflectionCheck
    {
      get { return myValue.IncrementDeflectionCheck; }
      set { myValue.IncrementDeflectionCheck = value; SavePropertyChange(); }
    }
        
    public double IncrementDeflectionLimit
    {
      get { return myValue.IncrementDeflectionLimit; }
      set { myValue.IncrementDeflectionLimit = value; SavePropertyChange(); }
    }
        
    /// <summary>
    /// Identity is read straight from the wrapped object's Id field.
    /// </summary>
    public override int GetID(CheckSetting from)
    {
      return from.Id;
    }

    /// <summary>
    /// Overwrites the target's Id with no range or duplicate check.
    /// </summary>
    public override void SetID(CheckSetting to, int id)
    {
      to.Id = id;
    }
    
    /// <summary>
    /// Empty because the wrapper keeps no temporary state beyond the wrapped object.
    /// </summary>
    protected override void ClearTempData()
    {
    }

    /// <summary>
    /// The direction is set by the call on the target: to receives the values of from, and from is
    /// left unchanged.
    /// </summary>
    public override void Copy(CheckSetting from, CheckSetting to)
    {
      to.Copy(from);
    }          
}
#endregion // CheckSettingWr
#region DRDPlugIn.CheckSetupDataWr

/// <summary>
/// Each accessor passes its own name as a string literal, and that literal is the only link between
/// the accessor and the value the base class handles, so a renamed property must have its literal
/// renamed to match. The generic argument must also match the property type.
/// </summary>
public class CheckSetupDataWr : SyneLin.Common.UrClientComplex<CheckSetupData>
  {
    /// <summary>
    /// The client kind is fixed to UrClientType.CheckSetup, and no container is injected, unlike
    /// the DiWrapper subclasses here.
    /// </summary>
    public CheckSetupDataWr()
           : base(SyneLin.Common.UrClientType.CheckSetup)
    { }
    
    public CheckSetupData.TypeTable SelectedTable
    {
      get { return GetProperty<CheckSetupData.TypeTable>("SelectedTable"); }
      set { SetProperty<CheckSetupData.TypeTable>("SelectedTable", value); }
    }
        
    public int ActualItemTable
    {
      get { return GetProperty<int>("ActualItemTable"); }
      set { SetProperty<int>("ActualItemTable", value); }
    }
        
    public CheckSetupData.ItemTableType ActualItemTableType
    {
      get { return GetProperty<CheckSetupData.ItemTableType>("ActualItemTableType"); }
      set { SetProperty<CheckSetupData.ItemTableType>("ActualItemTableType", value); }
    }
        
    public int ActualItemSecondTable
    {
      get { return GetProperty<int>("ActualItemSecondTable"); }
      set { SetProperty<int>("ActualItemSecondTable", value); }
    }
        
    public CaseCaseSelectType CurrentExtremCaseItemData
    {
      get { return GetProperty<CaseCaseSelectType>("CurrentExtremCaseItemData"); }
      set { SetProperty<CaseCaseSelectType>("CurrentExtremCaseItemData", value); }
    }
        
    public int ActualIdLoadCase
    {
      get { return GetProperty<int>("ActualIdLoadCase"); }
      set { SetProperty<int>("ActualIdLoadCase", value); }
    }
        
    public int ActualIncrementIndex
    {
      get { return GetProperty<int>("ActualIncrementIndex"); }
      set { SetProperty<int>("ActualIncrementIndex", value); }
    }
        
    public double LowerLimitSatisfyCheck
    {
      get { return GetProperty<double>("LowerLimitSatisfyCheck"); }
      set { SetProperty<double>("LowerLimitSatisfyCheck", value); }
    }
        
    public int ActualDetailResultConcrete
    {
      get { return GetProperty<int>("ActualDetailResultConcrete"); }
      set { SetProperty<int>("ActualDetailResultConcrete", value); }
    }
        
    public int ActualDetailResultConcreteType
    {
      get { return GetProperty<int>("ActualDetailResultConcreteType"); }
      set { SetProperty<int>("ActualDetailResultConcreteType", value); }
    }
        
    public int ActualDetailResultReinforcement
    {
      get { return GetProperty<int>("ActualDetailResultReinforcement"); }
      set { SetProperty<int>("ActualDetailResultReinforcement", value); }
    }
        
    public int ActualDetailResultTendon
    {
      get { return GetProperty<int>("ActualDetailResultTendon"); }
      set { SetProperty<int>("ActualDetailResultTendon", value); }
    }
        
    public int ActualDetailResultReinforcementType
    {
      get { return GetProperty<int>("ActualDetailResultReinforcementType"); }
      set { SetProperty<int>("ActualDetailResultReinforcementType", value); }
    }
        
    public int ActualDetailResultTendonType
    {
      get { return GetProperty<int>("ActualDetailResultTendonType"); }
      set { SetProperty<int>("ActualDetailResultTendonType", value); }
    }
        
    public double LimitPressureValue
    {
      get { return GetProperty<double>("LimitPressureValue"); }
      set { SetProperty<double>("LimitPressureValue", value); }
    }
        
    public double LimitTensionValue
    {
      get { return GetProperty<double>("LimitTensionValue"); }
      set { SetProperty<double>("LimitTensionValue", value); }
    }
        
    /// <summary>
    /// The enum type comes from ReinforSetupData, not CheckSetupData, so the same presentation
    /// values are shared with that setup.
    /// </summary>
    public ReinforSetupData.DesignPresentationType StrutAndTieResultType
    {
      get { return GetProperty<ReinforSetupData.DesignPresentationType>("StrutAndTieResultType"); }
      set { SetProperty<ReinforSetupData.DesignPresentationType>("StrutAndTieResultType", value); }
    }
        
    public double StrutAndTieConcreteScale
    {
      get { return GetProperty<double>("StrutAndTieConcreteScale"); }
      set { SetProperty<double>("StrutAndTieConcreteScale", value); }
    }
        
    public double StrutAndTieReinforcementScale
    {
      get { return GetProperty<double>("StrutAndTieReinforcementScale"); }
      set { SetProperty<double>("StrutAndTieReinforcementScale", value); }
    }
        
    public double CrackWidthLimitTension
    {
      get { return GetProperty<double>("CrackWidthLimitTension"); }
      set { SetProperty<double>("CrackWidthLimitTension", value); }
    }
        
    public double ReinforcementResultScale
    {
      get { return GetProperty<double>("ReinforcementResultScale"); }
      set { SetProperty<double>("ReinforcementResultScale", value); }
    }
        
    public double ConcreteDirectionsScale
    {
      get { return GetProperty<double>("ConcreteDirectionsScale"); }
      set { SetProperty<double>("ConcreteDirectionsScale", value); }
    }
        
    public bool LineSupportResultant
    {
      get { return GetProperty<bool>("LineSupportResultant"); }
      set { SetProperty<bool>("LineSupportResultant", value); }
    }
        
    public bool DrawSectionResults
    {
      get { return GetProperty<bool>("DrawSectionResults"); }
      set { SetProperty<bool>("DrawSectionResults", value); }
    }
        
    public double SectionResultsScale
    {
      get { return GetProperty<double>("SectionResultsScale"); }
      set { SetProperty<double>("SectionResultsScale", value); }
    }
        
    /// <summary>
    /// The label type comes from the DRDesignPresenter namespace rather than from this plug-in.
    /// </summary>
    public SyneLin.DRDesignPresenter.TypeLabel SectionResultsTypeLabel
    {
      get { return GetProperty<SyneLin.DRDesignPresenter.TypeLabel>("SectionResultsTypeLabel"); }
      set { SetProperty<SyneLin.DRDesignPresenter.TypeLabel>("SectionResultsTypeLabel", value); }
    }
        
    public int ActualDetailResultULS
    {
      get { return GetProperty<int>("ActualDetailResultULS"); }
      set { SetProperty<int>("ActualDetailResultULS", value); }
    }
        
    public int ActualDetailResultSLS
    {
      get { return GetProperty<int>("ActualDetailResultSLS"); }
      set { SetProperty<int>("ActualDetailResultSLS", value); }
    }
        
    public LabelValueType ResultLabelExtreme
    {
      get { return GetProperty<LabelValueType>("ResultLabelExtreme"); }
      set { SetProperty<LabelValueType>("ResultLabelExtreme", value); }
    }
        
    public LabelValueType ResultTableExtreme
    {
      get { return GetProperty<LabelValueType>("ResultTableExtreme"); }
      set { SetProperty<LabelValueType>("ResultTableExtreme", value); }
    }
        
    /// <summary>
    /// The property has the same name as its enum type, and C# still resolves SLSModelType as the
    /// type inside the generic argument and the return type.
    /// </summary>
    public SLSModelType SLSModelType
    {
      get { return GetProperty<SLSModelType>("SLSModelType"); }
      set { SetProperty<SLSModelType>("SLSModelType", value); }
    }
        
    /// <summary>
    /// Named like its type in the same way as SLSModelType, and the type name keeps its spelling.
    /// </summary>
    public ArcLengthIncremetType ArcLengthIncremetType
    {
      get { return GetProperty<ArcLengthIncremetType>("ArcLengthIncremetType"); }
      set { SetProperty<ArcLengthIncremetType>("ArcLengthIncremetType", value); }
    }
        
    public bool DrawReinfStressAboveYeild
    {
      get { return GetProperty<bool>("DrawReinfStressAboveYeild"); }
      set { SetProperty<bool>("DrawReinfStressAboveYeild", value); }
    }
        
    public bool DrawBondStressAboveLimit
    {
      get { return GetProperty<bool>("DrawBondStressAboveLimit"); }
      set { SetProperty<bool>("DrawBondStressAboveLimit", value); }
    }
        
  }
#endregion // CheckSetupDataWr
#region DRDPlugIn.SectionResultSettingsWr

  /// <summary>
  /// Holds two coordinates and two vector components as separate doubles. Each is written and saved
  /// on its own, so changing all four values calls SavePropertyChange four times.
  /// </summary>
  public class SectionResultSettingsWr: SyneLin.Common.DiWrapper<SectionResultSettings>
  {
    [Unity.InjectionConstructorAttribute]
    public SectionResultSettingsWr(Unity.IUnityContainer unity)
                        : base(unity)
    { }
    
    public double BeginX
    {
      get { return myValue.BeginX; }
      set { myValue.BeginX = value; SavePropertyChange(); }
    }
        
    public double BeginY
    {
      get { return myValue.BeginY; }
      set { myValue.BeginY = value; SavePropertyChange(); }
    }
        
    public double VectorX
    {
      get { return myValue.VectorX; }
      set { myValue.VectorX = value; SavePropertyChange(); }
    }
        
    public double VectorY
    {
      get { return myValue.VectorY; }
      set { myValue.VectorY = value; SavePropertyChange(); }
    }
        
    public override int GetID(SectionResultSettings from)
    {
      return from.Id;
    }

    public override void SetID(SectionResultSettings to, int id)
    {
      to.Id = id;
    }
    
    protected override void ClearTempData()
    {
    }

    /// <summary>
    /// As in CheckSettingWr, the target takes the source's values through its own Copy method.
    /// </summary>
    public override void Copy(SectionResultSettings from, SectionResultSettings to)
    {
      to.Copy(from);
    }          
}
#endregion // SectionResultSettingsWr
#region DRDPlugIn.EnumToVisibilityConverter

/// <summary>
/// Declares a one-way conversion from an enum to Visibility for binding tools.
/// </summary>
[System.Windows.Data.ValueConversion(typeof(Enum), typeof(System.Windows.Visibility))]
public class EnumToVisibilityConverter: System.Windows.Data.IValueConverter
 {
   #region Constructors

  public EnumToVisibilityConverter()
  {
  }
  #endregion //Constructors

   #region IValueConverter Members
  /// <summary>
  /// Returns Visible only when the bound value equals the parameter; a null value always gives
  /// Collapsed.
  /// </summary>
  public object Convert(
    object value,
    Type targetType,
    object parameter,
    System.Globalization.CultureInfo culture)
  {
    bool val = false;

    // A string parameter is parsed as a member name of the value's runtime enum type. For example,
    // a value of B with the parameter "B" gives Visible, and the parameter "A" gives Collapsed.
    // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not in the
    // type, or when the value is not an enum.
    if (parameter is String)
      {
       // The null check comes first and short-circuits, so Enum.Parse never runs on a null value.
       val = value != null && value.Equals(Enum.Parse(value.GetType(), (String)parameter));
      }
    else
      {
       // Any other parameter is compared with Equals. A boxed enum only equals a parameter of the
       // same enum type, so an int such as 1 or a null parameter gives Collapsed.
       val = value != null && value.Equals(parameter);
      }

    // Collapsed rather than Hidden, so a hidden element also gives up its layout space.
    return val
           ? System.Windows.Visibility.Visible
           : System.Windows.Visibility.Collapsed;
   }

   public object ConvertBack(
    object value,
    Type targetType,
    object parameter,
    System.Globalization.CultureInfo culture)
   {
    // Throws NotSupportedException on every call, so the converter works only in one-way bindings;
    // a TwoWay binding throws when it writes back.
    throw new NotSupportedException();
   }
   #endregion // IValueConverter Members
  }
  #endregion // EnumToVisibilityConverter
#region DRDPlugIn.MainReportControl
public partial class MainReportControl : System.Windows.Controls.UserControl, IDisposable {
    /// <summary>
    /// Makes sure the html control is disposed at most once, even if Dispose is called more than
    /// once.
    /// </summary>
    private bool disposed;
    
    #region Constructor
    public MainReportControl() {
      // Builds the XAML content, which includes htmlControl; the three Show methods depend on that
      // field and work only before Dispose sets it to null.
      this.InitializeComponent();
    }
    #endregion // Constructor

    public void ShowPrintPreviewDialog(){
      htmlControl.ShowPrintPreviewDialog();
     
    }
    public void ShowPrintDialog(){
      htmlControl.ShowPrintDialog();
    }
    
    public void ShowSaveAsDialog() {
      htmlControl.ShowSaveAsDialog(string.Empty);
    }
    
    public void Dispose() {
      this.Dispose(true);
      // Tells the runtime not to finalize this object, as in the standard IDisposable pattern,
      // since resources are already released.
      GC.SuppressFinalize(this);
    }
    
    /// <summary>
    /// In the shown code, only Dispose() calls this, and it always passes true; with false, only
    /// the flag would be set.
    /// </summary>
    private void Dispose(bool disposing) {
      if(!disposed) {
        if(disposing) {
          htmlControl.Dispose();
          // Clearing the field drops the reference to the disposed control, after which calls to
          // the Show methods fail with NullReferenceException.
          htmlControl = null;
        }
        disposed = true;
      }
    }
  }
#endregion // MainReportControl
}
