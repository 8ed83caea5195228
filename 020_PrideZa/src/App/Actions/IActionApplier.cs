/*
 * Declares one method that takes a Redux action, an untyped context object and a ChangeLogger.
 */
namespace App.Actions
{
    internal interface IActionApplier
    {
        void Apply(Redux.IAction action, object context, PrideZa.SMemberStore.States.ChangeLogger changelog);
    }
}
