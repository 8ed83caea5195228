/*
 * Builds a dispatcher for Ec2 results by passing the base class four presenters, an Ec2 concrete
 * results collection and a reinforcement results collection.
 */
using GALVENO.CrossSection;
using GALVENO.RCResults;
using GALVENO.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter {
    public class PresentationDispatcherEc2 : PresentationDispatcher {
        /// <summary>
        /// Every instance creates its own presenters and collections, and the reinforcement
        /// collection's ReferenceMySet is set to UserSet before the base constructor receives it.
        /// </summary>
        public PresentationDispatcherEc2() :
            base(new RCSectionPresenter(),
                 new ResPointPresenter(),
                 new RCReinfPresenter(),
                 new CheckMessagePresenter2D(),
                 new RCEc2ConcResultsCollection(),
                 new RCReinforcementResultsCollection() {
                     ReferenceMySet = RCReinforcementResultsCollection.MySetEnum.UserSet
                 }
            ) { }
    }
}
