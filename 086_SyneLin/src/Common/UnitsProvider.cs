using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.UnitConverters;

namespace SyneLin.Common
{
	/// <summary>
	/// The units of the Ws applications: each kind of quantity (<see cref="TypeUnit"/>) is shown as a kind of
	/// quantity of CI.Common.UnitConverters, in the unit that the user chose for it there.
	/// </summary>
	public class UnitsProvider : IUnitsProvider
	{
		private static readonly Lazy<UnitsProvider> instance = new Lazy<UnitsProvider>(() => new UnitsProvider());

		/// <summary>Initializes a new instance of the <see cref="UnitsProvider"/> class.</summary>
		public UnitsProvider()
		{
			this.Units = Enum.GetValues(typeof(TypeUnit)).Cast<TypeUnit>().Distinct().Where(t => t != TypeUnit.None)
				.ToDictionary(t => t, t => (IUnitData)new UnitData(t, KeyOf(t)));
		}

		/// <summary>Gets the one instance that the applications register.</summary>
		public static UnitsProvider Instance => instance.Value;

		/// <inheritdoc/>
		public IDictionary<TypeUnit, IUnitData> Units { get; }

		/// <inheritdoc/>
		public IDictionary<TypeUnit, IUnitData> Get()
		{
			return this.Units;
		}

		/// <summary>Returns the kind of quantity of CI.Common.UnitConverters that a kind of the Ws units is shown as.</summary>
		public static UnitsEnum KeyOf(TypeUnit type)
		{
			switch (type)
			{
				case TypeUnit.Length:
				case TypeUnit.Dimension:
				case TypeUnit.Distance:
					return UnitsEnum.PL;
				case TypeUnit.Geometry3D:
					return UnitsEnum.GL;
				case TypeUnit.Angle:
					return UnitsEnum.PhyAngle;
				case TypeUnit.Force:
					return UnitsEnum.Force;
				case TypeUnit.Moment:
					return UnitsEnum.Moment;
				case TypeUnit.Stress:
					return UnitsEnum.Stress;
				case TypeUnit.Strain:
				case TypeUnit.StrainDiagram:
					return UnitsEnum.Strain;
				case TypeUnit.Ratio:
					return UnitsEnum.Ratio;
				case TypeUnit.CrackWidth:
					return UnitsEnum.CrackWidth;
				case TypeUnit.Percentage:
					return UnitsEnum.ReinfRatio;
				case TypeUnit.SectKoef:
					return UnitsEnum.Coeff;
				case TypeUnit.Number:
					return UnitsEnum.Number;
				case TypeUnit.Stiffness:
					return UnitsEnum.STIF_F_G;
				case TypeUnit.Thickness:
					return UnitsEnum.Thickness;
				case TypeUnit.ForcePerUnitLength:
					return UnitsEnum.F_L;
				case TypeUnit.Displacement:
					return UnitsEnum.Deflection;
				case TypeUnit.Density:
					return UnitsEnum.MassToVolume;
				case TypeUnit.UnitRotation:
					return UnitsEnum.Rotation;
				default:
					return UnitsEnum.NoUnit;
			}
		}
	}
}
