using App.Actions;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using PrideZa.Structure;
using Redux;
using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Carries the subsystem service and the indices of design members whose reinforcement changed;
    /// both setters are protected, so only derived actions fill them.
    /// </summary>
    public class ReinforcementActionBase : ReinforcementActionCore, IAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReinforcementActionBase"/> class.
        /// </summary>
        public ReinforcementActionBase()
        {

        }


        /// <summary>
        /// Gets the value updated by this action
        /// </summary>
        public ISubStructureService Service
        {
            // Null until a derived action assigns it.
            get; protected set;
        }

        /// <summary>
        /// Gets the value updated by this action
        /// </summary>
        public IList<int> ReinforcedDesignMembers
        {
            // Null until a derived action assigns it.
            get; protected set;
        }


    }
}
