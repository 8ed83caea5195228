using System;
using System.Windows;
using Unity;
using System.Xml.Schema;
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Класс напряжений в месте разрушения и критерия разделения  для таблицы результатов расчета по переходам
	/// </summary>
	public class BondModelCheckResDataWr : BaseCheckResDataWr<BondModelCheckResData>
	{

		#region PROPERTIES

		/// <summary>   Source member: TauMax. </summary>
		public double TauMax
		{
			get { return myValue.TauMax; }
		}

		/// <summary>   Source member: SigmaMax. </summary>
		public double SigmaMax
		{
			get { return myValue.SigmaMax; }
		}

		/// <summary>   Source member: EpsMax. </summary>
		public double EpsMax
		{
			get { return myValue.EpsMax; }
		}

		/// <summary>   Source member: SigmaCheck. </summary>
		public double SigmaCheck
		{
			get { return myValue.SigmaCheck; }
		}

		/// <summary>   Source member: EndForce. </summary>
		public double EndForce
		{
			get { return myValue.EndForce; }
		}

		/// <summary>   Source member: NForce. </summary>
		public double NForce
		{
			get { return myValue.NForce; }
		}

		/// <summary>   Source member: NForceLim. </summary>
		public double NForceLim
		{
			get { return myValue.NForceLim; }
		}

		/// <summary>   Source member: PointX. </summary>
		public double PointX
		{
			get { return myValue.PointX; }
		}

		/// <summary>   Source member: PointY. </summary>
		public double PointY
		{
			get { return myValue.PointY; }
		}

		/// <summary>   Source member: Element1DValues. </summary>
		public System.Collections.Generic.IList<Tuple<int,bool>> Element1DValues
		{
			get { return myValue.Element1DValues; }
		}

		#endregion

		/// Constructor
		[InjectionConstructor]
		public BondModelCheckResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(BondModelCheckResData from, BondModelCheckResData to)
		{
			// The Element1DValues list is copied along with the numbers by the same reflection
			// helper.
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from,to);
		} // Copy.

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			// The keys must match the property names below exactly; a misspelt key leaves that
			// property unconverted.
			DiWrapper<BondModelCheckResData>.myUnitPropertyTable = new MyUnitPropertyTable();
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("TauMax", MyUnit.Stress);
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("SigmaMax", MyUnit.Stress);
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("EpsMax", MyUnit.Ratio);
				// SigmaCheck is registered as a coefficient, so it stays unitless
				// beside the stresses it is checked against.
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("SigmaCheck", MyUnit.Coefficient);
				// EndForce and NForce convert as forces, while PointX and PointY use the general
				// length unit rather than the small one.
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("EndForce", MyUnit.Force);
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("NForce", MyUnit.Force);
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("NForceLim", MyUnit.Force);
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("PointX", MyUnit.Length);
				DiWrapper<BondModelCheckResData>.myUnitPropertyTable.AddUnitInfo("PointY", MyUnit.Length);
		}
	}

	/// <summary>
	/// Wrapper for a single deflection value with its position; only the two positions have units.
	/// </summary>
	public class DeflectionResDataWr : BaseCheckResDataWr<DeflectionResData>
	{
		#region PROPERTIES
        
		/// <summary>   Source member: Deflection. </summary>
		public double Deflection
		{
			// Deflection has no unit entry in InitializeUnits, so this value is shown as stored,
			// without deflection unit conversion.
			get { return myValue.Deflection; }
		}
        
		/// <summary>   Source member: DeflectionType. </summary>
		public string DeflectionType
		{
			get { return myValue.DeflectionType; }
		}
        
		/// <summary>   Source member: PositionX. </summary>
		public double PositionX
		{
			get { return myValue.PositionX; }
		}
        
		/// <summary>   Source member: PositionZ. </summary>
		public double PositionZ
		{
			get { return myValue.PositionZ; }
		}

		#endregion

		/// Constructor.
		[InjectionConstructor]
		public DeflectionResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(DeflectionResData from,
			DeflectionResData to)
		{
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from, to);
		}
        
		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			// Only PositionX and PositionZ are registered; DeflectionType is text and needs no
			// entry.
			DiWrapper<DeflectionResData>.myUnitPropertyTable =
				new MyUnitPropertyTable();
			// X позиция
			DiWrapper<DeflectionResData>.myUnitPropertyTable.AddUnitInfo("PositionX", MyUnit.Length);
			// Z позиция
			DiWrapper<DeflectionResData>.myUnitPropertyTable.AddUnitInfo("PositionZ", MyUnit.Length);
		}
	}

	/// <summary>
	/// Wrapper for the tensile strain at a position.
	/// </summary>
	public class TensileStrainResDataWr : BaseCheckResDataWr<TensileStrainResData>
	{
		#region PROPERTIES

		/// <summary>   Source member: Eps1. </summary>
		public double Eps1
		{
			get { return myValue.Eps1; }
		}

		/// <summary>   Source member: PositionX. </summary>
		public double PositionX
		{
			get { return myValue.PositionX; }
		}

		/// <summary>   Source member: PositionZ. </summary>
		public double PositionZ
		{
			get { return myValue.PositionZ; }
		}

		#endregion

		/// Constructor
		[InjectionConstructor]
		public TensileStrainResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(TensileStrainResData from, TensileStrainResData to)
		{
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from, to);
		}

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			DiWrapper<TensileStrainResData>.myUnitPropertyTable =
				new MyUnitPropertyTable();
			// Strain is registered as a ratio, matching Epsm and EpsMax in the other wrappers.
			DiWrapper<TensileStrainResData>.myUnitPropertyTable.AddUnitInfo("Eps1", MyUnit.Ratio);
			// X позиция
			DiWrapper<TensileStrainResData>.myUnitPropertyTable.AddUnitInfo("PositionX", MyUnit.Length);
			// Z позиция
			DiWrapper<TensileStrainResData>.myUnitPropertyTable.AddUnitInfo("PositionZ", MyUnit.Length);
		}
	}

	/// <summary>
	/// Wrapper for the effective and geometric reinforcement ratios, all four shown as percentages.
	/// </summary>
	public class ReinforcementRatioResDataWr : BaseCheckResDataWr<ReinforcementRatioResData>
	{
		#region PROPERTIES
        
		/// <summary>   Source member: ReinfRatioMax_Eff. </summary>
		public double ReinfRatioMax_Eff
		{
			get { return myValue.ReinfRatioMax_Eff; }
		}
        
		/// <summary>   Source member: ReinfRatioMin_Eff. </summary>
		public double ReinfRatioMin_Eff
		{
			get { return myValue.ReinfRatioMin_Eff; }
		}
        
		/// <summary>   Source member: ReinfRatioMax_Geom. </summary>
		public double ReinfRatioMax_Geom
		{
			get { return myValue.ReinfRatioMax_Geom; }
		}
        
		/// <summary>   Source member: ReinfRatioMin_Geom. </summary>
		public double ReinfRatioMin_Geom
		{
			get { return myValue.ReinfRatioMin_Geom; }
		}

		#endregion

		/// Constructor.
		[InjectionConstructor]
		public ReinforcementRatioResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(
			ReinforcementRatioResData from, ReinforcementRatioResData to)
		{
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from, to);
		}
        
		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			DiWrapper<ReinforcementRatioResData>.myUnitPropertyTable =
				new MyUnitPropertyTable();
			// Относительное расчётное содержание продольной арматуры
			DiWrapper<ReinforcementRatioResData>.myUnitPropertyTable.AddUnitInfo("ReinfRatioMax_Eff", MyUnit.Percentage);
			// Minimum and maximum share the Percentage unit, so both bounds are scaled the same
			// way when displayed.
			DiWrapper<ReinforcementRatioResData>.myUnitPropertyTable.AddUnitInfo("ReinfRatioMin_Eff", MyUnit.Percentage);
			// Относительное геом. содержание продольной арматуры
			DiWrapper<ReinforcementRatioResData>.myUnitPropertyTable.AddUnitInfo("ReinfRatioMax_Geom", MyUnit.Percentage);
			DiWrapper<ReinforcementRatioResData>.myUnitPropertyTable.AddUnitInfo("ReinfRatioMin_Geom", MyUnit.Percentage);
		}
	}
}
