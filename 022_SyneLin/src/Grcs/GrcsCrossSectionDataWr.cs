/*
 * Adapts GrcsCrossSectionData to the DiWrapper base: ID is read and set on the data object, Copy
 * transfers text fields and the edited flag, and Cgx and Cgy expose myValue read-only.
 */
using Unity;

namespace SyneLin.Grcs
{
	public class GrcsCrossSectionDataWr : SyneLin.Common.DiWrapper<SyneLin.WsLibCssService.Grcs.GrcsCrossSectionData>
	{
		[InjectionConstructor]
		public GrcsCrossSectionDataWr(IUnityContainer unity) : base(unity)
		{
		}
		public override int GetID(SyneLin.WsLibCssService.Grcs.GrcsCrossSectionData from)
		{
			return from.ID;
		}

		public override void SetID(SyneLin.WsLibCssService.Grcs.GrcsCrossSectionData to, int id)
		{
			to.ID = id;
		}

		/// <summary>
		/// ID, Cgx and Cgy are not copied, so the target keeps its own.
		/// </summary>
		public override void Copy(SyneLin.WsLibCssService.Grcs.GrcsCrossSectionData from, SyneLin.WsLibCssService.Grcs.GrcsCrossSectionData to)
		{
			to.Name = from.Name;
			to.Description = from.Description;
			to.DisplayLabel = from.DisplayLabel;
			to.IsEdited = from.IsEdited;
		}
		/// <summary>
		/// With no setter, these values change only through myValue.
		/// </summary>
		public double Cgx
		{
			get
			{
				return myValue.Cgx;
			}
		}
		public double Cgy
		{
			get
			{
				return myValue.Cgy;
			}
		}
	}
}
