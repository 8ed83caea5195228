/*
 * Specializes ItemConcreteSetupEc2VMNad only by returning the fixed name "PN" from GetNadName; the
 * constructor passes both values to the base.
 */
using GALVENO.Services.Setup;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	public class ItemConcreteSetupEc2VMNadPolisch : ItemConcreteSetupEc2VMNad
	{
		public ItemConcreteSetupEc2VMNadPolisch(SetupValueBaseEc setupValueBase, NadValueBase nadValue)
			: base(setupValueBase, nadValue)
		{
		}
		internal override string GetNadName()
		{
			return "PN";
		}
	}
}
