using System;
using System.Collections.Generic;
using CI.Common.UnitConverters;

namespace SyneLin.Common
{
    /// <summary>
    /// What every data wrapper shares whatever its item: the units its values are shown in and the
    /// comparison of entered text with shown text. A wrapper keeps the unit of each value as a unit
    /// number (its <c>myUnitPropertyTable</c>, the number that <c>getUnit</c> takes); these numbers
    /// are the wrappers' own, not <see cref="TypeUnit"/>'s.
    /// </summary>
    public abstract class DiWrapper_Base
    {
        /// <summary>The unit number of a length of a member (the LTB restraints' effective length).</summary>
        public const int UnitMemberLength = 1;

        /// <summary>The unit number of a force (N, Vy, Vz of the internal forces).</summary>
        public const int UnitForce = 3;

        /// <summary>The unit number of a moment (Mx, My, Mz of the internal forces).</summary>
        public const int UnitMoment = 6;

        /// <summary>The unit number of a weight (of a connection or a design).</summary>
        public const int UnitWeight = 30;

        // The unit numbers that the wrappers give, and the kind of quantity of CI.Common.UnitConverters each is shown as.
        private static readonly Dictionary<int, UnitsEnum> unitKinds = new Dictionary<int, UnitsEnum>
        {
            { UnitMemberLength, UnitsEnum.GL },
            { UnitForce, UnitsEnum.Force },
            { UnitMoment, UnitsEnum.Moment },
            { UnitWeight, UnitsEnum.Mass },
            { (int)MyUnit.None, UnitsEnum.NoUnit },
            { (int)MyUnit.SmallLength, UnitsEnum.PL },
            { (int)MyUnit.Deflection, UnitsEnum.Deflection },
            { (int)MyUnit.CrackWidth, UnitsEnum.CrackWidth },
            { (int)MyUnit.Stress, UnitsEnum.Stress },
            { (int)MyUnit.Ratio, UnitsEnum.Strain },
            { (int)MyUnit.Coefficient, UnitsEnum.CheckValue },
            { (int)MyUnit.Factor, UnitsEnum.Coeff },
            { (int)MyUnit.Percentage, UnitsEnum.CheckValue },
        };

        /// <summary>
        /// Tells whether two texts stand for the same number: both read as numbers
        /// (<see cref="Utilities.TryParseD"/>) and equal within a relative 1e-9, or else the same text.
        /// </summary>
        public static bool AreDoublesEqual(string a, string b)
        {
            if (Utilities.TryParseD(a, out double x) && Utilities.TryParseD(b, out double y))
                return Math.Abs(x - y) <= 1e-9 * Math.Max(1.0, Math.Max(Math.Abs(x), Math.Abs(y)));
            return string.Equals(a, b, StringComparison.Ordinal);
        }

        /// <summary>The kind of quantity that a unit number is shown as.</summary>
        /// <exception cref="ArgumentOutOfRangeException">No wrapper gives that unit number.</exception>
        protected static UnitsEnum UnitKind(int unit)
        {
            if (!unitKinds.TryGetValue(unit, out UnitsEnum kind))
                throw new ArgumentOutOfRangeException(nameof(unit), unit, "unknown unit number");
            return kind;
        }

        /// <summary>A value in the base unit (m, N, Nm, kg), as shown in the unit chosen for its unit number.</summary>
        protected double getUnit(double value, int unit)
        {
            return UnitDataControler.Instance.Convert(UnitKind(unit), value);
        }

        /// <summary>A value entered in the unit chosen for its unit number, in the base unit.</summary>
        protected double setUnit(double value, int unit)
        {
            return UnitDataControler.Instance.ConvertBack(UnitKind(unit), value);
        }

        /// <summary>The same as <see cref="getUnit"/>.</summary>
        protected double GetValueInUnit(double value, int unit)
        {
            return getUnit(value, unit);
        }

        /// <summary>The same as <see cref="getUnit"/>.</summary>
        protected double ConvertFromSIUnits(double value, int unit)
        {
            return getUnit(value, unit);
        }

        /// <summary>The same as <see cref="setUnit"/>.</summary>
        protected double ConvertToSIUnits(double value, int unit)
        {
            return setUnit(value, unit);
        }

        /// <summary>A length of a member in metres, as shown in the member length's unit.</summary>
        protected double FromInternalLength(double value)
        {
            return getUnit(value, UnitMemberLength);
        }

        /// <summary>A length of a member entered in the member length's unit, in metres.</summary>
        protected double ToInternalLength(double value)
        {
            return setUnit(value, UnitMemberLength);
        }

        /// <summary>
        /// The units that a wrapper shows its members' lengths in: the structure's lengths of
        /// CI.Common.UnitConverters, the same for every wrapper.
        /// </summary>
        protected static IUnitsDataItem GetMemberLengthUnits(IDiWrapper wrapper)
        {
            return UnitDataControler.Instance.UnitDataObject(UnitKind(UnitMemberLength));
        }
    }
}
