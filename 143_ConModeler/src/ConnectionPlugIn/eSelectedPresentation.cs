namespace ConModeler.ConnectionPlugIn
{
    public enum eSelectedPresentation
    {
        eDefault = 0,
        /// <summary>
        /// Values are not contiguous, so code must not iterate by index or assume a dense range.
        /// </summary>
        eeqStrain = 22,
        eeqStrainCheck = 23,
        eeqStress = 24,
        eeqStressCheck = 25,
        eFondationStress = 26,
        eDefx = 27,
        eDefy = 28,
        eDefz = 29,
        eDefxyz = 33,
        eFondationStressCheck = 40,
        ebucklingShape = 41,
        eContactStress = 42,
        /// <summary>Overall Check Coloring</summary>
        eOverallCheck = 100
    }
}
