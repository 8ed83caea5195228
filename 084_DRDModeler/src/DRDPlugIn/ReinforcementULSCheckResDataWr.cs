using System.Windows;
using Unity;
using System.Xml.Schema;

namespace DRDModeler.DRDPlugIn
{
	#region сonverted data classes

	/// <summary>
	/// Результат расчета Предельная прочность для таблицы результатов
	/// </summary>
	public class ReinforcementULSCheckResDataWr : BaseCheckResDataWr<ReinforcementULSCheckResData>
	{

		/// Constructor
		[InjectionConstructor]
		public ReinforcementULSCheckResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(ReinforcementULSCheckResData from, ReinforcementULSCheckResData to)
		{
			// No properties are exposed and InitializeUnits registers nothing, so this wrapper
			// only copies the data.
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from,to);
		}

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
		}
	}
	#endregion
}
