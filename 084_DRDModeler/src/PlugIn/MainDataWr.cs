using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using Unity;

namespace DRDModeler.PlugIn
{
    public class MainDataWr : DiWrapper<Data.MainData>
    {
        /// <summary>
        /// The unit table is a base-class field and is created only when the base has not already
        /// supplied one. It maps "Weight" to 30, which is the same number the Weight getter passes
        /// to GetValueInUnit, so the two must be changed together.
        /// </summary>
        [InjectionConstructor]
        public MainDataWr(IUnityContainer unity) : base(unity)
        {
            if (myUnitPropertyTable == null)
            {
                myUnitPropertyTable = new System.Collections.Generic.Dictionary<string, int>();
                myUnitPropertyTable["Weight"] = 30;
            }
        }

        /// <summary>
        /// The getter trims the stored text. The setter compares the trimmed stored text with the
        /// untrimmed incoming value and stores the trimmed value. For example, stored "A" and value
        /// " A " count as different, so "A" is stored again and a change is reported. A null value
        /// throws at Trim, and the change is reported with a null name rather than nameof(Name).
        /// </summary>
        public string Name
        {
            get
            {
                return myValue.Description.Name.Trim();
            }
            set
            {
                if (myValue.Description.Name.Trim() != value)
                {
                    myValue.Description.Name = value.Trim();
                    OnScalarChanged(null);
                }
            }
        }

        public string Description
        {
            get
            {
                return myValue.Description.Description.Trim();
            }
            set
            {
                if (myValue.Description.Description.Trim() != value)
                {
                    myValue.Description.Description = value.Trim();
                    OnScalarChanged(null);
                }
            }
        }

        public string Author
        {
            get
            {
                return myValue.Description.Author.Trim();
            }
            set
            {
                if (myValue.Description.Author.Trim() != value)
                {
                    myValue.Description.Author = value.Trim();
                    OnScalarChanged(null);
                }
            }
        }

        /// <summary>
        /// Unlike Name, Description, Author and MemberDataId, this setter reports the change under
        /// its own property name.
        /// </summary>
        public bool  Is3D
        {
            get
            {
                return myValue.Description.Is3D;
            }
            set
            {
                if (myValue.Description.Is3D != value)
                {
                    myValue.Description.Is3D = value;
                    OnScalarChanged(nameof(Is3D));
                }
            }
        }

        /// <summary>
        /// This is the same field that GetID and SetID use as the wrapper's record id, so setting
        /// it changes the wrapped record's identity.
        /// </summary>
        public int MemberDataId
        {
            get
            {
                return myValue.MemberDataId;
            }
            set
            {
                if (myValue.MemberDataId != value)
                {
                    myValue.MemberDataId = value;
                    OnScalarChanged(null);
                }
            }
        }

        public SyneLin.DRDesign.DRDType DetailType { get { return myValue.Description.DetailType; } }
        /// <summary>
        /// The getter builds a separate dictionary with the same keys and a fresh GeomData per
        /// entry. Adding or removing entries in the result therefore leaves the model unchanged.
        /// The setter stores the given dictionary itself and reports a change with no equality
        /// check.
        /// </summary>
        public Dictionary<int, GeomData> Beams
        {
            get
            {
                Dictionary<int, GeomData> id = new Dictionary<int, GeomData>();
                foreach (KeyValuePair<int, GeomData> kvp in myValue.Beams)
                {
                    GeomData genGD = new GeomData();
                    genGD.Copy(kvp.Value);
                    id.Add(kvp.Key, genGD);
                }
                return id;
            }
            set
            {
                myValue.Beams = value;
                OnScalarChanged(null);
            }
        }

        public bool IsExternal { get { return myValue.Description.IsExternal; } }
        /// <summary>
        /// This is read-only, and the stored weight is passed through GetValueInUnit with the table
        /// number 30 registered for "Weight" in the constructor.
        /// </summary>
        public double Weight { get { return GetValueInUnit(myValue.Description.Weight, 30); } }

        public bool IsReportON
        {
            get
            {
                return myValue.Description.IsReportON;
            }
            set
            {
                if (myValue.Description.IsReportON != value)
                {
                    myValue.Description.IsReportON = value;
                    OnScalarChanged(nameof(IsReportON));
                }
            }
        }
        /// <summary>
        /// The stored flag is nullable. The getter maps null to false. The setter treats a stored
        /// null as different from any value, so the first assignment, even of false, stores the
        /// value and reports a change.
        /// </summary>
        public bool IsCalculated
        {
            get
            {
                bool? temp = myValue.Description.IsCalculated;
                bool result = false;
                if (temp == null) return result;
                temp = myValue.Description.IsCalculated;
                return (bool)temp;
            }
            set
            {
                bool? temp = myValue.Description.IsCalculated;
                if ((temp != value) || (temp == null))
                {
                    myValue.Description.IsCalculated = value;
                    OnScalarChanged(nameof(IsCalculated));
                }
            }
        }
        public bool NotAppliedAllLoad
        {
            get
            {
                return myValue.Description.NotAppliedAllLoad;
            }
            set
            {
                if (myValue.Description.NotAppliedAllLoad != value)
                {
                    myValue.Description.NotAppliedAllLoad = value;
                    OnScalarChanged(nameof(NotAppliedAllLoad));
                }
            }
        }

        public double CheckValue
        {
            get
            {
                return myValue.Description.CheckValue;
            }
            set
            {
                if (myValue.Description.CheckValue != value)
                {
                    myValue.Description.CheckValue = value;
                    OnScalarChanged(nameof(CheckValue));
                }
            }
        }
        public double LimitCheckValue
        {
            get
            {
                return myValue.Description.LimitCheckValue;
            }
            set
            {
                if (myValue.Description.LimitCheckValue != value)
                {
                    myValue.Description.LimitCheckValue = value;
                    OnScalarChanged(nameof(LimitCheckValue));
                }
            }
        }

        public int DefaultMaterialID
        {
            get { return myValue.Description.DefaultMaterialID; }
            set
            {
                if (myValue.Description.DefaultMaterialID != value)
                {
                    myValue.Description.DefaultMaterialID = value;
                    OnScalarChanged(nameof(DefaultMaterialID));
                }
            }
        }

        /// <summary>
        /// This returns the model's own dictionary, not a copy. After adding, removing or editing
        /// beams through it, call ChengedOnBeams so the change is reported under nameof(BeamsPtr).
        /// </summary>
        public Dictionary<int, GeomData> BeamsPtr { get { return myValue.Beams; } }
        public void ChengedOnBeams() { OnScalarChanged(nameof(BeamsPtr)); }
        public Dictionary<int, CalcCaseData> LoadsPtr { get { return myValue.Loads; } }
        public Dictionary<int, LoadImpulseData> LoadImpulsesPtr { get { return myValue.LoadImpulses; } }
        public Dictionary<int, InternalForcesData> ForcesPtr { get { return myValue.Forces; } }

        public void ChengedOnLoads() { OnScalarChanged(nameof(LoadsPtr)); }
        public void ChengedOnForces() { OnScalarChanged(nameof(ForcesPtr)); }
        /// <summary>
        /// Unlike the other Chenged* methods, this one reports under whatever name the caller
        /// passes, which is null by default.
        /// </summary>
        public void ChengedOnLoadImpulses(string propname = null) { OnScalarChanged(propname); }

        public Dictionary<int, ReinforData> ReinforcementsPtr { get { return myValue.Reinforcements; } }
        public Dictionary<int, SectionResultSettings> ResultSectionsPtr { get { return myValue.ResultSections; } }
        public Dictionary<int, CheckSetting> CheckSettingsPtr { get { return myValue.CheckSettings; } }
        public Dictionary<int, SyneLin.Common.Parameters.ParameterData> ParametersPtr { get { return myValue.Parameters; } }
        public Dictionary<int, SyneLin.Common.Parameters.ParameterModelLink> ParamModelLinkPtr { get { return myValue.ParamModelLinks; } }

        /// <summary>
        /// Changes to CheckSettingsPtr are reported through this method under
        /// nameof(CheckSettingsPtr).
        /// </summary>
        public void ChengedOnOpCommands() { OnScalarChanged(nameof(CheckSettingsPtr)); }
        public void ChangedOnParameters() { OnScalarChanged(nameof(ParametersPtr)); }
        public void ChangedOnParamModelLinks() { OnScalarChanged(nameof(ParamModelLinkPtr)); }

        public AmericanSubcode DesignSubcode
        {
            get { return myValue.Description.DesignSubcode; }
            set
            {
                if (myValue.Description.DesignSubcode != value)
                {
                    myValue.Description.DesignSubcode = value;
                    OnScalarChanged(nameof(DesignSubcode));
                }
            }
        }

        /// <summary>
        /// This is the live header object, visible only inside the assembly. Writing through it
        /// reports no change.
        /// </summary>
        internal DRDHeaderData HeaderDataPtr { get { return myValue.Description; } }
        /// <summary>
        /// The getter copies the header into a new DRDHeaderData, or returns an empty one when
        /// Description is null. The setter returns early when Equals(value, true) holds. Otherwise
        /// it copies value over the stored header and puts the original BimID back, so the item
        /// keeps its identity. For example, if the stored BimID is G1 and the value carries G2, G1
        /// remains after the copy.
        /// </summary>
        public DRDHeaderData HeaderData
        {
            get
            {
                DRDHeaderData gen = new DRDHeaderData();
                if (myValue.Description != null)
                    myValue.Description.Copy(gen);
                return gen;
            }
            set
            {
                if (myValue.Description.Equals(value, true))
                    return;
                System.Guid id = myValue.Description.BimID;
                value.Copy(myValue.Description);
                myValue.Description.BimID = id;
                OnScalarChanged(nameof(HeaderData));
            }
        }

        public System.Guid DRDesignId { get { return HeaderDataPtr.BimID; } }
        /// <summary>
        /// This replaces only the header's BimID with a new Guid, which is what DRDesignId then
        /// returns, and reports a change with a null name.
        /// </summary>
        public void GenerateNewDRDesingItemID()
        {
            myValue.Description.BimID = System.Guid.NewGuid();
            OnScalarChanged(null);
        }
        public override int GetID(Data.MainData from)
        {
            return from.MemberDataId;
        }

        public override void SetID(Data.MainData to, int id)
        {
            to.MemberDataId = id;
        }

        /// <summary>
        /// The copy itself is done by Data.MainData.Copy, and nothing is reported here.
        /// </summary>
        public override void Copy(Data.MainData from, Data.MainData to)
        {
            from.Copy(to);
        }

        /// <summary>
        /// Unlike Name, this text is neither trimmed nor null-guarded, and the comparison is exact.
        /// </summary>
        public string ReportCommentary
        {
            get { return myValue.Description.ReportCommentary; }
            set
            {
                if (myValue.Description.ReportCommentary == value)
                    return;
                myValue.Description.ReportCommentary = value;
                OnScalarChanged(nameof(ReportCommentary));
            }
        }
    }
}
