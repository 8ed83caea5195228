/*
 * Wraps a MemberDataData held in myValue and exposes its detailing defaults as properties. These
 * include cover, bar and stirrup lengths, anchorage, end types, direction of concreting and creep
 * coefficient. Each setter writes only when the new value differs, then calls OnMemberChanged with
 * the property name. GetID and SetID treat MemberDataId as the record id. CopyFull transfers every
 * exposed field from another wrapper in one step, reports a single change and saves.
 */
using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using SyneLin.DRDesign;
using Unity;

namespace DRDModeler.PlugIn
{
    public class MemberDataWr : DiWrapper<MemberDataData>
    {
        /// <summary>
        /// The unit table is created empty when the base supplies none. Because no entry is added,
        /// none of the properties here are unit-converted.
        /// </summary>
        [InjectionConstructor]
        public MemberDataWr(IUnityContainer unity) : base(unity)
        {
            if (myUnitPropertyTable == null)
            {
                myUnitPropertyTable = new System.Collections.Generic.Dictionary<string, int>();
            }
        }
        /// <summary>
        /// The getter trims, but the setter compares the raw stored text with the raw value before
        /// storing the trimmed value. For example, stored "B1" and value "B1 " differ, so "B1" is
        /// stored and a change is reported. A null value throws at Trim.
        /// </summary>
        public string Name
        {
            get
            {
                return myValue.Name.Trim();
            }
            set
            {
                if (myValue.Name != value)
                {
                    myValue.Name = value.Trim();
                    OnMemberChanged(nameof(Name));
                }
            }
        }
        /// <summary>
        /// The double setters use exact != comparison, so any bit-level difference, however small,
        /// is stored and reported.
        /// </summary>
        public double ConcreteCover
        {
            get
            {
                return myValue.ConcreteCover;
            }
            set
            {
                if (myValue.ConcreteCover != value)
                {
                    myValue.ConcreteCover = value;
                    OnMemberChanged(nameof(ConcreteCover));
                }
            }
        }
        public bool VerticalBarsNearEdge
        {
            get
            {
                return myValue.VerticalBarsNearEdge;
            }
            set
            {
                if (myValue.VerticalBarsNearEdge != value)
                {
                    myValue.VerticalBarsNearEdge = value;
                    OnMemberChanged(nameof(VerticalBarsNearEdge));
                }
            }
        }
        public double MinBarLength
        {
            get
            {
                return myValue.MinBarLength;
            }
            set
            {
                if (myValue.MinBarLength != value)
                {
                    myValue.MinBarLength = value;
                    OnMemberChanged(nameof(MinBarLength));
                }
            }
        }
        public double MinStirrupBranchLength
        {
            get
            {
                return myValue.MinStirrupBranchLength;
            }
            set
            {
                if (myValue.MinStirrupBranchLength != value)
                {
                    myValue.MinStirrupBranchLength = value;
                    OnMemberChanged(nameof(MinStirrupBranchLength));
                }
            }
        }
        public double DefaultAnchorageLengthFromDiam
        {
            get
            {
                return myValue.DefaultAnchorageLengthFromDiam;
            }
            set
            {
                if (myValue.DefaultAnchorageLengthFromDiam != value)
                {
                    myValue.DefaultAnchorageLengthFromDiam = value;
                    OnMemberChanged(nameof(DefaultAnchorageLengthFromDiam));
                }
            }
        }
        public double DefaultAnchorageLength
        {
            get
            {
                return myValue.DefaultAnchorageLength;
            }
            set
            {
                if (myValue.DefaultAnchorageLength != value)
                {
                    myValue.DefaultAnchorageLength = value;
                    OnMemberChanged(nameof(DefaultAnchorageLength));
                }
            }
        }

        public LongReinfEndType DefaultLongReinfEnd
        {
            get
            {
                return myValue.DefaultLongReinfEnd;
            }
            set
            {
                if (myValue.DefaultLongReinfEnd != value)
                {
                    myValue.DefaultLongReinfEnd = value;
                    OnMemberChanged(nameof(DefaultLongReinfEnd));
                }
            }
        }
        public StirrupEndType DefaultStirrupEnd
        {
            get
            {
                return myValue.DefaultStirrupEnd;
            }
            set
            {
                if (myValue.DefaultStirrupEnd != value)
                {
                    myValue.DefaultStirrupEnd = value;
                    OnMemberChanged(nameof(DefaultStirrupEnd));
                }
            }
        }

        public DefaultReinfEndType DefaultCutReinfEndType
        {
            get
            {
                return myValue.DefaultCutReinfEndType;
            }
            set
            {
                if (myValue.DefaultCutReinfEndType != value)
                {
                    myValue.DefaultCutReinfEndType = value;
                    OnMemberChanged(nameof(DefaultCutReinfEndType));
                }
            }
        }
        public DirectionOfConcreting DirectionOfConcreting
        {
            get
            {
                return myValue.DirectionOfConcreting;
            }
            set
            {
                if (myValue.DirectionOfConcreting != value)
                {
                    myValue.DirectionOfConcreting = value;
                    OnMemberChanged(nameof(DirectionOfConcreting));
                }
            }
        }

        public double CreepCoefficient
        {
            get
            {
                return myValue.CreepCoefficient;
            }
            set
            {
                if (myValue.CreepCoefficient != value)
                {
                    myValue.CreepCoefficient = value;
                    OnMemberChanged(nameof(CreepCoefficient));
                }
            }
        }
        /// <summary>
        /// The record id lives in MemberDataId, which has no property on this wrapper and is
        /// written only through SetID.
        /// </summary>
        public override int GetID(MemberDataData from)
        {
            return from.MemberDataId;
        }

        public override void SetID(MemberDataData to, int id)
        {
            to.MemberDataId = id;
        }

        public override void Copy(MemberDataData from, MemberDataData to)
        {
            from.Copy(to);
        }

        /// <summary>
        /// The source must be a MemberDataWr, because the as cast yields null otherwise and the
        /// first member access throws. The fields are assigned directly rather than through the
        /// setters, so no per-field notifications fire. Name arrives trimmed because it is read
        /// through wwr.Name. MemberDataId is not copied, so this record keeps its own id. One
        /// change with a null name is reported, and then Save is called.
        /// </summary>
        public override void CopyFull(IDiWrapper from)
        {
            MemberDataWr wwr = from as MemberDataWr;
            myValue.Name = wwr.Name;
            myValue.ConcreteCover = wwr.myValue.ConcreteCover;
            myValue.VerticalBarsNearEdge = wwr.myValue.VerticalBarsNearEdge;
            myValue.MinBarLength = wwr.myValue.MinBarLength;
            myValue.MinStirrupBranchLength = wwr.myValue.MinStirrupBranchLength;
            myValue.DefaultAnchorageLengthFromDiam = wwr.myValue.DefaultAnchorageLengthFromDiam;
            myValue.DefaultAnchorageLength = wwr.myValue.DefaultAnchorageLength;
            myValue.DefaultLongReinfEnd = wwr.myValue.DefaultLongReinfEnd;
            myValue.DefaultStirrupEnd = wwr.myValue.DefaultStirrupEnd;
            myValue.DefaultCutReinfEndType = wwr.myValue.DefaultCutReinfEndType;
            myValue.DirectionOfConcreting = wwr.myValue.DirectionOfConcreting;
            myValue.CreepCoefficient = wwr.myValue.CreepCoefficient;
            OnMemberChanged(null);
            Save();
        }

    }
}
