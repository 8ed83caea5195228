/*
 * Wraps a stored internal forces record and exposes its fields as properties. The three forces,
 * the three moments and the position are converted on every read with ConvertFromSIUnits and on
 * every write with ConvertToSIUnits, using the same code in both directions, so the record itself
 * holds SI values. Every setter writes to myValue and nulls TemporaryData. IsBegin and
 * PositionType do so only when the value actually changes.
 */
using System;
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Представляет собой обертку к данным. Данные хранятся в контейнере.
    /// Требует реализации методов: GetID, SetID, BeforeDelete.
    /// </summary>
    public class InternalForcesDataWr : DiWrapper<InternalForcesData>
    {
        [InjectionConstructor]
        public InternalForcesDataWr(IUnityContainer unity) : base(unity) { }

        public Guid CommandId
        {
            get { return myValue.CommandId; }
            set { myValue.CommandId = value; TemporaryData = null; }
        }
        public int BeamId
        {
            get { return myValue.BeamId; }
            set { myValue.BeamId = value; TemporaryData = null; }
        }
        public int MasterComponentId
        {
            get { return myValue.MasterComponentId; }
            set { myValue.MasterComponentId = value; TemporaryData = null; }
        }
        /// <summary>
        /// Forces N, Vy and Vz use conversion code 3, and moments Mx, My and Mz use code 6. A
        /// getter and its setter must pass the same code, or a value read and written back would
        /// not round-trip.
        /// </summary>
        public double N
        {
            get { return ConvertFromSIUnits(myValue.N, 3); }
            set { myValue.N = ConvertToSIUnits(value, 3); TemporaryData = null; }
        }
        public double Vy
        {
            get { return ConvertFromSIUnits(myValue.Vy, 3); }
            set { myValue.Vy = ConvertToSIUnits(value, 3); TemporaryData = null; }
        }
        public double Vz
        {
            get { return ConvertFromSIUnits(myValue.Vz, 3); }
            set { myValue.Vz = ConvertToSIUnits(value, 3); TemporaryData = null; }
        }
        public double Mx
        {
            get { return ConvertFromSIUnits(myValue.Mx, 6); }
            set { myValue.Mx = ConvertToSIUnits(value, 6); TemporaryData = null; }
        }
        public double My
        {
            get { return ConvertFromSIUnits(myValue.My, 6); }
            set { myValue.My = ConvertToSIUnits(value, 6); TemporaryData = null; }
        }
        public double Mz
        {
            get { return ConvertFromSIUnits(myValue.Mz, 6); }
            set { myValue.Mz = ConvertToSIUnits(value, 6); TemporaryData = null; }
        }
        /// <summary>
        /// Unlike most setters here, this one leaves TemporaryData alone when the assigned flag
        /// equals the stored one.
        /// </summary>
        public bool IsBegin
        {
            get { return myValue.IsBegin; }
            set
            {
                if (myValue.IsBegin != value)
                {
                    myValue.IsBegin = value;
                    TemporaryData = null;
                }
            }
        }
        /// <summary>
        /// Has no setter. Copy is the only code here that writes this flag.
        /// </summary>
        public bool IsInvalid { get { return myValue.IsInvalid; } }
        /// <summary>
        /// Position uses conversion code 1, separate from the force and moment codes.
        /// </summary>
        public double AbsPosition
        {
            get { return ConvertFromSIUnits(myValue.AbsPosition, 1); }
            set
            {
                myValue.AbsPosition = ConvertToSIUnits(value, 1);
                TemporaryData = null;
            }
        }
        public InternalForcesPosType PositionType
        {
            get { return myValue.PositionType; }
            set
            {
                if (value != myValue.PositionType)
                {
                    myValue.PositionType = value;
                    TemporaryData = null;
                }
            }
        }

        public override int GetID(InternalForcesData from)
        {
            return from.ID;
        }

        public override void SetID(InternalForcesData to, int id)
        {
            to.ID = id;
        }

        /// <summary>
        /// Copies the raw stored values, so no unit conversion applies. ID is excluded and left to
        /// SetID. IsInvalid is carried over even though the wrapper exposes it as read-only.
        /// </summary>
        public override void Copy(InternalForcesData from, InternalForcesData to)
        {
            to.BeamId = from.BeamId;
            to.CommandId = from.CommandId;
            to.IsBegin = from.IsBegin;
            to.IsInvalid = from.IsInvalid;
            to.Mx = from.Mx;
            to.My = from.My;
            to.Mz = from.Mz;
            to.N = from.N;
            to.MasterComponentId = from.MasterComponentId;
            to.Vy = from.Vy;
            to.Vz = from.Vz;
            to.AbsPosition = from.AbsPosition;
            to.PositionType = from.PositionType;
        }
    }

}
