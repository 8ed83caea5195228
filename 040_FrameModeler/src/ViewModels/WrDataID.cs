/*
 * Identifiers for wrapped data kinds, numbered implicitly from CrossSection = 0 to
 * UserTypeOfBridge = 28. Inserting a member mid-list renumbers every later one, which changes any
 * value stored as an int.
 */
namespace FrameModeler.ViewModels
{
    public enum WrDataID : int
    {
        CrossSection,Material,Project,Node,Beam,LoadCase,LoadInNode,
        LoadPointOnBeam,
        LoadPoint2OnBeam,
        MomentLoadPointOnBeam,
        LoadUniformOnBeam,
        LoadLineOnBeam,
        Settlement,
        Combination,
        Reinfor,
        Haunch,
        Unit,
        LoadGroup,
        ConstructionStage,
        ConstructionStagesSettings,
        Report,
        ProjectCalculateData,
        LoadGroupPermanent,
        UserDefinedForces,
        UserDefinedForcesLoadCase,
        UserDefinedForcesPositions
        ,
        /// <summary>
        /// Implicitly 26, following UserDefinedForcesPositions = 25.
        /// </summary>
        LocalTimeAxis,
        LocalAxisConstructionStage,
        UserTypeOfBridge
    };
    
}
