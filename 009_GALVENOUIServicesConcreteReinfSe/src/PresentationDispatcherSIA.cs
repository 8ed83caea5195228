/*
 * Builds a dispatcher for SIA results with the same presenters and reinforcement collection as the
 * Ec2 dispatcher, but with an SIA concrete results collection instead.
 */
using GALVENO.CrossSection;
using GALVENO.RCResults;
using GALVENO.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter {
    public class PresentationDispatcherSIA : PresentationDispatcher {
        /// <summary>
        /// The object initializer sets ReferenceMySet to UserSet before the base constructor
        /// receives the reinforcement collection.
        /// </summary>
        public PresentationDispatcherSIA() : 
            base(new RCSectionPresenter(), 
                 new ResPointPresenter(),
                 new RCReinfPresenter(),
                 new CheckMessagePresenter2D(),
                 new RCSiaConcResultsCollection(), 
                 new RCReinforcementResultsCollection() {
                ReferenceMySet = RCReinforcementResultsCollection.MySetEnum.UserSet
            }
        ) {}
    }
}
