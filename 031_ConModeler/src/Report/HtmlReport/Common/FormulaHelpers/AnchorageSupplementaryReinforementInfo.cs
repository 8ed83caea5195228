using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionPlugIn;
using PrideZa.ReportTools;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.Common.FormulaHelpers
{
    class AnchorageSupplementaryReinforementInfo
    {
        private string _Nstr;
        private string _Qstr;
        private string _forceUnitStr;
        private ConeBreakoutCheckType _coneBreakoutCheckType;
        private CodeType _codeType;

        /// <summary>
        /// Nstr and Qstr are shown as given, followed by the force unit, so they must already be
        /// formatted.
        /// </summary>
        public AnchorageSupplementaryReinforementInfo(string Nstr, string Qstr, string forceUnitStr, ConeBreakoutCheckType coneBreakoutCheckType, CodeType codeType)
        {
            this._Nstr = Nstr;
            this._Qstr = Qstr;
            this._forceUnitStr = forceUnitStr;
            this._coneBreakoutCheckType = coneBreakoutCheckType;
            this._codeType = codeType;
        }

        /// <summary>
        /// Gets information formula of supplementary reinforcement 
        /// </summary>
        /// <returns>Returns information message wiht formula</returns>
        public string GetInfoFormula()
        {
            // For ignored checks nothing is written, not even the header.
            if (_coneBreakoutCheckType == ConeBreakoutCheckType.Ignored)
            {
                return string.Empty;
            }

            FormulasBlock block = new FormulasBlock();
            
            // Add Header 
            block.NewHeader(Explanations.SupReinforcementHeader, new CodeObjFactory(_codeType).GetAnchorageSupplementaryReinforcementCodeReferences(_coneBreakoutCheckType));
            block.NewBlankLine();
            
            // Add comment 
            block.NewPlainHtml(GetInfoMessageBody());
            // The return value is discarded here.
            block.GetExplanations();
            block.NewBlankLine();
            return block.GetFormulasBlock();
        }

        private string GetInfoMessageBody()
        {
            string msg = Explanations.SupReinforcementMsgPart1;

            //{0} reinforcement is required for anchorage near edge. Check details in formulas below."
            switch (_coneBreakoutCheckType)
            {
                case ConeBreakoutCheckType.Ignored:
                    return string.Empty; ;
                case ConeBreakoutCheckType.TensOnly_ShearFree:
                    //{0} reinforcement {1} is required for anchorage near edge: Shear pryout strength governs. Check details in formulas below.
                    msg += $" {_Qstr} {_forceUnitStr} {Explanations.SupReinforcementMsgPart3}";
                    break;
                case ConeBreakoutCheckType.TensOnly_Ns:
                    //{0} reinforcement {1} is required for anchorage near edge: Tensile resistance governs. Check details in formulas below.
                    msg += $" {_Nstr} {_forceUnitStr} {Explanations.SupReinforcementMsgPart2TensOnly}";
                    break;
                case ConeBreakoutCheckType.TensOnly_NsAndShear:
                    //{0} reinforcement {1} is required for anchorage near edge and tension and shear are interacting. Check details in formulas below.
                    msg += $" {_Nstr} {_forceUnitStr} {Explanations.SupReinforcementMsgPart2} {_Qstr} {_forceUnitStr} {Explanations.SupReinforcementMsgPart3}";
                    break;
                case ConeBreakoutCheckType.ShearOnly:
                    // ShearOnly and any other value return only the first part of the message.
                    break;
            }
            return msg;
        }
    }
}
