/*
 * A sealed variant of CombinationNewObj that adds nothing and passes both arguments unchanged to
 * the base constructor.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using PrideZa.Store.States;

namespace PrideZa.ViewModels
{
    public sealed class CombinationWithOutEditing : CombinationNewObj
    {
        public CombinationWithOutEditing(LoadItemBase combination, ResultClassItem owner) : base(combination, owner)
        {
        }
    }
}
