using SyneLin.Connections.Data;

namespace PrideZa.ConnectionCheck
    {
    using ConnectionBasicTypes;

    /// <summary>
    /// Base class for check results; subclasses set up state in Initialize and fill results in
    /// GetValues.
    /// </summary>
    public abstract class CalculationContext : IBaseCheckResData
    {
        public bool CheckStatus { get; set; }
        public string Form { get; set; }
        public int Id { get; set; }
        public string LoadCase { get; set; }
        public int LoadCaseId { get; set; }
        public double MaxUnityCheck { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Specify where this calculation limits are given by calculation context or by CheckAtomModule.
        /// </summary>
        public bool LimitCheckStatus { get; set; }

        /// <summary>
        /// Indicates if detailing errors occured during calculation of this check. If yes, there should be 
        /// detailed info about them otherwise it's the same as having HasDetailingErrorsInfo == false
        /// </summary>
        public DetailingErrorsInfo DetailingErrorsInfo { get; set; }

        protected CalculationContext()
            {
            }

        /// <summary>
        /// Call before calculation, designed for access before all standard check module ancestors calculations
        /// </summary>
        public abstract void Initialize();

        public abstract void GetValues(IBaseCheckResData baseCheck);
            }
    }
