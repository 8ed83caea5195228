namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// AISC 360-16 J3.8 in allowable strength design: as in LRFD, but the service tension counts
    /// one and a half times in ksc = 1 - 1.5 Ta / (Du Tb nb) (J3-5b).
    /// </summary>
    public class SlipResistantBoltASDCalculator : SlipResistantBoltLRFDCalculator
    {
        protected override double TensionFactor => 1.5;
    }
}
