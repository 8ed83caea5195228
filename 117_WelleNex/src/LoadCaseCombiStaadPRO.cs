namespace WelleNex
{
    /// <summary>
    /// A STAAD.Pro load combination that a load case is read for. StaadProToIOM.AddLoadCase takes
    /// one (its callers pass none) and reads nothing from it.
    /// </summary>
    class LoadCaseCombiStaadPRO
    {
    }
}
