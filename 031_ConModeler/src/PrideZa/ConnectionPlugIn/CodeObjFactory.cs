using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear;
using ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock;
using ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.Weld;
using ConModeler.Report.HtmlReport.CHN;
using ConModeler.Report.HtmlReport.Resources.CodeReferences;
using ConModeler.Report.HtmlReport.SNIP;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.WsLibCssService;
using System.Resources;

namespace PrideZa.ConnectionPlugIn
{
    /// <summary>
    /// Hands out the objects of one design code that the check reports use: the formulas
    /// generator of a kind of check result, the code's reference table and the references of its
    /// detailing and supplementary reinforcement rules. Codes are taken by family; a family
    /// that has no object of the kind asked for hands out none.
    /// </summary>
    public class CodeObjFactory
    {
        private readonly CodeType codeType;

        public CodeObjFactory(CodeType codeType)
        {
            this.codeType = codeType;
        }

        /// <summary>
        /// Returns the formulas generator of the code for the given connection output type, set to
        /// the code; null where the code has no generator for that kind of result.
        /// </summary>
        public FormulasGenerator GetFormulasGenerator(ConnOutputType connType)
        {
            FormulasGenerator generator = null;
            switch (codeType.GetFamily())
            {
                case CodeFamily.AISC:
                    if (IsWeld(connType))
                    {
                        generator = new WeldFormulasAISC();
                    }
                    else if (IsPreloadedBolt(connType))
                    {
                        generator = new SlipResistantBoltFormulasAISC();
                    }
                    else if (IsConcreteBlock(connType))
                    {
                        generator = new CrtBlockFormulasAISC();
                    }
                    else if (IsBasePlateShear(connType))
                    {
                        generator = new BasePlateShearFormulasAISC();
                    }
                    break;
                case CodeFamily.SNIP:
                    if (IsWeld(connType))
                    {
                        generator = new WeldFormulasSNIP();
                    }
                    break;
                case CodeFamily.CHN:
                    if (IsConcreteBlock(connType))
                    {
                        generator = new ConcreteBlockFormulasCHN();
                    }
                    break;
            }

            if (generator != null)
            {
                generator.CodeType = codeType;
            }

            return generator;
        }

        /// <summary>
        /// Constructs detailing code reference with respect to connectorType: the entry of the
        /// code's reference table for the detailing of that kind of connector; null where the
        /// code has no reference table.
        /// </summary>
        public string GetDetailingCodeReference(ConnectorType connectorType)
        {
            return GetResourceManager()?.GetString(connectorType + "Detailing");
        }

        /// <summary>
        /// The reference of the code's rule for the anchorage's supplementary reinforcement that
        /// the cone breakout check type calls for; null where the code has no reference table.
        /// </summary>
        public string GetAnchorageSupplementaryReinforcementCodeReferences(ConeBreakoutCheckType coneBreakoutCheckType)
        {
            return GetResourceManager()?.GetString("SupReinforcement_" + coneBreakoutCheckType);
        }

        /// <summary>
        /// Resources that hold this design code's code references: the AISC tables follow the
        /// subcode of the checks (as the AISC formulas do); null for a code without a table.
        /// </summary>
        public ResourceManager GetResourceManager()
        {
            switch (codeType.GetFamily())
            {
                case CodeFamily.AISC:
                    switch (CheckDispatcherExternal.AiscSubcode)
                    {
                        case AmericanSubcode.AISC_10:
                        case AmericanSubcode.AISC_10_ASD:
                            return AISC10.ResourceManager;
                        case AmericanSubcode.AISC_16:
                        case AmericanSubcode.AISC_16_ASD:
                            return AISC16.ResourceManager;
                        default:
                            return null;
                    }
                case CodeFamily.CAN:
                    return CISC.ResourceManager;
                case CodeFamily.CHN:
                    return CHN.ResourceManager;
                case CodeFamily.SNIP:
                    return SNIP.ResourceManager;
                default:
                    return null;
            }
        }

        private static bool IsWeld(ConnOutputType connType)
        {
            return connType == ConnOutputType.Weld || connType == ConnOutputType.WeldW
                || connType == ConnOutputType.WeldCheckEc || connType == ConnOutputType.WeldChekResult;
        }

        private static bool IsPreloadedBolt(ConnOutputType connType)
        {
            return connType == ConnOutputType.BoltPreloaded || connType == ConnOutputType.PreloadBolt
                || connType == ConnOutputType.Preloaded || connType == ConnOutputType.PreBoltChekResult;
        }

        private static bool IsConcreteBlock(ConnOutputType connType)
        {
            return connType == ConnOutputType.Concrete || connType == ConnOutputType.ConcreteBlock;
        }

        private static bool IsBasePlateShear(ConnOutputType connType)
        {
            return connType == ConnOutputType.BasePlate || connType == ConnOutputType.BasePlateShear
                || connType == ConnOutputType.BaseplateCheck;
        }
    }
}
