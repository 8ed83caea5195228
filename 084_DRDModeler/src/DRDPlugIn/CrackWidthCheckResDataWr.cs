using System.Windows;
using Unity;
using System.Xml.Schema;
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
	#region сonverted data classes

	/// <summary>
	/// Результат проверки трещиностойкости для таблицы результатов
	/// </summary>
	public class CrackWidthCheckResDataWr : BaseCheckResDataWr<CrackWidthCheckResData>
	{

		#region PROPERTIES

		/// <summary>   Source member: CheckReference. </summary>
		public string CheckReference
		{
			get {  return myValue.CheckReference; }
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

		/// <summary>The critical point of the crack spacing, the same as <see cref="Point"/>; its Y is the model's Z.</summary>
		public Point CriticalPointSr
		{
			get { return myValue.Point; }
		}

		/// <summary>   Source member: Point. </summary>
		public Point Point
		{
			get { return myValue.Point; }
		}

		/// <summary>   Source member: Wst. </summary>
		public double Wst
		{
			get { return myValue.Wst; }
		}

		/// <summary>   Source member: Wsttot. </summary>
		public double Wsttot
		{
			get { return myValue.Wsttot; }
		}

		/// <summary>   Source member: Wtot. </summary>
		public double Wtot
		{
			get { return myValue.Wtot; }
		}

		/// <summary>   Source member: WstCheckValue. </summary>
		public double WstCheckValue
		{
			get { return myValue.WstCheckValue; }
		}

		/// <summary>   Source member: Wlt. </summary>
		public double Wlt
		{
			get { return myValue.Wlt; }
		}

		/// <summary>   Source member: WltCheckValue. </summary>
		public double WltCheckValue
		{
			get { return myValue.WltCheckValue; }
		}

		/// <summary>   Source member: ExtremeValues. </summary>
		public System.Collections.Generic.IList<string> ExtremeValues
		{
			get { return myValue.ExtremeValues; }
		}

		/// <summary>   Source member: Epscm. </summary>
		public double Epscm
		{
			get { return myValue.Epscm; }
		}

		/// <summary>   Source member: Epsm. </summary>
		public double Epsm
		{
			get { return myValue.Epsm; }
		}

		/// <summary>   Source member: Fctm. </summary>
		public double Fctm
		{
			get { return myValue.Fctm; }
		}

		/// <summary>   Source member: Ec. </summary>
		public double Ec
		{
			get { return myValue.Ec; }
		}

		/// <summary>   Source member: Sr. </summary>
		public double Sr
		{
			get { return myValue.Sr; }
		}

		/// <summary>   Source member: Fi. </summary>
		public double Fi
		{
			get { return myValue.Fi; }
		}

		/// <summary>   Source member: Roeff. </summary>
		public double Roeff
		{
			get { return myValue.Roeff; }
		}

		/// <summary>   Source member: Wb. </summary>
		public double Wb
		{
			get { return myValue.Wb; }
		}

		/// <summary>   Source member: Thetar. </summary>
		public double Thetar
		{
			get { return myValue.Thetar; }
		}

		/// <summary>   Source member: Thetab. </summary>
		public double Thetab
		{
			get { return myValue.Thetab; }
		}

		#endregion

		/// Constructor
		[InjectionConstructor]
		public CrackWidthCheckResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(CrackWidthCheckResData from, CrackWidthCheckResData to)
		{
			// Copying goes through a shared reflection helper, so a property added to
			// CrackWidthCheckResData is carried over with no change here.
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from,to);
		}

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			// A fresh table replaces whatever the shared static slot for this data type held, so
			// the registrations below are the whole set; a property left out is shown as a raw
			// number without conversion.
			DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable = new MyUnitPropertyTable();
				// Each string must match a property name exactly, since the table is keyed by
				// name; renaming a property without renaming its entry here drops its unit
				// silently.
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("CalculatedValue", MyUnit.CrackWidth);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("LimitationValue", MyUnit.CrackWidth);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Wst", MyUnit.CrackWidth);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Wsttot", MyUnit.CrackWidth);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Wtot", MyUnit.CrackWidth);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Wlt", MyUnit.CrackWidth);
				// The two check values are registered as coefficients, not crack widths, so they
				// are shown unitless next to the widths they compare.
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("WstCheckValue", MyUnit.Coefficient);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("WltCheckValue", MyUnit.Coefficient);
				// Strains are ratios and the tensile strength and modulus are stresses, so each
				// converts with its own unit and never with the crack width unit.
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Epscm", MyUnit.Ratio);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Epsm", MyUnit.Ratio);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Fctm", MyUnit.Stress);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Ec", MyUnit.Stress);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Sr", MyUnit.SmallLength);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Fi", MyUnit.SmallLength);
				// Roeff and both theta values are plain factors; Sr and Fi convert as small
				// lengths.
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Roeff", MyUnit.Factor);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Wb", MyUnit.CrackWidth);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Thetar", MyUnit.Factor);
				DiWrapper<CrackWidthCheckResData>.myUnitPropertyTable.AddUnitInfo("Thetab", MyUnit.Factor);
		}
	}
	#endregion
}
