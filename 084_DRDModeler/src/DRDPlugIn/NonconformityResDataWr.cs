using System.Collections.Generic;
using Unity;
using System.Xml.Schema;
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// класс данные нарушения
	/// </summary>
	public class NonconformityResDataWr : BaseCheckResDataWr<NonconformityResData>
	{

		#region PROPERTIES

		/// <summary>   Source member: Description. </summary>
		public string Description
		{
			// Severity is an int, and the flag and names list have no units, so the table below
			// stays empty.
			get { return myValue.Description; }
		}

		/// <summary>   Source member: Severity. </summary>
		public int Severity
		{
			get { return myValue.Severity; }
		}

		/// <summary>The names of the items the non-conformity is found on, the same as <see cref="ItemNames"/>.</summary>
		public List<string> SourceItems
		{
			get { return myValue.ItemNames; }
		}

		/// <summary>   Source member: ItemNames. </summary>
		public List<string> ItemNames
		{
			get { return myValue.ItemNames; }
		}

		/// <summary>   Source member: PresentInNoncTable. </summary>
		public bool PresentInNoncTable
		{
			get { return myValue.PresentInNoncTable; }
		}

		#endregion

		/// Constructor.
		[InjectionConstructor]
		public NonconformityResDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary> Copy By Reflection.
		/// </summary>
		public override void Copy(NonconformityResData from, NonconformityResData to)
		{
			SyneLin.Common.MyUnitConvertUtil.CopyFromTo(from,to);
		} // Copy.

		/// <inheritdoc />
		protected override void InitializeUnits()
		{
			// The empty table still replaces the shared static one, so nothing is converted for
			// this type.
			DiWrapper<NonconformityResData>.myUnitPropertyTable = new MyUnitPropertyTable();
		}
	}
}
