/*
 * Base for the code-value view models: it holds the current and default setups and the member and
 * check type filters. It exposes a fixed-size item array that a derived class fills. Count comes
 * from the derived SetupValueSize, and GetSetupItem looks an item up by id and applies the
 * filters.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.GFRP;
using GALVENO.StructModel.Common;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using SyneLin.OpenModel.CrossSection;
using SyneLin.Types;
using System;
using System.Windows;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	public abstract class HtmlCodeValuesViewModel
	{
		private IConcSetup setup;
		private IConcSetup defaultSetup;
		private MemberType memberTypeFilter;
		private CheckTypes checkTypeFilter;
		/// <summary>
		/// Filled by the derived Initvalues; entries left unset are null.
		/// </summary>
		protected System.Array itemsConcreteSetupVM;

		protected abstract void Initvalues();

		protected abstract int SetupValueSize();

		/// <summary>
		/// Does not call Initvalues; the derived constructor does, after these fields are set.
		/// </summary>
		public HtmlCodeValuesViewModel(IConcSetup setup, IConcSetup defaultSetup, MemberType memberTypeFilter, CheckTypes checkTypeFilter)
		{
			this.setup = setup;
			this.defaultSetup = defaultSetup;
			this.memberTypeFilter = memberTypeFilter;
			this.checkTypeFilter = checkTypeFilter;
		}

		public System.Array ItemsConcreteSetupVM { get { return this.itemsConcreteSetupVM; } }

		protected IConcSetup Setup => setup;
		protected IConcSetup DefaultSetup => defaultSetup;
		public bool OnlyChangedValues => this.defaultSetup != null;

		public int Count
		{
			get { return SetupValueSize(); }
		}

		internal virtual ItemConcreteSetupVM GetSetupItem(int id, bool checkFilters)
		{
			// Ids at or above Count give null, and a null slot also yields null through the as
			// cast.
			var result = id < this.Count ? this.ItemsConcreteSetupVM.GetValue(id) as ItemConcreteSetupVM : null;

			if (result != null && checkFilters)
			{
				// A zero filter turns member filtering off, and an item masked with exactly the
				// five-type combination counts as applying to all members. Otherwise the item
				// needs a bit in common with the filter. Example: a Slab filter keeps an item
				// masked Column|BeamColumn|Slab|PadFoundation.
				if (this.memberTypeFilter != 0 && result.MemberType != (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn) && ((int)this.memberTypeFilter & result.MemberType) == 0)
				{
					return null;
				}
				// Same rule for check types, with CheckTypes.All as the catch-all value.
				if (this.checkTypeFilter != 0 && result.CheckType != (int)CheckTypes.All && ((int)this.checkTypeFilter & result.CheckType) == 0)
				{
					return null;
				}
			}

			return result;
		}
	}
}
