/*
 * Wraps a bonded tendon model for the prestressing UI and exposes its stressing procedure, duct,
 * length, anchorage values and equivalent loads for grids and dialogs. Every PropertyChanged event
 * it raises goes through its own handler, which passes the property name to the underlying model
 * item and commits the structural model when the name is null. After checks are recalculated it
 * raises change notifications for the derived values, so bindings read them again. A command opens
 * a modal detail editor and, if the dialog is accepted, writes the edits back, commits and
 * refreshes losses. It also sums equivalent line and point loads at the current cross-section of
 * the actual design member, and picks the load cases offered for the tendon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using Prism.Commands;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Prestress;
using System.Windows;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Handles tendons that implement IBondedTendon: duct handling, bonded-specific notifications,
    /// the detail dialog and load case selection are added on top of the base tendon view model.
    /// </summary>
    public class BondedTendonViewModel : TendonViewModel
    {
        /// <summary>
        /// Subscribing to its own PropertyChanged passes every raised property name on to the model
        /// item; Release removes this subscription again.
        /// </summary>
        public BondedTendonViewModel(IStructuralModel structuralModel, IBondedTendon tendon, IModeler modeler, IMprlItemToProjectControl mprlControler)
          : base(structuralModel, tendon, modeler, mprlControler)
        {
            this.PropertyChanged += TendonPropertyChanged;
            TendonVMCommand = new DelegateCommand<object>(ExecuteTendonVMCommand);
        }

        /// <summary>
        /// Bound to UI actions; the parameter is compared by its ToString text, and only "Detail"
        /// does anything.
        /// </summary>
        public DelegateCommand<object> TendonVMCommand { get; set; }

        /// <summary>
        /// Returns null when Tendon is not an IBondedTendon, which DuctDiameter and MaterialDuct
        /// use to return their defaults.
        /// </summary>
        public IBondedTendon BondedTendon
        {
            get { return Tendon as IBondedTendon; }
            internal set { Tendon = value; }
        }

        /// <summary>
        /// The stressing procedure
        /// </summary>
        public IStressingProcedureType StressingProcedure
        {
            get { return ((ITendonCalculationData)Tendon).StressingProcedure; }
            set
            {
                // Writes only when the procedure actually changes, then reruns the tendon check so
                // that values depending on it, such as anchorage stress, are announced again.
                if (Tendon != null && ((ITendonCalculationData)Tendon).StressingProcedure != value)
                {
                    ((ITendonCalculationData)Tendon).StressingProcedure = value;
                    RefreshTendonCheck();
                }
            }
        }

        /// <summary>
        /// Returns list of existing stress procedure types
        /// </summary>
        public IList<ValueDescriptionPair> StressingProcedureTypeList
        {
            get
            {
                var result = new List<ValueDescriptionPair>();
                // Only procedure types of kind PT or PTFiber are offered, each paired with its
                // localized description for display in a combo box.
                foreach (var s in StructuralModel.ContainerStorage.GetContainer<IStressingProcedureType>().GetElements().Values.Where(pt => pt.Type == ProcedureType.PT || pt.Type == ProcedureType.PTFiber))
                {
                    result.Add(new ValueDescriptionPair(s, GetDescriptionStressingProcedureType(s.Type)));
                }

                return result;
            }
        }

        private string GetDescriptionStressingProcedureType(ProcedureType typ)
        {
            switch (typ)
            {
                case ProcedureType.PT:
                    return Resources.StressingProcedureType3;
                case ProcedureType.PTFiber:
                    return Resources.StressingProcedureType4;
                default:
                    // Unreachable from StressingProcedureTypeList, because its filter passes only
                    // the two handled kinds.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Sums the lengths of all polylines of the final geometry, for example segments of 3.0 and
        /// 4.5 give 7.5; it is 0 without a tendon or geometry.
        /// </summary>
        public double Length
        {
            get
            {
                double res = 0;
                if (Tendon != null && Tendon.Geometry != null)
                {
                    foreach (var pl in Tendon.Geometry.FinalGeometry)
                    {
                        res += GeomOperation.GetLength(pl);
                    }
                }

                return res;
            }
        }

        public double AnchorageForce
        {
            // Computed on each read, never stored; for example stress 1000 and area 0.0015 give
            // 1.5, so the refresh methods only need to raise notifications.
            get { return AnchorageStress * Tendon.Area; }
        }

        public double AnchorageStress
        {
            get { return ((ITendonCalculationData)Tendon).MaxAnchorageStress; }
        }

        public double TotalArea
        {
            get { return Tendon.Area; }
        }

        /// <summary>
        /// Null means there is no bonded tendon, so the UI can show an empty value.
        /// </summary>
        public double? DuctDiameter
        {
            get
            {
                if (BondedTendon == null)
                {
                    return null;
                }

                return BondedTendon.Duct.Diameter;
            }

            set
            {
                if (BondedTendon != null && value.HasValue)
                {
                    // For example, a request of 0.04 with a tendon diameter of 0.05 stores 0.05.
                    double newValue = Math.Max(value.Value, Tendon.Diameter); // Duct diameter must be greater or equal tendon diameter
                    // Within a tolerance of 1e-05 nothing is written and no notification is
                    // raised, so repeated sets of the same value stay silent.
                    if (!BondedTendon.Duct.Diameter.IsEqual(newValue, 1e-05))
                    {
                        BondedTendon.Duct.Diameter = newValue;
                        // This notification also reaches TendonPropertyChanged, which passes
                        // "DuctDiameter" on to the model item.
                        OnPropertyChanged("DuctDiameter");
                    }
                }
            }
        }

        public MaterialDuct MaterialDuct
        {
            get
            {
                if (BondedTendon == null)
                {
                    return default(MaterialDuct);
                }

                return BondedTendon.Duct.Material;
            }

            set
            {
                // Unlike DuctDiameter, this setter raises no property change notification.
                if (BondedTendon != null)
                {
                    BondedTendon.Duct.Material = value;
                }
            }
        }

        /// <summary>
        /// Full refresh: after the base check it announces the check result, geometry validity,
        /// length and all anchorage values; the Lite variant announces only the check and anchorage
        /// values.
        /// </summary>
        public override void RefreshTendonCheck()
        {
            base.RefreshTendonCheck();

            NotifyPropertyChanged("CheckValue");
            NotifyPropertyChanged("ResultBeforePrestressing");
            NotifyPropertyChanged("IsGeometryValid");
            NotifyPropertyChanged("IsGeometryValidInfo");
            NotifyPropertyChanged("Length");
            NotifyPropertyChanged("AnchorageForce");
            NotifyPropertyChanged("AnchorageStress");
            NotifyPropertyChanged("TotalArea");
        }

        public override void RefreshTendonCheckLite()
        {
            base.RefreshTendonCheckLite();

            NotifyPropertyChanged("CheckValue");
            NotifyPropertyChanged("ResultBeforePrestressing");
            NotifyPropertyChanged("AnchorageForce");
            NotifyPropertyChanged("AnchorageStress");
        }

        /// <summary>
        /// Runs the base checks first and then enforces the duct rule, so a tendon whose diameter
        /// grew cannot keep a smaller duct.
        /// </summary>
        public override void AdditionalCheck()
        {
            base.AdditionalCheck();
            CheckTendonDuctDiameter();
        }

        /// <summary>
        /// Ensures the duct diameter is not smaller than the tendon diameter
        /// </summary>
        public void CheckTendonDuctDiameter()
        {
            if (Tendon is IBondedTendon)
            {
                // The type test above guarantees that DuctDiameter is not null here; the
                // assignment goes through the clamping setter and raises DuctDiameter.
                if (this.DuctDiameter.Value.IsLesser(this.Tendon.Diameter, 1e-05))
                {
                    this.DuctDiameter = this.Tendon.Diameter;
                }
            }
        }

        /// <summary>
        /// Six components in the order Fx, Fy, Fz, Mx, My, Mz; null if any object on the path to
        /// the current cross-section or to the tendon results is missing.
        /// </summary>
        public double[] EquivalentLoadInSection
        {
            get
            {
                if (Parent != null && Parent.MainViewModel != null && Parent.MainViewModel.TendonResults != null && Parent.MainViewModel.DesignMembers != null && Parent.MainViewModel.DesignMembers.ActualDesignMember != null && Parent.MainViewModel.DesignMembers.ActualDesignMember.ActualCss != null)
                {
                    ITendonResult tendResult = Parent.MainViewModel.TendonResults.GetResult(Tendon, null, null, false, false);
                    var css = Parent.MainViewModel.DesignMembers.ActualDesignMember.ActualCss;
                    double actPos = css.PositionOnActualMember;
                    // Positions at or beyond the ends are moved 1e-6 inward, so 0.0 becomes
                    // 0.000001 and 1.0 becomes 0.999999.
                    if (actPos <= 0.0)
                    {
                        actPos += 0.000001;
                    }
                    else if (actPos >= 1.0)
                    {
                        actPos -= 0.000001;
                    }

                    var result = LoadsInSection(tendResult.EquivalentLoad.LoadsOnLine, css.ActualMember, actPos);
                    var resultPt = LoadsInSection(tendResult.EquivalentLoad.LoadsInPoint, css.ActualMember, actPos);
                    // Both arrays always have six entries, so the point load components are added
                    // to the line load components one by one.
                    for (int i = 5; i >= 0; --i)
                    {
                        result[i] += resultPt[i];
                    }

                    return result;
                }

                return null;
            }
        }

        /// <summary>
        /// Besides the base grid values, also announces the stressing procedure, the anchorage
        /// values, the area and the result before prestressing.
        /// </summary>
        public override void NotifyDataForGrid()
        {
            base.NotifyDataForGrid();

            this.OnPropertyChanged("StressingProcedure");
            this.OnPropertyChanged("AnchorageForce");
            this.OnPropertyChanged("AnchorageStress");
            this.OnPropertyChanged("ResultBeforePrestressing");
            this.OnPropertyChanged("TotalArea");
        }

        public override void NotifyDataForGridMaterialDepended()
        {
            base.NotifyDataForGridMaterialDepended();

            this.OnPropertyChanged("AnchorageForce");
            this.OnPropertyChanged("AnchorageStress");
            this.OnPropertyChanged("ResultBeforePrestressing");
            this.OnPropertyChanged("TotalArea");
        }

        public override void Release()
        {
            // Unsubscribes before the base releases, so the handler does not keep forwarding to
            // the model after release.
            this.PropertyChanged -= TendonPropertyChanged;

            base.Release();
        }

        public override object Clone()
        {
            // MemberwiseClone shares every reference with the original; only the tendon is then
            // replaced by its own shallow copy.
            BondedTendonViewModel modelClone = this.MemberwiseClone() as BondedTendonViewModel;
            if (modelClone.Tendon != null)
            {
                // shallow copy of tendon properties
                modelClone.Tendon = (Tendon as ICopyable).GetShallowCopy() as IBondedTendon;
            }

            return modelClone;
        }

        private void TendonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null property name signals a change of all properties; the structural model is
            // committed before the name is passed on.
            if (e.PropertyName == null)
            {
                this.StructuralModel.Commit();
            }

            BondedTendonViewModel tendon = sender as BondedTendonViewModel;
            if (tendon != null)
            {
                IBondedTendon con = tendon.BondedTendon;
                if (con != null)
                {
                    (con as IPropertyDataChanged).NotifyPropertyChanged(e.PropertyName);
                }
            }
        }

        /// <summary>
        /// Opens the modal detail editor for "Detail"; a null or any other parameter is ignored.
        /// </summary>
        private void ExecuteTendonVMCommand(object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (obj.ToString() == "Detail")
            {
                BondedTendonDetailViewModel detailVM = new BondedTendonDetailViewModel(this, MprlControler, Parent.MainViewModel.Project);
                // The second argument is true when the design member is not valid.
                detailVM.SetDataFromTendon(BondedTendon, !IsValidDesignMember);

                Window parent = Parent.MainViewModel.MainWindow;
                ILibraryController libraryController = Parent.MainViewModel.UnityContainer.Resolve<ILibraryController>();
                BondedTendonPresenter presenter = new BondedTendonPresenter
                {
                    LibraryController = libraryController,
                    DataContext = detailVM,
                };

                Window editWindow = new GALVENO.UI.Common.PropEditDialog(this.StructuralModel.ContainerStorage, Parent.MainViewModel.UnityContainer, presenter, null, parent);
                editWindow.ShowDialog();
                // Data is copied back only when the dialog was accepted; the model item is then
                // marked modified, committed, the grid is refreshed and losses are recalculated.
                if (editWindow.DialogResult.Value)
                {
                    detailVM.GetDataToTendon(BondedTendon);
                    (this.BondedTendon as IModelItem).Modify();
                    this.StructuralModel.Commit();

                    NotifyDataForGrid();
                    this.Parent.MainViewModel.RefreshResultLosses(true);

                    this.OnPropertyChanged("ResultBeforePrestressing");
                }
            }
        }

        /// <summary>
        /// Resolve total internal forces of given loads for specific actual section on member
        /// </summary>
        /// <param name="load">Collection of line loads</param>
        /// <param name="member">Member of position</param>
        /// <param name="section">position 0-1</param>
        private static double[] LoadsInSection(IEnumerable<ILoadOnLine> load, IMember1D member, double section)
        {
            // Without a member the result is six zeros, so the caller's addition still works.
            double[] lTot = new double[6];
            if (member == null)
            {
                return lTot;
            }

            // Only line loads whose polyline is the member's geometry, compared with ==, are
            // included.
            IEnumerable<ILoadOnLine> loadForSection = load.Where(l => l.GeometryPolyLine == member.Geometry);

            foreach (ILoadOnLine loadLine in loadForSection)
            {
                // Both ends of the load range are inclusive, so a section exactly at the start or
                // end of a load still counts.
                if (loadLine.RelativeBeginPosition <= section && section <= loadLine.RelativeEndPosition)
                {
                    LoadImpulse l = loadLine.GetImpulseOnPosition(section);
                    // Load types other than Force and Moment add nothing.
                    switch (loadLine.Type)
                    {
                        case LoadType.Force:
                            lTot[0] += l.X;
                            lTot[1] += l.Y;
                            lTot[2] += l.Z;
                            break;
                        case LoadType.Moment:
                            lTot[3] += l.X;
                            lTot[4] += l.Y;
                            lTot[5] += l.Z;
                            break;
                    }
                }
            }

            return lTot;
        }

        /// <summary>
        /// Resolve total internal forces of given loads for specific actual section on member
        /// </summary>
        /// <param name="load">Collection of point loads</param>
        /// <param name="member">Member of position</param>
        /// <param name="section">position 0-1</param>
        private static double[] LoadsInSection(IEnumerable<ILoadInPoint> load, IMember1D member, double section)
        {
            double[] lTot = new double[6];
            if (member == null)
            {
                return lTot;
            }

            foreach (ILoadInPoint loadPt in load)
            {
                // Only point loads placed on the member's own geometry count here, matched by
                // relative position within 0.0001, as the line loads above are.
                if (loadPt.Geometry is IPointOnLine && ((IPointOnLine)loadPt.Geometry).PolyLine == member.Geometry
                    && ((IPointOnLine)loadPt.Geometry).RelativePositionFromStart.IsEqual(section, 0.0001))
                {
                    // A point load carries both forces and moments, so all six components are
                    // added at once.
                    lTot[0] += loadPt.Fx;
                    lTot[1] += loadPt.Fy;
                    lTot[2] += loadPt.Fz;
                    lTot[3] += loadPt.Mx;
                    lTot[4] += loadPt.My;
                    lTot[5] += loadPt.Mz;
                }
            }

            return lTot;
        }

        protected override string GetTendonTypeName()
        {
            return Resources.Posttensioned;
        }

        /// <summary>
        /// Bonded tendons always allow editing the number of strands.
        /// </summary>
        protected override bool CanEditNumberOfStrand()
        {
            return true;
        }

        /// <summary>
        /// The result after prestressing is always shown for this tendon type.
        /// </summary>
        protected override Visibility GetVisibilityResultAfterPrestressing()
        {
            return Visibility.Visible;
        }

        /// <summary>
        /// Without an actual design member only the tendon's own load case is offered; in load case
        /// context, the matching post-tensioned cases; otherwise the project's post-tensioned load
        /// case.
        /// </summary>
        protected override IEnumerable<ILoadCase> GetAvailableLoadCases()
        {
            DesignMemberViewModel actMember = null;
            if (Parent != null && Parent.MainViewModel != null && Parent.MainViewModel.TendonResults != null && Parent.MainViewModel.DesignMembers != null && Parent.MainViewModel.DesignMembers.ActualDesignMember != null)
            {
                actMember = Parent.MainViewModel.DesignMembers.ActualDesignMember;
            }

            if (actMember == null)
            {
                return new List<ILoadCase> { this.LoadCase };
            }

            if (actMember.IsLoadCaseContext)
            {
                IList<IModelItem> members = (Tendon as ITendonSolverData).Allocation;
                List<ILoadCase> newList = new List<ILoadCase>();
                foreach (var vm in actMember.PrestressedLoadCasesContext)
                {
                    foreach (var context in vm.Contexts)
                    {
                        // The two Except checks compare members as sets: allocation {A,B} matches
                        // context {B,A}, but neither {A} nor {A,B,C}; duplicates do not matter.
                        if (context.IsPosttensionedLC && !members.Except(context.Members).Any() && !context.Members.Except(members).Any())
                        {
                            newList.Add(context.PosttensionedLC);
                        }
                    }
                }

                return newList;
            }
            else
            {
                return new List<ILoadCase> { Parent.MainViewModel.Project.LcpPosttensioned };
            }
        }

        /// <summary>
        /// Left empty, so a material change needs no further action from this class.
        /// </summary>
        protected override void OnMaterialChanged()
        {
        }
    }
}
