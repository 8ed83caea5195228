namespace PrideZa.Structure.Presentation
{
    /// <summary>
    /// Type of demanded result, e.g. Strain, check...
    /// </summary>
    public enum ResultsType
    {
        /// <summary>
        /// no results
        /// </summary>
        None = 0,

        /// <summary>
        /// Strain.
        /// results report stress, strain
        /// </summary>
        Strain = 22,

        /// <summary>
        /// Check evaluation.
        /// Results report stress, strain, limit values, check value
        /// </summary>
        StrainCheck = 23,

        /// <summary>
        /// Stress.
        /// Results report stress
        /// </summary>
        Stress = 24,

        /// <summary>
        /// Check Stress
        /// Results report stress, stress limit
        /// </summary>
        StressCheck = 25,

        /// <summary>
        /// Stress in concrete.
        /// </summary>
        StressInConcrete = 26,

        /// <summary>
        /// deformation in x direction
        /// </summary>
        DeformationX = 27,

        /// <summary>
        /// deformation in y direction
        /// </summary>
        DeformationY = 28,

        /// <summary>
        /// deformation in z direction
        /// </summary>
        DeformationZ = 29,

        /// <summary>
        /// defomation vector
        /// </summary>
        DeformationXYZ = 33,

        /// <summary>
        /// concrete check
        /// </summary>
        ConcreteCheck = 40,

        /// <summary>
        /// buckling shape
        /// </summary>
        BucklingShape = 41,

        /// <summary>
        /// This value sits far from the others so that new result kinds can be added below it
        /// without renumbering.
        /// </summary>
        eOverallCheck = 100,
        // Named by 051's ResultsColorSpectrumViewModel (another version of the results' presentation).
        Fem,
        // Named by 020's MemberStateReducer: the summary the results view falls back to after an edit.
        Summary,
        // Named by 020's CalculateActionCreator: what a results drawing shows after a frame MNA, an LBA and a concrete frame NLA.
        NormalForce,
        SafetyFactor,
        PresentationValue
    }

}
