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
    }
}
