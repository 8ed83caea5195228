using System.Windows;
using System.Xml.Schema;
using SyneLin.Common;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Результат проверки малозначительного прогиба для таблицы результатов
	/// </summary>
	public class DeflectionCheckResDataWr : BaseCheckResDataWr<DeflectionCheckResData>
	{

		#region PROPERTIES

		/// <summary>   Source member: DisplayExpression. </summary>
		public string DisplayExpression
		{
			get { return myValue.DisplayExpression; }
		}

		/// <summary>   Source member: CheckReference. </summary>
		public string CheckReference
		{
			get { return myValue.CheckReference; }
		}

		/// <summary>   Source member: CalculatedValue. </summary>
		public double CalculatedValue
		{
			get { return myValue.CalculatedValue; }
		}

		/// <summary>   Source member: LimitationValue. </summary>
		public double LimitationValue
		{
			get { return myValue.LimitationValue; }
		}

		/// <summary>   Source member: Ust. </summary>
		public double Ust
		{
			get { return myValue.Ust; }
		}

		/// <summary>   Source member: Uxst. </summary>
		public double Uxst
		{
			get { return myValue.Uxst; }
		}

		/// <summary>   Source member: Uzst. </summary>
		public double Uzst
		{
			get { return myValue.Uzst; }
		}

		/// <summary>   Source member: Utot. </summary>
		public double Utot
		{
			get { return myValue.Utot; }
		}

		/// <summary>   Source member: Uxtot. </summary>
		public double Uxtot
		{
			get { return myValue.Uxtot; }
		}

		/// <summary>   Source member: Uztot. </summary>
		public double Uztot
		{
			get { return myValue.Uztot; }
		}

		/// <summary>   Source member: Ult. </summary>
		public double Ult
		{
			get { return myValue.Ult; }
		}

		/// <summary>   Source member: Uxlt. </summary>
		public double Uxlt
		{
			get { return myValue.Uxlt; }
		}

		/// <summary>   Source member: Uzlt. </summary>
		public double Uzlt
		{
			get { return myValue.Uzlt; }
		}

		/// <summary>   Source member: DeltaU. </summary>
		public double DeltaU
		{
			get { return myValue.DeltaU; }
		}

		/// <summary>   Source member: DeltaUx. </summary>
		public double DeltaUx
		{
			get { return myValue.DeltaUx; }
		}

		/// <summary>   Source member: DeltaUz. </summary>
		public double DeltaUz
		{
			get { return myValue.DeltaUz; }
		}

		/// <summary>   Source member: DeltaUCheck. </summary>
		public double DeltaUCheck
		{
			get { return myValue.DeltaUCheck; }
		}

		/// <summary>The node of the extreme total deflection, the same as <see cref="Point"/>; its Y is the model's Z.</summary>
		public Point CriticalPointTot
		{
			get { return myValue.Point; }
		}

		/// <summary>   Source member: Point. </summary>
		public Point Point
		{
			get { return myValue.Point; }
		}

		/// <summary>   Source member: ExtremeValues. </summary>
		public System.Collections.Generic.IList<string> ExtremeValues
		{
			get { return myValue.ExtremeValues; }
		}

		#endregion

		/// Constructor
		[InjectionConstructor]
		public DeflectionCheckResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(DeflectionCheckResData from, DeflectionCheckResData to)
		{
			// Every property of DeflectionCheckResData is copied by reflection, including the text
			// fields DisplayExpression and CheckReference, which have no unit entry.
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from,to);
		}

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			// The table is rebuilt from empty each time; the static slot is shared by every
			// wrapper of DeflectionCheckResData.
			DiWrapper<DeflectionCheckResData>.myUnitPropertyTable = new MyUnitPropertyTable();
				// The calculated and limiting values use the same deflection unit as the component
				// values below, so they stay comparable after conversion.
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("CalculatedValue", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("LimitationValue", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Ust", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Uxst", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Uzst", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Utot", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Uxtot", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Uztot", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Ult", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Uxlt", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("Uzlt", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("DeltaU", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("DeltaUx", MyUnit.Deflection);
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("DeltaUz", MyUnit.Deflection);
				// DeltaUCheck is the only coefficient here; registering it as a deflection would
				// scale it as a length.
				DiWrapper<DeflectionCheckResData>.myUnitPropertyTable.AddUnitInfo("DeltaUCheck", MyUnit.Coefficient);
		}
	}
}
