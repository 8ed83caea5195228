using System.Windows;
using System.Xml.Schema;
using SyneLin.Common;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Результат проверок предпосылок расчета для таблицы результатов
	/// </summary>
	public class CalculationPresumptionResDataWr : BaseCheckResDataWr<CalculationPresumptionResData>
	{

		#region PROPERTIES

		/// <summary>   Source member: TypeResult. </summary>
		public CheckSetupData.TypeTable TypeResult
		{
			// The type, the description text and the two flags carry no unit, so none are
			// registered below.
			get { return myValue.TypeResult; }
		}

		/// <summary>   Source member: Description. </summary>
		public string Description
		{
			get { return myValue.Description; }
		}

		/// <summary>   Source member: PresentInResultTable. </summary>
		public bool PresentInResultTable
		{
			get { return myValue.PresentInResultTable; }
		}

		/// <summary>The same as <see cref="TypeResult"/>, the name the view model reads.</summary>
		public CheckSetupData.TypeTable TypeTable
		{
			get { return myValue.TypeResult; }
		}

		/// <summary>The same as <see cref="PresentInResultTable"/>, the name the view model reads.</summary>
		public bool PresentInTable
		{
			get { return myValue.PresentInResultTable; }
		}

		/// <summary>   Source member: PresentInReport. </summary>
		public bool PresentInReport
		{
			get { return myValue.PresentInReport; }
		}

		#endregion

		/// Constructor
		[InjectionConstructor]
		public CalculationPresumptionResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(CalculationPresumptionResData from, CalculationPresumptionResData to)
		{
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from,to);
		}

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			// An empty table is still assigned so this type never keeps a table left over from an
			// earlier setup; every value passes through unconverted.
			DiWrapper<CalculationPresumptionResData>.myUnitPropertyTable = new MyUnitPropertyTable();
		}
	}
}
