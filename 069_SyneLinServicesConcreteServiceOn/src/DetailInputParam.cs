/*
 * Holds the inputs for one detail check: the reinforced detail, its internal force, the
 * combination type and a check time. All four are fixed at construction and read back through the
 * IDetailInputParam properties.
 */
using SyneLin.Services.Concrete.ReinforcedDetail;
using CI.Common;
using GALVENO.Analysis;

namespace SyneLin.Services.Concrete.ServiceOne.Details.Calculations
{
    public class DetailInputParam : IDetailInputParam
    {
        private readonly IReinforcedDetail CTReinforcedDetail;
        private readonly InternalForce CTInternalForce;
        private readonly CombinationType CTCombinationType;
        private readonly double CTCheckTime;

        /// <summary>
        /// Stores the four arguments in read-only fields as given, with no checks, so a null detail
        /// or force is kept and returned unchanged.
        /// </summary>
        public DetailInputParam(IReinforcedDetail reinforcedDetail, InternalForce internalForce, CombinationType combinationType, double time)
        {
            this.CTReinforcedDetail = reinforcedDetail;
            this.CTInternalForce = internalForce;
            this.CTCombinationType = combinationType;
            this.CTCheckTime = time;
        }
        public IReinforcedDetail ReinforcedDetail { get => this.CTReinforcedDetail; }
        public InternalForce InternalForce { get => this.CTInternalForce; }
        public CombinationType CombinationType { get => this.CTCombinationType; }
        /// <summary>
        /// The time is returned exactly as passed to the constructor.
        /// </summary>
        public double CheckTime => this.CTCheckTime;
    }
}
