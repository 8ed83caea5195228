using System;
using SyneLin.Common;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	#region сonverted data classes

	/// <summary>
	/// Результат расчета реакций  для таблицы результатов и сообщений
	/// </summary>
	public class ReactionResDataWr : BaseCheckResDataWr<ReactionResData>
	{

		#region PROPERTIES

		/// <summary>   Source member: Fx. </summary>
		public double Fx
		{
			// Fx and Fz convert as forces and My as a bending moment; Type, SubType and the Ws
			// data fields carry no units.
			get { return myValue.Fx; }
		}

		/// <summary>   Source member: Fz. </summary>
		public double Fz
		{
			get { return myValue.Fz; }
		}

		/// <summary>   Source member: My. </summary>
		public double My
		{
			get { return myValue.My; }
		}

		/// <summary>   Source member: Type. </summary>
		public ReactionResData.ReactionType Type
		{
			get { return myValue.Type; }
		}

		/// <summary>   Source member: SubType. </summary>
		public ReactionResData.ReactionType SubType
		{
			get { return myValue.SubType; }
		}

		/// <summary>   The reaction's kind as its summary names it (the subkind). </summary>
		public ReactionResData.ReactionType ResultType
		{
			get { return myValue.SubType; }
		}

		/// <summary>   Source member: WsDataId. </summary>
		public int WsDataId
		{
			get { return myValue.WsDataId; }
		}

		/// <summary>   Source member: WsDataName. </summary>
		public string WsDataName
		{
			get { return myValue.WsDataName; }
		}

		#endregion

		/// Constructor
		[InjectionConstructor]
		public ReactionResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(ReactionResData from, ReactionResData to)
		{
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from,to);
		}

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			// Fresh table for ReactionResData; the Ws id and name are left out because they are
			// identifiers, not measured values.
			DiWrapper<ReactionResData>.myUnitPropertyTable = new MyUnitPropertyTable();
				// X СИЛА
				DiWrapper<ReactionResData>.myUnitPropertyTable.AddUnitInfo("Fx", MyUnit.Force);
				// Z СИЛА
				DiWrapper<ReactionResData>.myUnitPropertyTable.AddUnitInfo("Fz", MyUnit.Force);
				// МОМЕНТ
				DiWrapper<ReactionResData>.myUnitPropertyTable.AddUnitInfo("My", MyUnit.BendingMoment);
		}
	}
	#endregion
}
