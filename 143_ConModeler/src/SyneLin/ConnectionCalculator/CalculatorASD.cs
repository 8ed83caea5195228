using GALVENO.Services.Setup.Steel.American;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// AISC 360-16 in allowable strength design: the nominal strengths of CalculatorLRFD divided by
    /// the steel setup's safety factor omega.
    /// </summary>
    public class CalculatorASD : CalculatorLRFD
    {
        public CalculatorASD(ISteelSetupAISC steelSetup) : base(steelSetup)
        {
        }

        protected override double Factor(double phi, double omega) => 1.0 / omega;

        protected override ConModeler.ConnectionPlugIn.SlipResistantBoltLRFDCalculator SlipCalculator() => new ConModeler.ConnectionPlugIn.SlipResistantBoltASDCalculator();
    }
}
