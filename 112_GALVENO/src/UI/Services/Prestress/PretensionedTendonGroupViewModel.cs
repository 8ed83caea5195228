/*
 * Presents a pretensioned tendon group to the WPF tendon grid and its detail dialog. It reads and
 * writes stressing data through ITendonCalculationData, and Fbpt and Fbpd through an optional EN
 * attribute. The constructor subscribes TendonPropertyChanged to this object's own notifications.
 * That handler forwards each property name to the tendon group and commits the structural model
 * when the name is null. Length, areas, anchorage force and the equivalent load in the current
 * section are computed on every get, from the group and from the main view model reached through
 * Parent. GetPretensionedTendonAttribute creates or removes the EN attribute to follow the
 * anchorage-strength visibility, so even reading Fbpt or Fbpd can modify the tendon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Graph2D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.TendonDesignerProject.Converter;
using GALVENO.Prestress.TendonDesignerProject.Data;
using CI.ProjectData;
using GALVENO.Services.Prestress;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress;
using GALVENO.UI.Common;
using GALVENO.UI.Drawing.ModelAdapter3D;
using GALVENO.UI.Drawing.Selection;
using GALVENO.UI.Drawing.VisualElementsDrawning;
using GALVENO.UI.Drawing.VisualElementsIO;
using GALVENO.UI.Drawing.VisualElementsManager;
using GALVENO.UI.Services.Cracks;
using GALVENO.UI.Services.Prestress.Properties;
using Unity;
using Point = GALVENO.Graph2D.Point;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Inherits Tendon, Parent, StructuralModel, LoadCase and SourceGeometry from TendonViewModel
	/// and overrides its notification, geometry-check and load-case hooks for the pretensioned
	/// case.
	/// </summary>
	public class PretensionedTendonGroupViewModel : TendonViewModel
	{
		#region Properties
    public PretensionedTendonGroupViewModel(IStructuralModel structuralModel, IPretensionedTendonGroup tendonGroup, IModeler modeler, IMprlItemToProjectControl mprlControler)
      :base(structuralModel, tendonGroup, modeler, mprlControler)
    {
      // Listens to its own PropertyChanged so notifications raised here reach the tendon group;
      // Release removes this handler again.
      PropertyChanged += TendonPropertyChanged;
      // The command parameter selects the action, and only the string "Detail" is acted on.
      TendonVMCommand = new Prism.Commands.DelegateCommand<object>(ExecuteTendonVMCommand);
    }
    public Prism.Commands.DelegateCommand<object> TendonVMCommand { get; set; }

    public IPretensionedTendonGroup TendonGroup
    {
      // Gives null when the base Tendon is not a pretensioned group; the setter writes the base
      // Tendon, so both properties refer to the same object.
      get {return Tendon as IPretensionedTendonGroup; }
      internal set {Tendon = value;}
    }
	
    public IStressingProcedureType StressingProcedure
    {
      get { return (TendonGroup as ITendonCalculationData).StressingProcedure; }
      set {
            // Assigns and refreshes only on a real change, so rebinding the current procedure
            // raises no notifications.
            if (TendonGroup != null && (TendonGroup as ITendonCalculationData).StressingProcedure != value)
            {
              (TendonGroup as ITendonCalculationData).StressingProcedure = value;
              RefreshTendonCheck();
            }}
    }
	
    public IList<ValueDescriptionPair> StressingProcedureTypeList
    {
      get
      {
        IList<ValueDescriptionPair> list = new List<ValueDescriptionPair>();
        // Offers only the procedures in the model's container whose Type is Prestensioning, each
        // paired with its localized text for a selection list.
        foreach (IStressingProcedureType st in StructuralModel.ContainerStorage.GetContainer<IStressingProcedureType>().GetElements().Values.Where(pt => pt.Type == ProcedureType.Prestensioning))
        {
          list.Add(new ValueDescriptionPair(st, this.GetDescriptionStressingProcedureType(st.Type)));
        }
        return list;
      }
    }

    /// <summary>
    /// Gets the description text of a stressing procedure type
    /// </summary> 
    private string GetDescriptionStressingProcedureType(ProcedureType typ)
    {
      if (typ == ProcedureType.Prestensioning)
        return Resources.StressingProcedureType2;
      // Any other type gets an empty text; the list above passes only Prestensioning.
      return String.Empty;
    }
	
    public double Length
    {
      get 
      {
        // Adds up the lengths of the final-geometry polylines, e.g. 4.0 and 2.5 give 6.5; with no
        // group or geometry the result is 0.
        double len = 0;
        if (TendonGroup != null && TendonGroup.Geometry != null)
        {
          foreach (IPolyLine3D poly in TendonGroup.Geometry.FinalGeometry)
          {
            len += poly.GetLength();
          }            
        }
        return len;
      }
    }

	public double AnchorageForce
    {
      // Stress times per-tendon area times tendon count, e.g. 1400 × 0.00015 × 10 = 2.1.
      get { return AnchorageStress * TendonGroup.Area * TendonGroup.Tendons.Count(); }
    }

    public double AnchorageStress
    {
      get { return (TendonGroup as ITendonCalculationData).MaxAnchorageStress; }
    }

    public double TotalArea
    {
      // The group's Area is per tendon, so the total multiplies it by the number of tendons.
      get { return TendonGroup.Area * TendonGroup.Tendons.Count(); }
    }

    [LimitingValues(0.0,1e12)]
    public double InitialStressBegin
    {
      get { return (TendonGroup as ITendonCalculationData).InitialStressBegin; }
      set
      {
        // Skipping equal values avoids redundant refreshes; RefreshTendonCheck raises
        // InitialStressBegin again together with the values that depend on it.
        if ((TendonGroup as ITendonCalculationData).InitialStressBegin != value)
        {
          (TendonGroup as ITendonCalculationData).InitialStressBegin = value;
          OnPropertyChanged("InitialStressBegin");
          RefreshTendonCheck();
        }
      }
    }

	[LimitingValues(0.0, 1e12)]
	public double? Fbpt
    {
      get
      {
        // The lookup may create the attribute on first read or remove it when the fields are
        // hidden; null means no attribute exists.
        var att = GetPretensionedTendonAttribute();
        if (att != null)
        {
          return att.Fbpt;
        }
	    return null;
      }
      set
      {
        var att = GetPretensionedTendonAttribute();
	    // A null value is ignored rather than clearing the stored number; Modify is called on the
	    // attribute before the grid is notified.
	    if(value != null && att != null && att.Fbpt != value.Value)
		{
			att.Fbpt = value.Value;
			att.Modify();
			OnPropertyChanged("Fbpt");
		}
      }
    }
	
	
	[LimitingValues(0.0,1e12)]
	public double? Fbpd
	{
      get
      {
        var att = GetPretensionedTendonAttribute();
        if (att != null)
        {
          return att.Fbpd;
        }
	    return null;
      }
      set
      {
        var att = GetPretensionedTendonAttribute();
	  // Same rules as Fbpt: null input, a missing attribute or an unchanged value leaves
	  // everything as it is.
	  if(value != null && att != null && att.Fbpd != value.Value)
		{
			att.Fbpd = value.Value;
			att.Modify();
			OnPropertyChanged("Fbpd");
		}
      }
	}
	
    public bool AnchorageStrengthVisibility
    {
      get
      {
        // Shows the fields only for projects using EN 1992 with the Czech national annex; a
        // missing parent, main view model or project keeps them hidden.
        var proj = (Parent != null &&
                    Parent.MainViewModel != null) ? Parent.MainViewModel.Project : null;
        if (proj != null && proj.ProjectData.Code == CountryCode.EN1992)
        {
          var pdi = proj.ProjectData.CodeDependentData as IProjectDataEc;
          if (pdi != null && pdi.AnnexCode == NationalAnnexCode.Czech)
          {
            return true;
          }
        }
        return false;
      }
    }

    public bool AnchorageStrengthTendonVisibility
    {
      get
      {
        // The area test runs first, so the material type is only checked for areas up to 0.0001;
        // e.g. an area of 0.0002 passes regardless of material.
        return AnchorageStrengthVisibility && (Tendon.Area.IsGreater(0.0001) || ((Tendon.Material as IMatPrestressSteelECEN).Type ==  PrestressSteelType.FKnitting));
      }
    }
	
    /// <summary>
    /// Full refresh that also raises the geometry-dependent names, namely validity, Length and
    /// TotalArea, besides the stresses and check values.
    /// </summary>
    public override void RefreshTendonCheck()
    {
      NotifyPropertyChanged("InitialStressBegin");
      NotifyPropertyChanged("LimitTendonStress");
      NotifyPropertyChanged("CheckValue");
      NotifyPropertyChanged("ResultBeforePrestressing");
      NotifyPropertyChanged("IsGeometryValid");
      NotifyPropertyChanged("IsGeometryValidInfo");
      NotifyPropertyChanged("Length");
      NotifyPropertyChanged("AnchorageForce");
      NotifyPropertyChanged("AnchorageStress");
      NotifyPropertyChanged("TotalArea");
      NotifyPropertyChanged("AnchorageStrengthTendonVisibility");
      NotifyPropertyChanged("Fbpt");
      NotifyPropertyChanged("Fbpd");
    }

    /// <summary>
    /// Runs the base version first and omits the geometry validity, Length and TotalArea names that
    /// RefreshTendonCheck raises.
    /// </summary>
    public override void RefreshTendonCheckLite()
    {
      base.RefreshTendonCheckLite();
      NotifyPropertyChanged("InitialStressBegin");
      NotifyPropertyChanged("LimitTendonStress");
      NotifyPropertyChanged("CheckValue");
      NotifyPropertyChanged("ResultBeforePrestressing");
      NotifyPropertyChanged("AnchorageForce");
      NotifyPropertyChanged("AnchorageStress");
      NotifyPropertyChanged("AnchorageStrengthTendonVisibility");
      NotifyPropertyChanged("Fbpt");
      NotifyPropertyChanged("Fbpd");
    }
	
    public double[] EquivalentLoadInSection
    {
      get {
        // Returns null unless the whole chain from Parent to the current cross-section and the
        // tendon results is present.
        if (Parent != null && Parent.MainViewModel != null && Parent.MainViewModel.TendonResults != null && Parent.MainViewModel.DesignMembers != null && Parent.MainViewModel.DesignMembers.ActualDesignMember != null && Parent.MainViewModel.DesignMembers.ActualDesignMember.ActualCss != null)
        {
          // Looks up the results for this group with the current design member's pretensioned
          // calculation data and no anchorage stress override.
          var tr = Parent.MainViewModel.TendonResults.GetResult(TendonGroup, Parent.MainViewModel.DesignMembers.ActualDesignMember.PrestressedAttribute.GetPretensionedCalculationData((ITendon)this.Tendon, Parent.MainViewModel.Project.ConcreteSetup, Parent.MainViewModel.Project.ProjectConcreteCalcData), anchorageStress: null);
          var css = Parent.MainViewModel.DesignMembers.ActualDesignMember.ActualCss;
          double pos = css.PositionOnActualMember;
          // workaround for mechCss.PositionOnCurrentMember because the 0.0 / 1.0 returns details of the previous / next members depending on the input
          if (pos <= 0.0)
            pos += 0.000001;
          else if (pos >= 1.0)
            pos -= 0.000001;
          
          // Line and point loads are collected separately into six components (Fx, Fy, Fz, Mx, My,
          // Mz), then added index by index; e.g. a line Fz of -3 plus a point Fz of -1 gives -4 at
          // index 2.
          var loadOnL = LoadsInSection(tr.EquivalentLoad.LoadsOnLine, css.ActualMember, pos);
          var loadInP = LoadsInSection(tr.EquivalentLoad.LoadsInPoint, css.ActualMember, pos);
          for (int i = 5; i >= 0; --i)
            loadOnL[i] += loadInP[i];
          return loadOnL;
        }
        return null;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Grid refresh after the base notifications; StressingProcedure is raised here but not by
    /// either refresh method.
    /// </summary>
    public override void NotifyDataForGrid()
    {
      base.NotifyDataForGrid();
      OnPropertyChanged("InitialStressBegin");
      OnPropertyChanged("StressingProcedure");
      OnPropertyChanged("LimitTendonStress");
      OnPropertyChanged("ResultBeforePrestressing");
      OnPropertyChanged("TotalArea");
      OnPropertyChanged("AnchorageStrengthTendonVisibility");
      OnPropertyChanged("Fbpt");
      OnPropertyChanged("Fbpd");
    }

    /// <summary>
    /// The subset raised when the material changes: limit stress, results, area, and the fields
    /// whose visibility depends on the material type.
    /// </summary>
    public override void NotifyDataForGridMaterialDepended()
    {
      base.NotifyDataForGridMaterialDepended();
      OnPropertyChanged("LimitTendonStress");
      OnPropertyChanged("ResultBeforePrestressing");
      OnPropertyChanged("TotalArea");
      OnPropertyChanged("AnchorageStrengthTendonVisibility");
      OnPropertyChanged("Fbpt");
      OnPropertyChanged("Fbpd");
    }

    public override void Release()
    {
      // Detaches the handler attached in the constructor before the base cleanup runs.
      this.PropertyChanged -= TendonPropertyChanged;
      base.Release();
    }

    public override object Clone()
    {
      // MemberwiseClone shares every field with the source; the group is then replaced by
      // GetShallowCopy of the source group, and a null group stays null.
      var cl = base.MemberwiseClone() as PretensionedTendonGroupViewModel;
      if (cl.TendonGroup != null)
      {
        cl.TendonGroup = (TendonGroup as ICopyable).GetShallowCopy() as IPretensionedTendonGroup;
      }
      return cl;
    }

    private void TendonPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // A null property name signals that all properties changed, which commits the structural
      // model.
      if (e.PropertyName == null)
        this.StructuralModel.Commit();
      
      // Passes the same property name on to the sender's tendon group so listeners on the model
      // side see it.
      if (sender is PretensionedTendonGroupViewModel)
      {
        IPretensionedTendonGroup mem = (sender as PretensionedTendonGroupViewModel).TendonGroup;
        if (mem != null)
          (mem as IPropertyDataChanged).NotifyPropertyChanged(e.PropertyName);
      }
    }
    private void ExecuteTendonVMCommand(object obj)
    {
      if (obj == null) return;

      if (obj.ToString() == "Detail")
      {
        // The detail view model is filled from the group, with a flag that is set when the design
        // member is not valid.
        PretensionedTendonGroupDetailViewModel viewModel = new PretensionedTendonGroupDetailViewModel(this, null);
        viewModel.SetDataFromTendon(this.TendonGroup, !this.IsValidDesignMember);

        Window owner = this.Parent.MainViewModel.MainWindow;
        var libraryController = this.Parent.MainViewModel.UnityContainer.Resolve<ILibraryController>();

        var objectPresenter = new PretensionedTendonGroupDetailPresenter();
        objectPresenter.LibraryController = libraryController;
        objectPresenter.DataContext = viewModel;

        Window detPresenter = new PropEditDialog(this.StructuralModel.ContainerStorage, Parent.MainViewModel.UnityContainer, objectPresenter, owner: owner);
        detPresenter.ShowDialog();

        // Data is written back only when the dialog returns true; the group is then modified, the
        // model committed and the grid notified, in that order.
        if (detPresenter.DialogResult.Value == true)
        {
          viewModel.GetDataToTendon(this.TendonGroup);
          this.TendonGroup.Modify();
          StructuralModel.Commit();
          NotifyDataForGrid();
        }
        
      }
    }

    /// <summary>
    /// Adds the force or moment impulse of each line load lying on the member's polyline whose
    /// range contains the section, ends included; e.g. a range of 0.2–0.6 counts at 0.6. Other load
    /// types are ignored, and a null member yields zeros.
    /// </summary>
    private static double[] LoadsInSection(IEnumerable<ILoadOnLine> load, IMember1D member, double section)
    {
      double[] loads = new double[6];
      if (member == null)
        return loads;
      foreach (var l in load.Where(l => l.GeometryPolyLine == member.Geometry))
      {
        if (l.RelativeBeginPosition <= section && section <= l.RelativeEndPosition)
        {
          var impulse = l.GetImpulseOnPosition(section);
          switch (l.Type)
          {
            case LoadType.Force:
              loads[0] += impulse.X;
              loads[1] += impulse.Y;
              loads[2] += impulse.Z;
              break;
            case LoadType.Moment:
              loads[3] += impulse.X;
              loads[4] += impulse.Y;
              loads[5] += impulse.Z;
              break;
            default:
              break;
          }
        }
      }
      return loads;
    }

    private static double[] LoadsInSection(IEnumerable<ILoadInPoint> load, IMember1D member, double section)
    {
      // Indices 0–2 hold forces and 3–5 moments, the same layout as the line-load overload, so the
      // caller can add the two arrays directly.
      double[] loads = new double[6];
      if (member == null)
        return loads;
      foreach (var l in load)
      {
        // A point load counts only when it lies on this member's geometry within 0.0001 of the
        // section, which the 1e-6 shift above stays inside.
        if (l.Geometry is IPointOnLine && (l.Geometry as IPointOnLine).PolyLine == member.Geometry && (l.Geometry as IPointOnLine).RelativePositionFromStart.IsEqual(section, 0.0001))
        {
          loads[0] += l.Fx;
          loads[1] += l.Fy;
          loads[2] += l.Fz;
          loads[3] += l.Mx;
          loads[4] += l.My;
          loads[5] += l.Mz;
        }
      }
      return loads;
    }

    internal IPretensionedTendonGroupDataEN GetPretensionedTendonAttribute() 
    {
        // Keeps the attribute's presence in step with AnchorageStrengthTendonVisibility: it is
        // created when the fields are visible and it is missing, and removed when they are hidden.
        var att = (Tendon as IMemberAttributes).GetAttribute<IPretensionedTendonGroupDataEN>();

		//Create if is new tendon
		if(AnchorageStrengthTendonVisibility)
		{

			if (att == null)
			{
				var area = Tendon as ITendonSolverData;
				ICrossSection userSectionElement = null;
				if(area != null)
				{
					// Takes the begin cross-section of the first element of the first allocated
					// member for the transmission length calculation; it stays null if any step is
					// missing.
					var m1D = area.Allocation.FirstOrDefault() as IMember1D;
					if(m1D != null)
					{
						var e = m1D.Elements1D.FirstOrDefault();
						if(e != null)
						{
							userSectionElement = e.CrossSectionBegin;
						}
					}	
				}
				
				
				DesignMemberViewModel dvm = null;
				GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject prProj = null;
				if (Parent != null && Parent.MainViewModel != null)
				{
					if (Parent.MainViewModel.DesignMembers != null && Parent.MainViewModel.DesignMembers.ActualDesignMember != null)
						dvm = Parent.MainViewModel.DesignMembers.ActualDesignMember;
					if (Parent.MainViewModel.Project != null)
						prProj = Parent.MainViewModel.Project;
				}
				// Without a current design member and a project, nothing is created and null is
				// returned at the end.
				if (dvm != null && prProj != null)
				{
					var pa = PrestressedDesignMemberTools.GetPrestressedAttribute(null, dvm.DesignMember, false);
					IPretensionedCalculationData pData = null;
					if(pa != null)
						pData = pa.GetPretensionedCalculationData(Tendon, prProj.ConcreteSetup, prProj.ProjectConcreteCalcData);
		
		
					// Seeds the new attribute with Fbpt and Fbpd from the transmission length
					// result, cast to TransmissionLengthEc2.
					var tranLength = LossesCalculatorProvider.GetTransmitionLength(Tendon, userSectionElement, pData);

					att = new PretensionedTendonGroupDataEN((tranLength as TransmissionLengthEc2).Fbpt, (tranLength as TransmissionLengthEc2).Fbpd); 

					(Tendon as IMemberAttributes).AddAttribute(att);
					Tendon.Modify();
					
					return att;
				}
			}
			else
			{
				return att;
			}
		}
		else
		{
			// Hidden fields drop any stored attribute and mark the tendon modified, so a plain
			// property read can change the model.
			if (att != null)
			{
				(Tendon as IMemberAttributes).RemoveAttribute(att);
				Tendon.Modify();
			}
		}
		
		return null;
	}

    protected override string GetTendonTypeName()
    {
      return Resources.Pretensioned;
    }

    protected override bool CanEditNumberOfStrand()
    {
      return false;
    }

    protected override bool IsGeometryWarning()
    {
      // Only pretensioned-group source geometry with overlapping items raises a warning; other
      // geometry kinds report none.
      var sgPtG = SourceGeometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase;
      if (sgPtG != null)
      {
        return sgPtG.IsOverlappedItems;
      }
      return false;
    }

    protected override string GetGeometryValidInfo()
    {
      var sgPtG = SourceGeometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase;
      if (sgPtG != null && sgPtG.IsOverlappedItems)
      {
        return Resources.OverlappedTendon;
      }
      return Resources.Ok;
    }

    protected override Visibility GetVisibilityResultAfterPrestressing()
    {
      return Visibility.Visible;
    }

    protected override IEnumerable<ILoadCase> GetAvailableLoadCases()
    {
      // The whole chain, including TendonResults, must exist before the current design member is
      // used.
      DesignMemberViewModel actDesignMemberVM = null;
      if (Parent != null && Parent.MainViewModel != null && Parent.MainViewModel.TendonResults != null
       && Parent.MainViewModel.DesignMembers != null && Parent.MainViewModel.DesignMembers.ActualDesignMember != null)
      {
        actDesignMemberVM = Parent.MainViewModel.DesignMembers.ActualDesignMember;
      }
      if (actDesignMemberVM == null) 
        return new List<ILoadCase> { LoadCase };
      if (actDesignMemberVM.IsLoadCaseContext)
      {
        var pre = (Tendon as ITendonSolverData).Allocation;
        var lstLc = new List<ILoadCase>();
        foreach (var prestressLC in actDesignMemberVM.PrestressedLoadCasesContext)
        {
          foreach (var mlc in prestressLC.Contexts)
          {
            // A context qualifies only when its members equal the tendon allocation as sets; e.g.
            // an allocation {A,B} matches {B,A} but not {A} or {A,B,C}.
            if (mlc.IsPretensionedLC &&
              !pre.Except(mlc.Members).Any() &&
              !mlc.Members.Except(pre).Any())
            {
              lstLc.Add(mlc.PretensionedLC);
            }
          }
        }
        return lstLc;
      }
      // Outside a load-case context, the project's pretensioned load case is the single option.
      return new List<ILoadCase> { Parent.MainViewModel.Project.LcpPretensioned };
    }

    protected override void OnMaterialChanged()
    {
      (Tendon.Geometry.ReferenceGeometry as IPropertyDataChanged).NotifyPropertyChanged("Material");
    }
    #endregion
  }
}
