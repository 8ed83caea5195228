namespace PrideZa.Structure.Presentation
{
    /// <summary>
    /// Values follow no fixed numbers, so reordering members changes any stored or cast integer
    /// values.
    /// </summary>
    public enum ConcretePresentationValueType
    {
        None,

        Summary,

        Stress,

        Strain,

        CheckStress,

        CheckStrain,

        DeformationXYZ,

        DeformationX,

        DeformationY,

        DeformationZ,
        // Named by 051's ResultsColorSpectrumViewModel and ResultsDataViewModel (another version of the results' presentation).
        Overview,
        Deformation,
        InternalForces,
        Capacity,
        Interaction,
        Stiffness,
        Cracks,
        CrackWidth,
        StressLimitation,
        Deflection,
        Undefined,
        // Named by 020's CalculateActionCreator (the concrete frame LBA's and NLA's results).
        CompressiveStrain,
        CompressiveStress
    }
}
