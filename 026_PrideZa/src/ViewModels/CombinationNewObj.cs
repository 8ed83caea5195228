/*
 * Wraps a load item so a view keeps both the combination and the result class that owns it, and
 * copies the combination's symbol onto the wrapper.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using PrideZa.Store.States;


namespace PrideZa.ViewModels
{
    public class CombinationNewObj : LoadItemBase
    {
        public CombinationNewObj(LoadItemBase combination, ResultClassItem owner)
        {
            Combination = combination;
            Owner = owner;
            Symbol = combination.Symbol;
        }

        public LoadItemBase Combination { get; set; }

        public ResultClassItem Owner { get; set; }
    }
}
