/*
 * Specialises the EN protocol builder for the annex variant named in its class, changing only
 * whether the frequent load combination goes into the protocol. Every other chapter comes
 * unchanged from the EN base builder.
 */
namespace GALVENO.ConcServicePresentation.Protocol
{
    using System.Windows;

    using GALVENO.Analysis;
    using GALVENO.Concrete.SingleCheckProject.Protocol;
    using CI.Math;
    using GALVENO.Results.Checks;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.Concrete.ServicePoint.Calculations;
    using GALVENO.Services.MemberData.Concrete.EC2;
    using GALVENO.Services.Setup;
    using GALVENO.Services.Setup.Concrete.EC2;
    using GALVENO.Services.Setup.Concrete.EC2.ClassSetup;
    using GALVENO.UI.Common;
    using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
    using GALVENO.UI.Services.CodeValuesPresenter;
    using GALVENO.UI.Services.Protocol.Concrete;

    using PrideZa.Translation;

    internal class CalcProtocolBuilderCodeEN_AnnexNEN : CalcProtocolBuilderCodeEN
    {
        internal CalcProtocolBuilderCodeEN_AnnexNEN(CalcProtocolBuilder.InputParam inputParameters, string outputDir)
            : base(inputParameters, outputDir)
        {
        }

        /// <summary>
        /// Always returns true, so the frequent combination is included for this annex whatever the
        /// base builder would decide.
        /// </summary>
        internal override bool AddFrequentCombi()
        {
            return true;
        }
    }
}
