/*
 * Subclass of ItemConcreteSetupEc2VMNad that hands both setup values to the base constructor and
 * changes only GetNadName, which returns the constant "NBN".
 */
namespace GALVENO.UI.Services.CodeValuesPresenter
{
    public class ItemConcreteSetupEc2VMNadBelgium : ItemConcreteSetupEc2VMNad
    {
        public ItemConcreteSetupEc2VMNadBelgium(GALVENO.Services.Setup.SetupValueBaseEc setupValueBase, GALVENO.Services.Setup.NadValueBase nadValue)
            : base(setupValueBase, nadValue)
        {
        }

        internal override string GetNadName()
        {
            return "NBN";
        }
    }
}
