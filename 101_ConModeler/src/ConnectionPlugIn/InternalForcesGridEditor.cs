/*
 * Grid and view models for entering and showing the internal forces N, Vy, Vz, Mx, My and Mz at
 * beam ends. InternalForcesDataVM wraps one beam-end record. It writes edits to its wrapper inside
 * a recorder transaction and gives, for each component, enabled flags built from the beam model
 * type, the analysis check and, in percentage-load mode, the beam's resistances.
 * InternalForcesCSVDataVM builds LoadEffectCSVDataVM rows from a list of those view models, one
 * row per beam end. LoadBalanceVM turns one InternalForcesData into unit-converted strings with
 * headers that show the unit.
 */
using ConnectionInternalData;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Unity;
using Unity.Injection;
using Unity.Resolution;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Grid for InternalForcesDataVM rows; it adds nothing beyond its look, which the constructor
    /// sets.
    /// </summary>
    public class InternalForcesGridEditor : DiGridEditor<InternalForcesDataVM>
    {
        public InternalForcesGridEditor()
        {
            // Applies the shared Telerik grid skin first, then hides the row indicator column,
            // aligns the grid left and turns off its context menu.
            TelerikHelpers.DefaultGridViewSkin(this);
            this.RowIndicatorVisibility = Visibility.Collapsed;
            this.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this.IsContextMenuEnabled = false;
        }
        

    }

    /// <summary>
    /// View model of a single load effect data
    /// </summary>
    /// <seealso cref="SyneLin.WsBase.DiViewModel{InternalForcesDataWr}" />
    public class InternalForcesDataVM : DiViewModel<InternalForcesDataWr>
    {
        /// <summary>
        /// Editor view model resolved once at construction. It supplies the connection header data
        /// read by IsPercentage and IsForceEnabled, and the recorder used by MyPropertyChanged.
        /// </summary>
        private readonly IConnectionEditorVM myEditorVM;
        
        /// <summary>
        /// Marks this constructor as the one Unity calls when it builds the view model, passing in
        /// the container.
        /// </summary>
        [Unity.InjectionConstructorAttribute]
        public InternalForcesDataVM(Unity.IUnityContainer container) : base(container)
        {
            myEditorVM = container.Resolve<IConnectionEditorVM>();
        }
        
        public string AutomationId
        {
            // Joins beam name, beam id and an end tag: for example, beam "B1" with BeamId 3 at the
            // begin end gives "B13End1", and at the other end "B13End0".
            get { return BeamName + Wrapper.BeamId + (Wrapper.IsBegin ? "End1":"End0");}
        }

        public string BeamName
        {
            get
            {
                // Looks the beam up by BeamId in the wrapper collection registered as "cnBeam". If
                // there is no beam, the text "N/A" is shown instead of throwing.
                var beamWr = (BeamWr) Wrapper.Context.Resolve<IDiWrapperCollection>("cnBeam")[Wrapper.BeamId];
                if (beamWr == null)
                {
                    return "N/A";
                }
                return beamWr.Name;
            }
        }

        public string Position
        {
            // Localized begin or end text, chosen by the wrapper's IsBegin.
            get { return (Wrapper.IsBegin) ? ConModeler.Properties.Resource.Pos_begin : ConModeler.Properties.Resource.Pos_end; }
        }

        public double N
        {
            get { return Wrapper.N; }
            // Each setter from N to Mz follows the same pattern. It writes to the wrapper only
            // when the value differs, then MyPropertyChanged records the edit and notifies.
            // Setting an equal value does neither, so no empty transaction is recorded.
            set
            {
                if (Wrapper.N != value)
                {
                    Wrapper.N = value;
                    MyPropertyChanged("N");
                }
            }
        }

        public double Vy
        {
            get { return Wrapper.Vy; }
            set
            {
                if (Wrapper.Vy != value)
                {
                    Wrapper.Vy = value;
                    MyPropertyChanged("Vy");
                }
            }
        }

        public double Vz
        {
            get { return Wrapper.Vz; }
            set
            {
                if (Wrapper.Vz != value)
                {
                    Wrapper.Vz = value;
                    MyPropertyChanged("Vz");
                }
            }
        }

        public double Mx
        {
            get { return Wrapper.Mx; }
            set
            {
                if (Wrapper.Mx != value)
                {
                    Wrapper.Mx = value;
                    MyPropertyChanged("Mx");
                }
            }
        }

        public double My
        {
            get { return Wrapper.My; }
            set
            {
                if (Wrapper.My != value)
                {
                    Wrapper.My = value;
                    MyPropertyChanged("My");
                }
            }
        }

        public double Mz
        {
            get { return Wrapper.Mz; }
            set
            {
                if (Wrapper.Mz != value)
                {
                    Wrapper.Mz = value;
                    MyPropertyChanged("Mz");
                }
            }
        }

        public bool IsXEnabled
        {
            // Component indexes 0 to 5 are N, Vy, Vz, Mx, My and Mz. For an enabled component,
            // exactly one of its pair is true: this flag when the value is typed directly, or the
            // matching Per flag when it is a percentage. A disabled component clears both.
            get { return IsForceEnabled(0) && !IsPercentage(0);  }
        }

        public bool IsYEnabled
        {
            get { return IsForceEnabled(1) && !IsPercentage(1); }
        }

        public bool IsZEnabled
        {
            get { return IsForceEnabled(2) && !IsPercentage(2); }
        }

        public bool IsMxEnabled
        {
            get { return IsForceEnabled(3) && !IsPercentage(3); }
        }

        public bool IsMYEnabled
        {
            get { return IsForceEnabled(4) && !IsPercentage(4); }
        }

        public bool IsMZEnabled
        {
            get { return IsForceEnabled(5) && !IsPercentage(5); }
        }

        public bool IsXEnabledPer
        {
            // Per flags select the percentage editor; they use the same component index as the
            // plain flags above.
            get { return IsForceEnabled(0) && IsPercentage(0); }
        }

        public bool IsYEnabledPer
        {
            get { return IsForceEnabled(1) && IsPercentage(1); }
        }

        public bool IsZEnabledPer
        {
            get { return IsForceEnabled(2) && IsPercentage(2); }
        }

        public bool IsMxEnabledPer
        {
            // IsPercentage has no case for index 3, so it returns false there. As a result this
            // flag is always false and IsMxEnabled equals IsForceEnabled(3).
            get { return IsForceEnabled(3) && IsPercentage(3); }
        }

        public bool IsMYEnabledPer
        {
            get { return IsForceEnabled(4) && IsPercentage(4); }
        }

        public bool IsMZEnabledPer
        {
            get { return IsForceEnabled(5) && IsPercentage(5); }
        }

    
        /// <summary>
        /// Determines whether based on the specific <see cref="ConnectionHeaderData" /> the component of the load is computed as percentage only and determines whether there is any load in the component
        /// </summary>
        /// <param name="component">The component.</param>
        /// <returns>
        ///   <c>true</c> if [is percentage] [the specified component]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsPercentage(int component)
        {
            // Percentage mode applies only when the editor has connection data and its header has
            // PercentageLoad set; in every other case the result is false.
            ConnectionDataContract dtc = myEditorVM.Wrapper.Data;
            if (dtc != null)
            {
                if (dtc.HeaderData.PercentageLoad)
                {
                    List<InternalForcesData> resData = null;
                    // Each call asks the data access layer for resistances again, and every Per or
                    // plain flag getter calls this. The result arrives through the callback into
                    // resData; if it is still null, the method returns false.
                    IConnectionEditorDAL da = Container.Resolve<IConnectionEditorDAL>();
                    da.CalcResistances(delegate(System.Collections.Generic.List<InternalForcesData> ret)
                    {
                        resData = ret;
                    });

                    if (resData != null)
                    {
                        // Resistances are keyed by BeamId. ToDictionary throws if two entries
                        // share the same BeamId.
                        Dictionary<int, InternalForcesData> resDataDict = resData.ToDictionary(b => b.BeamId, b => b);
                        int beamId = 0;

                        // Wrapper.BeamId is passed as an operation id, and BeamByOperationId maps
                        // it to the beam id that keys the resistance dictionary. If the callback
                        // does not run, beamId stays 0 and that key is looked up.
                        da.BeamByOperationId(Wrapper.BeamId, delegate(int bb)
                        {
                            beamId = bb;
                        });

                        InternalForcesData trisk;

                        if (resDataDict.TryGetValue(beamId, out trisk))
                        {

                            // A component is a percentage when the beam's resistance in it is
                            // positive beyond a tolerance of 1e-6 for N, Vy and Vz, or 1e-9 for My
                            // and Mz. For example, Vy = 0.0000005 gives false and Vy = 2.5 gives
                            // true. Zero or negative resistance gives false, and a beam with no
                            // entry falls through to false.
                            switch (component)
                            {
                                case 0:
                                    return trisk.N > 0.000001;
                                case 1:
                                    return trisk.Vy > 0.000001;
                                case 2:
                                    return trisk.Vz > 0.000001;
                                case 4:
                                    return trisk.My > 0.000000001;
                                case 5:
                                    return trisk.Mz > 0.000000001;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the  input data should be allowed for editing based on the component and beam type type
        /// </summary>
        /// <param name="component">The component.</param>
        /// <returns>
        ///   <c>true</c> if [is force enabled] [the specified component]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsForceEnabled(int component)
        {
            // If no beam matches the wrapper's BeamId, every component is disabled.
            BeamWr beam = (BeamWr)Wrapper.Context.Resolve<IDiWrapperCollection>("cnBeam")[Wrapper.BeamId];
            if (beam == null)
                return false;

            ConnectionDataContract dtc = myEditorVM.Wrapper.Data;
            if (dtc != null)
            {
               
                // Under a Bearing check, a bearing, continuous beam at its non-begin end (the
                // column case) allows only indexes 0 to 2 (N, Vy, Vz), whatever its model type.
                if (dtc.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Bearing)
                {
                    if (beam.IsBearing && beam.IsContinuous && !Wrapper.IsBegin)
                    {
                        //column
                        return component <= 2;
                    }
                }
            }

            // N is always editable. The other components depend on the model type: RM_Y allows Vy
            // and Mz; RM_Z allows Vz and My; RM_YZ allows all six; RM_YFreeTorsion allows Vy and
            // Vz. For example, Mx (index 3) is editable only for RM_YZ.
            switch (component)
            {
                case 0:
                    return true;
                case 1:
                    return beam.ModelType == BeamSegmentModelType.RM_Y || beam.ModelType == BeamSegmentModelType.RM_YZ ||  beam.ModelType == BeamSegmentModelType.RM_YFreeTorsion;
                case 2:
                    return beam.ModelType == BeamSegmentModelType.RM_Z || beam.ModelType == BeamSegmentModelType.RM_YZ || beam.ModelType == BeamSegmentModelType.RM_YFreeTorsion;
                case 3:
                    return beam.ModelType == BeamSegmentModelType.RM_YZ;
                case 4:
                    return beam.ModelType == BeamSegmentModelType.RM_Z ||  beam.ModelType == BeamSegmentModelType.RM_YZ;
                case 5:
                    return beam.ModelType == BeamSegmentModelType.RM_Y || beam.ModelType == BeamSegmentModelType.RM_YZ;
            }

            // Indexes outside 0 to 5 fall through to enabled.
            return true;
        }

        private void MyPropertyChanged(string prop)
        {
            // If a recorder transaction is already open, the edit joins it. Otherwise one is
            // opened under the EditForces task id and saved right after Wrapper.CanUpdate, so a
            // standalone edit becomes its own recorded step.
            bool needClose = myEditorVM.Recorder.IsOpened;

            if (!needClose)
            {
                myEditorVM.Recorder.Open(TaskTable.TransactionID(TaskIdent.EDIT, "EditForces"));
            }
            Wrapper.CanUpdate();

            if (!needClose)
            {
                myEditorVM.Recorder.Save();
            }

            // Notification is raised only after the wrapper is updated and the transaction is
            // saved, so listeners read the stored value.
            OnPropertyChanged(prop);
        }
    }


    /// <summary>
    /// Holds one editable LoadEffectCSVDataVM row per current internal-force row, together with the
    /// next load-effect number used for naming.
    /// </summary>
    public class InternalForcesCSVDataVM : INotifyPropertyChanged
    {
        public InternalForcesCSVDataVM(DiViewModelList<InternalForcesDataVM> CurrentInternalForces, int nextId)
        {
            Loads = new System.Collections.ObjectModel.ObservableCollection<LoadEffectCSVDataVM>();
            Beams = new List<LoadEffectCSVDataVM>();
            NextId = nextId;
            this.CurrentInternalForces = CurrentInternalForces;
            // Builds one row per entry in CurrentInternalForces.List, copying its beam name and
            // position text; IndexRow keeps the source index.
            for (int i = 0; i < this.CurrentInternalForces.List.Count; i++)
            {
                LoadEffectCSVDataVM loadEffect = new LoadEffectCSVDataVM();
                loadEffect.IndexRow = i;
                if (i == 0)
                {
                    // Only the first row gets a combination name: with nextId 4 it is "LE4", and
                    // the rows after it keep a null name.
                    loadEffect.CombiName = "LE" + this.NextId;
                }
                
                loadEffect.BeamName = this.CurrentInternalForces.List[i].BeamName;
                loadEffect.BeamBegEnd = this.CurrentInternalForces.List[i].Position;
                // The same row object is added to both collections, so a change made through Beams
                // is also seen through Loads. Loads is observable for binding, while Beams is a
                // plain list.
                Beams.Add(loadEffect);
                Loads.Add(loadEffect);
            }
            
            // NextId goes up by one even when the list is empty and no name was given; with nextId
            // 4 it ends as 5.
            NextId++;
        }

        public DiViewModelList<InternalForcesDataVM> CurrentInternalForces { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<LoadEffectCSVDataVM> Loads { get; set; }

        public bool AddToExistingLoad { get; set; }

        public List<LoadEffectCSVDataVM> Beams { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            // The handler is copied before the null check, so a subscriber removed between the
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public int NextId { get; set; }

    }


    /// <summary>
    /// Read-only display of one InternalForcesData as six strings with matching headers. Values are
    /// converted with the units supplied by an IUnitsProvider from the container.
    /// </summary>
    public class LoadBalanceVM : INotifyPropertyChanged
    {
        private InternalForcesData forces = null;
        IDictionary<TypeUnit, IUnitData> myUnit = null;
        private Unity.IUnityContainer container;

       public LoadBalanceVM(Unity.IUnityContainer container)
        {
            this.container = container;
        }

       public event PropertyChangedEventHandler PropertyChanged;

       private void OnPropertyChanged(string name)
       {
           PropertyChangedEventHandler handler = PropertyChanged;
           if (handler != null)
           {
               handler(this, new PropertyChangedEventArgs(name));
           }
       }
        

        public InternalForcesData Forces
        {
            get { return forces; }
            // An empty property name tells WPF bindings that every property changed, so all values
            // and headers refresh whenever Forces is replaced.
            set { forces = value; OnPropertyChanged(""); }
        }

        public string NHeader
        {
            get
            {
                if (Unit == null)
                {
                    return "X";
                }
                else
                {
                    // With units available, the header adds the unit shortcut on a second line, so
                    // a shortcut S gives "X\n[S]". Without units, it is just the axis label.
                    return string.Format("X\n[{0}]", Unit[TypeUnit.Force].ShortCut);
                }
            }
        }


        public string X
        {
            get
            {
                // If units or forces are missing, the value shows "0".
                if (Unit == null | forces == null)
                {
                    return "0";
                }
                else
                {
                    // The force unit's converter is called like a WPF value converter, with the
                    // component name as parameter; its result is cast to string.
                    string str = (string)Unit[TypeUnit.Force].Converter.Convert(forces.N, typeof(string), "N", null);
                    return str;
                }
            }
        }

        public string VyHeader
        {
            get
            {
                if (Unit == null)
                {
                    return "Y";
                }
                else
                {
                    return string.Format("Y\n[{0}]", Unit[TypeUnit.Force].ShortCut);
                }
            }
        }

        public string Y
        {
            get
            {
                if (Unit == null | forces == null)
                {
                    return "0";
                }
                else
                {
                    string str = (string)Unit[TypeUnit.Force].Converter.Convert(forces.Vy, typeof(string), "Vy", null);
                    return str;
                }
            }
        }

        public string VzHeader
        {
            get
            {
                if (Unit == null)
                {
                    return "Z";
                }
                else
                {
                    return string.Format("Z\n[{0}]", Unit[TypeUnit.Force].ShortCut);
                }
            }
        }

        public string Z
        {
            get
            {
                if (Unit == null | forces == null)
                {
                    return "0";
                }
                else
                {
                    string str = (string)Unit[TypeUnit.Force].Converter.Convert(forces.Vz, typeof(string), "Vz", null);
                    return str;
                }
            }
        }

        public string MxHeader
        {
            get
            {
                if (Unit == null)
                {
                    return "Mx";
                }
                else
                {
                    // Moment headers and values use TypeUnit.Moment instead of TypeUnit.Force.
                    return string.Format("Mx\n[{0}]", Unit[TypeUnit.Moment].ShortCut);
                }
            }
        }

        public string Mx
        {
            get
            {
                if (Unit == null | forces == null)
                {
                    return "0";
                }
                else
                {
                    string str = (string)Unit[TypeUnit.Moment].Converter.Convert(forces.Mx, typeof(string), "Mx", null);
                    return str;
                }
            }
        }

        public string MyHeader
        {
            get
            {
                if (Unit == null)
                {
                    return "My";
                }
                else
                {
                    return string.Format("My\n[{0}]", Unit[TypeUnit.Moment].ShortCut);
                }
            }
        }

        public string My
        {
            get
            {
                if (Unit == null | forces == null)
                {
                    return "0";
                }
                else
                {
                    string str = (string)Unit[TypeUnit.Moment].Converter.Convert(forces.My, typeof(string), "My", null);
                    return str;
                }
            }
        }

        public string MzHeader
        {
            get
            {
                if (Unit == null)
                {
                    return "Mz";
                }
                else
                {
                    return string.Format("Mz\n[{0}]", Unit[TypeUnit.Moment].ShortCut);
                }
            }
        }

        public string Mz
        {
            get
            {
                if (Unit == null | forces == null)
                {
                    return "0";
                }
                else
                {
                    string str = (string)Unit[TypeUnit.Moment].Converter.Convert(forces.Mz, typeof(string), "Mz", null);
                    return str;
                }
            }
        }

        public IDictionary<TypeUnit, IUnitData> Unit
        {
            get
            {
                if (myUnit == null)
                {
                    // The unit table is resolved on first access only if IUnitsProvider is
                    // registered. If it is not, Unit stays null and is looked up again on the next
                    // access; meanwhile getters show the plain labels and "0".
                    if (container.IsRegistered<IUnitsProvider>())
                    {
                        var iup = container.Resolve<IUnitsProvider>();
                        myUnit = iup.Units;
                    }
                }


                return myUnit;
            }
        }
    }


    /// <summary>
    /// One row of load values for a beam end, with an optional combination name. The name and load
    /// setters raise PropertyChanged on every assignment, even when the value is unchanged;
    /// BeamBegEnd and IndexRow raise nothing.
    /// </summary>
    public class LoadEffectCSVDataVM : INotifyPropertyChanged
    {
        string combiName;
        string beamName;
        string beamBegEnd;
        double myN;
        double myVy;
        double myVz;
        double myMx;
        double myMy;
        double myMz;

        public LoadEffectCSVDataVM()
        { }

        /// <summary>
        /// Index of the source row in CurrentInternalForces.List, set by InternalForcesCSVDataVM.
        /// </summary>
        public int IndexRow { get; set; }

        public string CombiName
        {
            get
            {
                return this.combiName;
            }
            set
            {
                this.combiName = value;
                this.OnPropertyChanged("CombiName");
            }
        }

        public string BeamName
        {
            get
            {
                return this.beamName;
            }
            set
            {
                this.beamName = value;
                this.OnPropertyChanged("BeamName");
            }
        }

        public string BeamNameHash
        {
            get
            {
                // Name and begin/end text joined with no separator; for example, "B1" and position
                // text P give "B1P". Changing either part raises no notification for this
                // property.
                return this.beamName + this.beamBegEnd;
            }
        }

        public string BeamBegEnd
        {
            get
            {
                return this.beamBegEnd;
            }
            set
            {
                this.beamBegEnd = value;
            }
        }

        public double N
        {
            get
            {
                return myN;
            }
            set
            {
                myN = value;
                OnPropertyChanged("N");
            }
        }

        public double Vy
        {
            get
            {
                return myVy;
            }
            set
            {
                myVy = value;
                OnPropertyChanged("Vy");
            }
        }

        public double Vz
        {
            get
            {
                return myVz;
            }
            set
            {
                myVz = value;
                OnPropertyChanged("Vz");
            }
        }

        public double Mx
        {
            get
            {
                return myMx;
            }
            set
            {
                myMx = value;
                OnPropertyChanged("Mx");
            }
        }

        public double My
        {
            get
            {
                return myMy;
            }
            set
            {
                myMy = value;
                OnPropertyChanged("My");
            }
        }

        public double Mz
        {
            get
            {
                return myMz;
            }
            set
            {
                myMz = value;
                OnPropertyChanged("Mz");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public override string ToString()
        {
            // Display text such as "B1 - P", where P is the position text.
            return this.beamName + " - " + this.beamBegEnd;
        }
    }
}
