namespace SyneLin.DRDesign
{
    /// <summary>
    /// The characteristic points of a material diagram, on its compression (min) and tension (max)
    /// sides: the limits, the peak (2), and the strains at 95% and at a low fraction of the limit
    /// stress.
    /// </summary>
    public struct CharacteristicsDiagramPoints
    {
        public double minStrain;
        public double maxStrain;
        public double minStress;
        public double maxStress;
        public double minStrain2;
        public double maxStrain2;
        public double minStress2;
        public double maxStress2;
        public double minStrain95;
        public double maxStrain95;
        public double minStrainLow;
        public double maxStrainLow;
    }
}
