/*
 * A check module for connection points that can also write a state's edited connection to a
 * temporary location.
 */
using GALVENO.StructModel.Structure;
using PrideZa.AppAutomation;
using PrideZa.Store.States;

namespace PrideZa.Store.Services
{
	public interface IConnControlService : ICheckModule<IConnectionPoint>
    {
        void WriteEditedConToTemp(State state, IConnectionPoint cp);
    }
}
