using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.Structure.Services.CalculationSettings
{
    /// <summary>
    /// Upper settings.
    /// </summary>
    public interface ICalculationSettings
    {
        /// <summary>
        /// Code settings
        /// </summary>
        ICodeSettings Code { get; }

        /// <summary>
        /// Mesh settings
        /// </summary>
        IMeshSettings Mesh { get; }

        /// <summary>
        /// True when the analysis is run for fire conditions.
        /// </summary>
        bool IsFireAnalysis { get; }
    }

    /// <summary>
    /// Code settings
    /// </summary>
    public interface ICodeSettings
    {
        /// <summary>
        /// Gets the friction coefficient.
        /// </summary>
        /// <value>
        /// The friction coefficient pbolt.
        /// </value>
        double FrictionCoefficientPbolt { get; }
    }

    /// <summary>
    /// AISC code settings keep separate coefficients for the ASD and LRFD design methods.
    /// </summary>
    public interface ICodeSettingsAISC : ICodeSettings
    {
        /// <summary>
        /// partial coef for ASD
        /// </summary>
        double FilletWelds_ASD { get; }

        /// <summary>
        /// partial coef for LRFD
        /// </summary>
        double FilletWelds_LRFD { get; }

        /// <summary>
        /// Resistance factor applied to yield strength under LRFD.
        /// </summary>
        double MaterialFy_Fi_LRFD { get; }

        /// <summary>
        /// Safety factor applied to yield strength under ASD.
        /// </summary>
        double MaterialFy_Omega_ASD { get; }
    }

    public interface ICodeSettingsAS : ICodeSettings
    {
        /// <summary>
        /// welds
        /// </summary>
        double Weld_Fiw { get; }
    }

    public interface ICodeSettingsCISC : ICodeSettings
    {
        /// <summary>
        /// welds
        /// </summary>
        double Weld_Fiw { get; }
    }

    /// <summary>
    /// CHN code settings: the common ones alone.
    /// </summary>
    public interface ICodeSettingsCHN : ICodeSettings
    {
    }

    /// <summary>
    /// HKG code settings: the common ones alone.
    /// </summary>
    public interface ICodeSettingsHKG : ICodeSettings
    {
    }

    /// <summary>
    /// IND code settings: the common ones alone.
    /// </summary>
    public interface ICodeSettingsIND : ICodeSettings
    {
    }

    public interface ICodeSettingsEN : ICodeSettings
    {
        /// <summary>
        /// Partial safety factor used by the EN code settings.
        /// </summary>
        double GammaM2 { get; }
    }

    public interface ICodeSettingsSP : ICodeSettings
    {
        // Partial coefficient
        double Structural_Fi { get; }

        /// <summary>
        /// Load type for preloaded bolts under the SP code settings.
        /// </summary>
        PreloadedBoltsLoadTypeSNIP PreloadedBoltsLoadType { get; }

        WeldingTypeSNIP WeldingType { get; }
    }

    /// <summary>
    /// Mesh settings.
    /// </summary>
    public interface IMeshSettings
    {
        /// <summary>
        /// Increase of the stiffness of bolt/anchor
        /// </summary>
        int AnchorLengthForStiffness { get; }

        /// <summary>
        /// division of the circle hollow section
        /// </summary>
        int ChsDivision { get; }

        /// <summary>
        /// preload of bolts
        /// </summary>
        double FactorPreloadBolt { get; }

        /// <summary>
        /// minimal element size in mm
        /// </summary>
        double MinSize { get; }

        /// <summary>
        /// Strain limit used with StopAtLimitStrain.
        /// </summary>
        double LimitStrain { get; }

        /// <summary>
        /// maximal element size in cm
        /// </summary>
        double MaxSize { get; }

        /// <summary>
        /// Mesh division count, used alongside the size limits.
        /// </summary>
        int Mdiv { get; }

        /// <summary>
        /// number of element along the bolt edge
        /// </summary>
        int NumEdgeElement { get; }

        /// <summary>
        /// number of element along the rectangle hollow section edge
        /// </summary>
        int NumEdgeElementRhs { get; }

        /// <summary>
        /// Largest number of solver iterations allowed.
        /// </summary>
        int NumberIterations { get; }

        /// <summary>
        /// Division count for the rectangular hollow section, the counterpart of ChsDivision.
        /// </summary>
        int RhsDivision { get; }

        /// <summary>
        /// When true, the analysis stops once LimitStrain is reached.
        /// </summary>
        bool StopAtLimitStrain { get; }

        /// <summary>
        /// When true, the analysis is run in stages.
        /// </summary>
        bool StageAnalysis { get; }

        int Nep { get; }
    }
}
