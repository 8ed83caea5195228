namespace GALVENO.Results
{
    /// <summary>
    /// A shell element's mean strains: membrane strains, curvatures and shear strains, as
    /// SolverK2Files.GetEps averages them over the element's nodes.
    /// </summary>
    public class EpsNulaSh
    {
        public int Id { get; set; }
        public float EpsNulaXX { get; set; }
        public float EpsNulaYY { get; set; }
        public float EpsNulaXY { get; set; }
        public float KappaXX { get; set; }
        public float KappaYY { get; set; }
        public float KappaXY { get; set; }
        public float gammaZX { get; set; }
        public float gammaZY { get; set; }
    }
}
