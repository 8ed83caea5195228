/*
 * Presents one reinforced section as row collections for the cross-section editor: concrete and
 * steel components, a single composite entry, openings, joints and section characteristics.
 * Initialize fills the rows and subscribes to the section's component list and to each component's
 * openings list, so later edits rebuild the rows through the two CollectionChanged handlers.
 * Release detaches those handlers and must run while sectionData still holds the section that
 * Initialize attached to. The row collections are static, so every instance fills and clears the
 * same five lists, and the ICollectionView properties are the default views over them.
 * Characteristics are computed on each read, from the section's cached values and from sums over
 * bars treated as point areas.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using GALVENO.Services;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI;
using GALVENO.UI.Geometry;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.Material;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  public class CssComponentsViewModel : NotifyPropertyChangedImpl
  {
    private IReinforcedSection sectionData;

    private IConcreteMemberData memberData;

    private IProjectDataConcrete projectData;

    private IContainerStorage storage;

    private IStructuralModel structuralModel;

    /// <summary>
    /// Callback stored by Initialize and invoked by EditGeneralCss with the current shape type; its
    /// bool result is not used.
    /// </summary>
    private Func<ShapeType?, bool> editGeneralCss;

    /// <summary>
    /// When set, this value is the cover of every opening row, in place of the edge cover taken
    /// from the section's shear reinforcement covers.
    /// </summary>
    private double? openingsCover;

    /// <summary>
    /// Joint rows this instance subscribed to, kept apart from the shared jointsData so that
    /// Release detaches only its own handlers.
    /// </summary>
    private List<CssJointViewModel> ownJoints = new List<CssJointViewModel>();

    /// <summary>
    /// Static, so it is shared by all instances. Initialize and the change handlers of any instance
    /// clear and refill it.
    /// </summary>
    private static ObservableCollection<CssComponentViewModel> concreteShapesData = new ObservableCollection<CssComponentViewModel>();

    private static ObservableCollection<CssComponentViewModel> steelShapesData = new ObservableCollection<CssComponentViewModel>();

    private static ObservableCollection<CssRegions2DViewModel> compositeShapesData = new ObservableCollection<CssRegions2DViewModel>();

    private static ObservableCollection<CssOpeningViewModel> openingsData = new ObservableCollection<CssOpeningViewModel>();

    private static ObservableCollection<CssJointViewModel> jointsData = new ObservableCollection<CssJointViewModel>();

    private IMprlItemToProjectControl mprlControler;

    public bool IsInitialized
    {
      get
      {
        return this.sectionData != null;
      }
    }

    public ICollectionView ConcreteShapesData { get; private set; }

    public ICollectionView SteelShapesData { get; private set; }

    public ICollectionView CompositeShapesData { get; private set; }

    public ICollectionView OpeningsData { get; private set; }

    public ICollectionView JointsData { get; private set; }

    /// <summary>
    /// These counts read the static lists, so they report whatever the most recent Initialize or
    /// change handler of any instance put there.
    /// </summary>
    public int ConcreteShapesCount
    {
      get
      {
        return CssComponentsViewModel.concreteShapesData.Count;
      }
    }

    public int SteelShapesCount
    {
      get
      {
        return CssComponentsViewModel.steelShapesData.Count;
      }
    }

    public int OpeningsCount
    {
      get
      {
        return CssComponentsViewModel.openingsData.Count;
      }
    }

    public int JointsCount
    {
      get
      {
        return CssComponentsViewModel.jointsData.Count;
      }
    }

    public bool IsOriginInCenterOfGravity
    {
      get
      {
        return this.sectionData != null && this.sectionData.IsOriginInCenterOfGravity();
      }
    }

    /// <summary>
    /// Reads sectionData without a null check, so it needs Initialize first.
    /// IsOriginInCenterOfGravity instead returns false when there is no section.
    /// </summary>
    public bool IsGeneralCss
    {
      get
      {
        return this.sectionData.ShapeType == ShapeType.Polygon;
      }
    }

    public bool IsCompositeCss
    {
      get
      {
        ShapeType st = this.sectionData.ShapeType;
        ShapeType shapeType = st;
        // Unsigned range check: subtracting 34 and casting to uint makes any value below 34 wrap
        // to a large number, so only shape type values 34 to 56 pass. For example, 34 gives 0 and
        // 56 gives 22 (true), 57 gives 23 (false), and 33 wraps to 4294967295 (false).
        if ((uint)(shapeType - 34) <= 22u)
          return true;
        return false;
      }
    }

    /// <summary>
    /// A new dictionary is built on every read. It is null when there is no section or no cross
    /// section.
    /// </summary>
    public IDictionary<CharacteristicsType, CssCharacteristicViewModel> OriginCharacteristics
    {
      get
      {
        return this.CalculateOriginCharacteristics();
      }
    }

    public IDictionary<CharacteristicsType, CssCharacteristicViewModel> CentroidalCharacteristics
    {
      get
      {
        return this.CalculateCentroidalCharacteristics();
      }
    }

    public bool EnableEditCss { get; set; }

    public bool EnableEditGeometryCss { get; set; }

    public bool DisableWholeCtrl { get; set; }

    public CssComponentsViewModel(IMprlItemToProjectControl mprlControler)
    {
      this.mprlControler = mprlControler;
    }

    /// <summary>
    /// Raises the selection event with 0 and -1, in the argument positions where
    /// CssOpeningViewModel passes a component index and an opening index.
    /// </summary>
    public void ChangeActualComponent()
    {
      this.sectionData.CrossSection.ActualSelectedComponentEvent(0, -1);
    }

    public void Initialize(IReinforcedSection section, IConcreteMemberData member, IProjectDataConcrete project, IContainerStorage contStorage, double? openingsCover, IStructuralModel structuralModel, bool enableEditCss = true, bool enableEditGeometryCss = true, bool disableWholeCtrl = false, Func<ShapeType?, bool> editGeneralCss = null)
    {
      // Release must run before the fields are reassigned, because it finds the old handlers
      // through the previous sectionData.
      this.Release();
      this.structuralModel = structuralModel;
      this.sectionData = section;
      this.memberData = member;
      this.projectData = project;
      this.storage = contStorage;
      this.EnableEditCss = enableEditCss;
      this.EnableEditGeometryCss = enableEditGeometryCss;
      this.editGeneralCss = editGeneralCss;
      this.DisableWholeCtrl = disableWholeCtrl;
      this.openingsCover = openingsCover;
      CssComponentsViewModel.concreteShapesData.Clear();
      CssComponentsViewModel.steelShapesData.Clear();
      CssComponentsViewModel.compositeShapesData.Clear();
      CssComponentsViewModel.openingsData.Clear();
      CssComponentsViewModel.jointsData.Clear();
      int openingNumber = 0;
      // IsCompositeCss reads this.sectionData, so the assignment above must come first.
      if (!this.IsCompositeCss)
      {
        foreach (ICssComponent component in section.CrossSection.Components.Items)
        {
          CssComponentViewModel css = new CssComponentViewModel(component, memberData, projectData, contStorage, mprlControler)
          {
            EnableEditCss = enableEditCss,
            EnableEditGeometryCss = enableEditGeometryCss
          };
          // A component whose attribute is neither Concrete nor Steel gets no row.
          if (component.Attribute == MaterialAttribute.Concrete)
            CssComponentsViewModel.concreteShapesData.Add(css);
          else if (component.Attribute == MaterialAttribute.Steel)
            CssComponentsViewModel.steelShapesData.Add(css);
          // Openings are listed only for Product shapes. openingNumber keeps counting across
          // components, so two openings in the first component and one in the second are named O1,
          // O2 and O3.
          if (section.ShapeType == ShapeType.Product)
          {
            // The cover is re-chosen for each component by the same rule that
            // OpeningsData_CollectionChanged uses for each opening.
            double openingCover = openingsCover.HasValue ? openingsCover.Value : section.ShearReinf.Covers.GetCssEdgeCover();
            foreach (IPolyLine2D opening in component.Geometry.Openings)
            {
              ++openingNumber;
              CssOpeningViewModel cssOpeningViewModel = new CssOpeningViewModel(section.CrossSection, opening, openingNumber, openingCover);
              CssComponentsViewModel.openingsData.Add(cssOpeningViewModel);
            }
          }
        }
      }
      else
      {
        // A composite section gets one row for the whole section instead of one row per component,
        // and it lists no openings.
        CssRegions2DViewModel item = new CssRegions2DViewModel(section, mprlControler)
        {
          EnableEditCss = enableEditCss,
          EnableEditGeometryCss = enableEditGeometryCss
        };
        CssComponentsViewModel.compositeShapesData.Add(item);
      }
      // A null or empty joint list leaves the joint rows empty.
      if (section.CrossSection.Joints != null && section.CrossSection.Joints.Any())
      {
        foreach (ICssJoint joint in section.CrossSection.Joints)
        {
          CssJointViewModel css = new CssJointViewModel(section.CrossSection, joint);
          // Each joint row's PropertyChanged is forwarded under the name "Joints". The row is also
          // kept in ownJoints so that Release can detach this handler.
          css.PropertyChanged += new PropertyChangedEventHandler(this.JointPropertyChanged);
          CssComponentsViewModel.jointsData.Add(css);
          this.ownJoints.Add(css);
        }
      }
      // The views are taken after the lists are filled. The handlers call Refresh on these views
      // after they refill the lists.
      this.ConcreteShapesData = CollectionViewSource.GetDefaultView(concreteShapesData);
      this.SteelShapesData = CollectionViewSource.GetDefaultView(steelShapesData);
      this.OpeningsData = CollectionViewSource.GetDefaultView(openingsData);
      this.CompositeShapesData = CollectionViewSource.GetDefaultView(compositeShapesData);
      this.JointsData = CollectionViewSource.GetDefaultView(jointsData);
      ((INotifyCollectionChanged) section.CrossSection.Components.Items).CollectionChanged += new NotifyCollectionChangedEventHandler(this.ShapesData_CollectionChanged);
      // This attaches the openings handler only to the components present now.
      // ShapesData_CollectionChanged moves it as components are added or removed later.
      foreach (ICssComponent component in section.CrossSection.Components.Items)
        ((INotifyCollectionChanged) component.Geometry.Openings).CollectionChanged += new NotifyCollectionChangedEventHandler(this.OpeningsData_CollectionChanged);
    }

    /// <summary>
    /// Detaches in the reverse direction of Initialize, using the stored sectionData, which is set
    /// to null only at the end. It leaves the static row lists filled; the next Initialize clears
    /// them.
    /// </summary>
    public void Release()
    {
      if (this.sectionData != null)
      {
        ((INotifyCollectionChanged) this.sectionData.CrossSection.Components.Items).CollectionChanged -= new NotifyCollectionChangedEventHandler(this.ShapesData_CollectionChanged);
        foreach (ICssComponent component in this.sectionData.CrossSection.Components.Items)
          ((INotifyCollectionChanged) component.Geometry.Openings).CollectionChanged -= new NotifyCollectionChangedEventHandler(this.OpeningsData_CollectionChanged);
      }
      // Joint handlers are detached from the joint rows this instance created, which stay
      // reachable even after the shared list is cleared.
      if (CssComponentsViewModel.jointsData != null)
      {
        foreach (CssJointViewModel joint in this.ownJoints)
          joint.PropertyChanged -= new PropertyChangedEventHandler(this.JointPropertyChanged);
        this.ownJoints.Clear();
      }
      this.sectionData = null;
      this.memberData = null;
      this.projectData = null;
      this.storage = null;
    }

    internal void EditGeneralCss()
    {
      this.editGeneralCss(new ShapeType?(this.sectionData.ShapeType));
    }

    /// <summary>
    /// Collects characteristics about the section's own origin. The Css entry always comes first
    /// and decides whether any result exists. Each other entry is added only when its source
    /// returns a value, so a section with no tendons has no Tendons key.
    /// </summary>
    private IDictionary<CharacteristicsType, CssCharacteristicViewModel> CalculateOriginCharacteristics()
    {
      CssCharacteristicViewModel cssCharacteristics = this.CssCharacteristics;
      if (cssCharacteristics == null)
        return null;
      Dictionary<CharacteristicsType, CssCharacteristicViewModel> data = new Dictionary<CharacteristicsType, CssCharacteristicViewModel>() { 
        {
          CharacteristicsType.Css,
          cssCharacteristics
        }
      };
      CssCharacteristicViewModel weakenedCssCharacteristics = this.WeakenedCssCharacteristics;
      if (weakenedCssCharacteristics != null)
        data.Add(CharacteristicsType.WeakenedCss, weakenedCssCharacteristics);
      CssCharacteristicViewModel reinforcementCharacteristics = this.ReinforcementCharacteristics;
      if (reinforcementCharacteristics != null)
        data.Add(CharacteristicsType.Reinforcement, reinforcementCharacteristics);
      CssCharacteristicViewModel tendonsCharacteristics = this.TendonsCharacteristics;
      if (tendonsCharacteristics != null)
        data.Add(CharacteristicsType.Tendons, tendonsCharacteristics);
      CssCharacteristicViewModel ductsCharacteristics = this.DuctsCharacteristics;
      if (ductsCharacteristics != null)
        data.Add(CharacteristicsType.Ducts, ductsCharacteristics);
      return data;
    }

    /// <summary>
    /// Moves every set of characteristics to the centroid of the whole section by shifting it by
    /// minus the section's centroid coordinates. For example, Cgx = 0.2 and X1 = -0.1 give shiftX =
    /// -0.2 and a new X1 of -0.3, and the centroid lands at 0.
    /// </summary>
    private IDictionary<CharacteristicsType, CssCharacteristicViewModel> CalculateCentroidalCharacteristics()
    {
      CssCharacteristicViewModel cssCharacteristics = this.CssCharacteristics;
      if (cssCharacteristics == null)
        return null;
      Dictionary<CharacteristicsType, CssCharacteristicViewModel> data = new Dictionary<CharacteristicsType, CssCharacteristicViewModel>();
      double shiftX = -cssCharacteristics.Cgx;
      double shiftY = -cssCharacteristics.Cgy;
      Characteristics characteristics = CharacteristicsHelper.Transform((Characteristics) cssCharacteristics.Characteristics, shiftX, shiftY, 0.0);
      // Only the Css entry carries bounds. X1 to Y2 are read with .Value, which throws
      // InvalidOperationException for an empty nullable.
      data.Add(CharacteristicsType.Css, new CssCharacteristicViewModel(characteristics, cssCharacteristics.X1.Value + shiftX, cssCharacteristics.X2.Value + shiftX, cssCharacteristics.Y1.Value + shiftY, cssCharacteristics.Y2.Value + shiftY));
      CssCharacteristicViewModel weakenedCssCharacteristics = this.WeakenedCssCharacteristics;
      if (weakenedCssCharacteristics != null)
      {
        // Every other entry is shifted by the section's centroid, not by its own, so all entries
        // share one axis system. These entries are built without bounds.
        Characteristics weakCharact = CharacteristicsHelper.Transform((Characteristics) weakenedCssCharacteristics.Characteristics, shiftX, shiftY, 0.0);
        data.Add(CharacteristicsType.WeakenedCss, new CssCharacteristicViewModel(weakCharact));
      }
      CssCharacteristicViewModel reinforcementCharacteristics = this.ReinforcementCharacteristics;
      if (reinforcementCharacteristics != null)
      {
        Characteristics reinfCharact = CharacteristicsHelper.Transform((Characteristics) reinforcementCharacteristics.Characteristics, shiftX, shiftY, 0.0);
        data.Add(CharacteristicsType.Reinforcement, new CssCharacteristicViewModel(reinfCharact));
      }
      CssCharacteristicViewModel tendonsCharacteristics = this.TendonsCharacteristics;
      if (tendonsCharacteristics != null)
      {
        Characteristics tendCharact = CharacteristicsHelper.Transform((Characteristics) tendonsCharacteristics.Characteristics, shiftX, shiftY, 0.0);
        data.Add(CharacteristicsType.Tendons, new CssCharacteristicViewModel(tendCharact));
      }
      CssCharacteristicViewModel ductsCharacteristics = this.DuctsCharacteristics;
      if (ductsCharacteristics != null)
      {
        Characteristics ductCharact = CharacteristicsHelper.Transform((Characteristics) ductsCharacteristics.Characteristics, shiftX, shiftY, 0.0);
        data.Add(CharacteristicsType.Ducts, new CssCharacteristicViewModel(ductCharact));
      }
      return data;
    }

    private void JointPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.ForwardPropertyChanged("Joints", sender, e);
    }

    /// <summary>
    /// Reads the cross section's cached characteristics. A zero area triggers setting
    /// RecalcCharacteristic and reading CssCharact again before the value is wrapped together with
    /// the section bounds.
    /// </summary>
    private CssCharacteristicViewModel CssCharacteristics
    {
      get
      {
        if (this.sectionData == null || this.sectionData.CrossSection == null)
          return null;
        ICssCharacteristics cache = this.sectionData.CrossSection.CssCharact;
        if (cache.A == 0.0)
        {
          this.sectionData.CrossSection.RecalcCharacteristic = true;
          cache = this.sectionData.CrossSection.CssCharact;
        }
        return new CssCharacteristicViewModel(cache, this.sectionData.CrossSection.Bounds);
      }
    }

    /// <summary>
    /// Section characteristics minus those of the duct bars inside the section. It is null when
    /// there is no section or no duct bar inside, and the WeakenedCss key is then omitted.
    /// </summary>
    private CssCharacteristicViewModel WeakenedCssCharacteristics
    {
      get
      {
        CssCharacteristicViewModel cssCharacteristics = this.CssCharacteristics;
        if (cssCharacteristics == null)
          return null;
        CssCharacteristicViewModel tendonsCharacteristics = this.DuctsCharacteristics;
        if (tendonsCharacteristics == null)
          return null;
        Characteristics weakCharact = new Characteristics();
        weakCharact.Add((Characteristics) cssCharacteristics.Characteristics);
        weakCharact.Subtract((Characteristics) tendonsCharacteristics.Characteristics);
        return new CssCharacteristicViewModel(weakCharact);
      }
    }

    /// <summary>
    /// Treats each bar as a point area at its centre. It sums the area, the first moments x·As and
    /// y·As, and the second moments x²·As, y²·As and x·y·As about the origin over all groups. A bar
    /// with As = 2 at (3, 4) adds A 2, Sy 6, Sx 8, Iy 18, Ix 32 and Ixy 24. The result is null when
    /// no group has a bar.
    /// </summary>
    private CssCharacteristicViewModel ReinforcementCharacteristics
    {
      get
      {
        Characteristics characteristics = new Characteristics();
        bool flag = false;
        foreach (IReinfBarsGroupBase group in this.sectionData.LongReinf.Groups)
        {
          foreach (IReinfBarBase bar in group.Bars)
          {
            characteristics.Add(new Characteristics()
            {
              A = bar.As,
              Sy = bar.CentrePoint.X * bar.As,
              Sx = bar.CentrePoint.Y * bar.As,
              Iy = bar.CentrePoint.X * bar.CentrePoint.X * bar.As,
              Ix = bar.CentrePoint.Y * bar.CentrePoint.Y * bar.As,
              Ixy = bar.CentrePoint.X * bar.CentrePoint.Y * bar.As
            });
            flag = true;
          }
        }
        if (!flag)
          return null;
        return new CssCharacteristicViewModel(characteristics);
      }
    }

    /// <summary>
    /// The same point-area sum as ReinforcementCharacteristics, over the bars of the tendon layers.
    /// It is null when there are no tendon bars.
    /// </summary>
    private CssCharacteristicViewModel TendonsCharacteristics
    {
      get
      {
        Characteristics characteristics = new Characteristics();
        bool flag = false;
        foreach (IReinfBarsGroupBase tendonLayer in this.sectionData.TendonLayers)
        {
          foreach (IReinfBarBase bar in tendonLayer.Bars)
          {
            characteristics.Add(new Characteristics()
            {
              A = bar.As,
              Sy = bar.CentrePoint.X * bar.As,
              Sx = bar.CentrePoint.Y * bar.As,
              Iy = bar.CentrePoint.X * bar.CentrePoint.X * bar.As,
              Ix = bar.CentrePoint.Y * bar.CentrePoint.Y * bar.As,
              Ixy = bar.CentrePoint.X * bar.CentrePoint.Y * bar.As
            });
            flag = true;
          }
        }
        if (!flag)
          return null;
        return new CssCharacteristicViewModel(characteristics);
      }
    }

    /// <summary>
    /// The same sum over the bars of the duct layers, counting only bars for which
    /// BarInsideCrossSection returns a value. Ducts outside the section add nothing, and if every
    /// duct is outside the result is null.
    /// </summary>
    private CssCharacteristicViewModel DuctsCharacteristics
    {
      get
      {
        Characteristics characteristics = new Characteristics();
        bool flag = false;
        foreach (IReinfBarsGroupBase tendonDuctLayer in this.sectionData.TendonDuctLayers)
        {
          foreach (IReinfBarBase b in tendonDuctLayer.Bars)
          {
            if (this.sectionData.BarInsideCrossSection(b).HasValue)
            {
              characteristics.Add(new Characteristics()
              {
                A = b.As,
                Sy = b.CentrePoint.X * b.As,
                Sx = b.CentrePoint.Y * b.As,
                Iy = b.CentrePoint.X * b.CentrePoint.X * b.As,
                Ix = b.CentrePoint.Y * b.CentrePoint.Y * b.As,
                Ixy = b.CentrePoint.X * b.CentrePoint.Y * b.As
              });
              flag = true;
            }
          }
        }
        if (!flag)
          return null;
        return new CssCharacteristicViewModel(characteristics);
      }
    }

    /// <summary>
    /// Keeps the openings subscription in step with the component list. It then rebuilds the shape
    /// rows from the whole list instead of applying the single change. For a composite section it
    /// builds a new regions row from the current first two components.
    /// </summary>
    private void ShapesData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.OldItems != null)
      {
        foreach (ICssComponent component in e.OldItems)
          ((INotifyCollectionChanged) component.Geometry.Openings).CollectionChanged -= new NotifyCollectionChangedEventHandler(this.OpeningsData_CollectionChanged);
      }
      if (e.NewItems != null)
      {
        foreach (ICssComponent component in e.NewItems)
          ((INotifyCollectionChanged) component.Geometry.Openings).CollectionChanged += new NotifyCollectionChangedEventHandler(this.OpeningsData_CollectionChanged);
      }
      if (this.IsCompositeCss)
      {
        CssComponentsViewModel.compositeShapesData.Clear();
        CssComponentsViewModel.compositeShapesData.Add(new CssRegions2DViewModel(this.sectionData, this.mprlControler)
        {
          EnableEditCss = this.EnableEditCss,
          EnableEditGeometryCss = this.EnableEditGeometryCss
        });
        this.CompositeShapesData.Refresh();
        return;
      }
      CssComponentsViewModel.concreteShapesData.Clear();
      CssComponentsViewModel.steelShapesData.Clear();
      // sender is the component list subscribed in Initialize. The openings rows are not touched
      // here; only OpeningsData_CollectionChanged rebuilds them.
      foreach (ICssComponent component in sender as IList<ICssComponent>)
      {
        CssComponentViewModel css = new CssComponentViewModel(component, this.memberData, this.projectData, this.storage, this.mprlControler);
        if (component.Attribute == MaterialAttribute.Concrete)
          CssComponentsViewModel.concreteShapesData.Add(css);
        else if (component.Attribute == MaterialAttribute.Steel)
          CssComponentsViewModel.steelShapesData.Add(css);
      }
      // Refresh makes the default views re-read the cleared and refilled lists.
      this.ConcreteShapesData.Refresh();
      this.SteelShapesData.Refresh();
    }

    private void OpeningsData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Rebuilds openings from all components of the section, numbered across components as in
      // Initialize.
      CssComponentsViewModel.openingsData.Clear();
      int id = 0;
      foreach (ICssComponent component in this.sectionData.CrossSection.Components.Items)
      {
        foreach (IPolyLine2D pl in component.Geometry.Openings)
        {
          // A section that is not a Product shape leaves the openings list empty, as in
          // Initialize.
          if (this.sectionData.ShapeType == ShapeType.Product)
          {
            // The cover follows the same rule as in Initialize: openingsCover when set, otherwise
            // the edge cover of the shear reinforcement.
            double edgeCover = this.openingsCover.HasValue ? this.openingsCover.Value : this.sectionData.ShearReinf.Covers.GetCssEdgeCover();
            ++id;
            CssOpeningViewModel cssOpeningViewModel = new CssOpeningViewModel(this.sectionData.CrossSection, pl, id, edgeCover);
            CssComponentsViewModel.openingsData.Add(cssOpeningViewModel);
          }
        }
      }
      this.OpeningsData.Refresh();
    }
  }
}
