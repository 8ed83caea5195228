/*
 * Relays progress messages from a solver into a plugin callback, in two variants: area
 * optimization and nonlinear analysis. StartService passes the shared settings to the base class
 * and stores the analysis model, load case label and resource texts that Notify and ShowMessages
 * later read. Notify receives raw XML, matches it by message name, reads one element and updates
 * the shared display strings. After most handled messages, ShowMessages builds multi-line text
 * from those strings and sends it through wsCallBack unless silent is set. The optimization
 * variant switches its text layout once a check message reports that optimization is running.
 */
using System;
using System.Globalization;
using System.Linq;
using System.IO.Pipes;
using System.Security.Principal;
using System.Xml.Linq;
using SyneLin.Common;



namespace SyneLin.WsBase.CommunicationSupport
{
    public class SolverPipeControlAreaOptim : SolverPipeControl
    {
        protected AnalysisModel.IAnalysisModel analysisModel;
        protected string stringLcName;

        /// <summary>
        /// Mirrors the Optimization flag of the most recent check message, so it can turn off again
        /// and sends iteration and volume messages to the non-optimization fields.
        /// </summary>
        private bool isOptimization;
        /// <summary>
        /// Latched: set once optimization is reported and cleared only by StartService, so
        /// ShowMessages keeps the optimization layout even if isOptimization later goes false.
        /// </summary>
        private bool optimizationStarted;

        protected string stringOptimizationIteration;
        protected string stringOptimizationVolume;


        protected string resourcesVolume;
        protected string resourcesAplyingLoad;
        protected string resourcesOptimizing;
        protected string resourcesFEMIteration;
        public SolverPipeControlAreaOptim(string channel, SyneLin.Common.IWsCallback wsCallBack) : base(channel, wsCallBack) { }


        public void StartService(SyneLin.Common.IWsCallback wsCallBack, string stringName, int lcId, string lcname, double perct, bool silent, string resourcesIteration, string resourcesLoad,
            AnalysisModel.IAnalysisModel analysisModel, string resourcesFEMIteration, string resourcesVolume, string resourcesAplyingLoad, string resourcesOptimizing, string chanel = null)
        {
            // This overload has no addLoadToProgress parameter, so the inherited value is passed
            // back to the base unchanged.
            base.StartService(wsCallBack, stringName, lcId, lcname, perct, silent, resourcesIteration, resourcesLoad, chanel, addLoadToProgress);
            this.analysisModel = analysisModel;


            // With a null model the lifted comparison null > 0 is false, so the label falls back
            // to "LC1"; otherwise it is the name of the first entry in the analysis case
            // collection.
            stringLcName = this.analysisModel?.OptimizationTaskDefinition.analysisCases.Count() > 0 ? this.analysisModel.OptimizationTaskDefinition.analysisCases.First().Value : "LC1";
            // Both flags are reset so a restarted service begins in the load-applying layout.
            isOptimization = false;
            optimizationStarted = false;

            this.resourcesVolume = resourcesVolume;
            this.resourcesAplyingLoad = resourcesAplyingLoad;
            this.resourcesOptimizing = resourcesOptimizing;
            this.resourcesFEMIteration = resourcesFEMIteration;
        }

        /// <summary>
        /// Zajisti zprostredkovani zprav od kalkulatoru do pluginu
        /// </summary>
        public override void Notify(string messageXml)
        {
            try
            {
                if (messageXml != null)
                {
                    // This branch has no return, so the message is still tested against the
                    // filters below.
                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsCheckOptimizationMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsCheckOptimizationMessage(messageXml);
                        // Compared to bool.TrueString ignoring case, so "true" or "TRUE" enable
                        // optimization and any other text disables it.
                        isOptimization = string.Equals(myMessageElement.Element(XName.Get("Optimization", myMessageElement.Name.NamespaceName)).Value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
                        if (isOptimization)
                        {
                            optimizationStarted = true;
                        }
                    }


                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsPercentMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsPercentMessage(messageXml);
                        // A value that fails to parse leaves perct at zero; the parse uses the
                        // invariant culture, like the load-level parse below.
                        var sendStatus = double.TryParse(myMessageElement.Element(XName.Get("Percent", myMessageElement.Name.NamespaceName)).Value, NumberStyles.Any, CultureInfo.InvariantCulture, out perct);
                        ShowMessages();
                        return;
                    }

                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsOptimizationPercentMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsOptimizationPercentMessage(messageXml);
                        // While optimizing, iterations count optimization steps; otherwise they
                        // update the shared FEM iteration string shown in the load layout.
                        if (isOptimization)
                        {
                            stringOptimizationIteration = myMessageElement.Element(XName.Get("Iteration", myMessageElement.Name.NamespaceName)).Value;
                            if (int.TryParse(stringOptimizationIteration, out int stringIteration))
                            {
                                // A numeric iteration is shown in parentheses, e.g. "7" becomes
                                // "(7)"; text that does not parse as an integer is shown as
                                // received.
                                stringOptimizationIteration = string.Format("({0})", stringIteration);
                            }
                        }
                        else
                        {
                            stringIteration = myMessageElement.Element(XName.Get("Iteration", myMessageElement.Name.NamespaceName)).Value;
                            if (int.TryParse(stringIteration, out int iteration))
                            {
                                stringIteration = string.Format("({0})", iteration);
                            }
                        }
                        ShowMessages();
                        return;
                    }

                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsActualLoadMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsActualLoadMessage(messageXml);
                        stringForce = myMessageElement.Element(XName.Get("ActualLoad", myMessageElement.Name.NamespaceName)).Value;
                        ShowMessages();
                        return;
                    }

                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsLoadLevelMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsLoadLevelMessage(messageXml);
                        stringLoad = myMessageElement.Element(XName.Get("LoadLevel", myMessageElement.Name.NamespaceName)).Value;
                        if (double.TryParse(stringLoad, NumberStyles.Any, CultureInfo.InvariantCulture, out double dLoad))
                        {
                            // Formatted with the current culture, so 0.756 shows as "0.76", or
                            // "0,76" under a comma-decimal culture; load keeps the unrounded
                            // value.
                            stringLoad = string.Format("{0:0.00}", dLoad);
                            load = dLoad;

                        }

                        ShowMessages();
                        return;
                    }

                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsLoadCaseIndexMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsLoadCaseIndexMessage(messageXml);
                        if (double.TryParse(myMessageElement.Element(XName.Get("LoadLevel", myMessageElement.Name.NamespaceName)).Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double dIndex))
                        {
                            // The index arrives as a number in a LoadLevel element and is
                            // truncated toward zero, e.g. 2.9 selects case 2.
                            int index = (int)dIndex;
                            if (this.analysisModel?.OptimizationTaskDefinition.analysisCases.ContainsKey(index) == true)
                            {
                                var lcname = this.analysisModel.OptimizationTaskDefinition.analysisCases[index];
                                // An unknown index or a null name keeps the previous label.
                                if (lcname != null) { stringLcName = lcname; }
                            }
                        }
                        ShowMessages();
                        return;
                    }


                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsVolumeMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsLVolumeMessage(messageXml);
                        if (isOptimization)
                        {
                            stringOptimizationVolume = myMessageElement.Element(XName.Get("Volume", myMessageElement.Name.NamespaceName)).Value;
                            // The volume is parsed with the invariant culture and rounded to two
                            // decimals, e.g. 12.345 shows as "12.35".
                            if (double.TryParse(stringOptimizationVolume, NumberStyles.Any, CultureInfo.InvariantCulture, out double dVolume))
                            {
                                stringOptimizationVolume = string.Format("{0:0.00}", dVolume);
                            }
                        }
                        else
                        {
                            // Outside optimization, a volume message carries an FEM iteration
                            // instead, formatted the same way as iteration messages.
                            stringIteration = myMessageElement.Element(XName.Get("Iteration", myMessageElement.Name.NamespaceName)).Value;
                            if (int.TryParse(stringIteration, out int iteration))
                            {
                                stringIteration = string.Format("({0})", iteration);
                            }
                        }

                        ShowMessages();
                    }
                }
            }
            catch { }


        }
        /// <summary>
        /// Sends double.NaN as the progress value, so only the text changes.
        /// </summary>
        protected override void ShowMessages()
        {
            if (silent) return;

            if (wsCallBack != null)
            {
                string message = string.Empty;
                // The optimization layout shows the optimization step, the volume, the load case
                // label and the FEM iteration; the other layout shows the load case label, the
                // iteration and the load level.
                if (optimizationStarted) { message = string.Format("{0}\n{1} {2}\n{3} {4}\n{5}\n{6} {7}", resourcesOptimizing, resourcesIteration, stringOptimizationIteration, resourcesVolume, stringOptimizationVolume, stringLcName, resourcesFEMIteration, stringIteration); }
                else { message = string.Format("{0}\n{1}\n{2} {3}\n{4} {5}", resourcesAplyingLoad, stringLcName, resourcesIteration, stringIteration, resourcesLoad, stringLoad); }
                wsCallBack.PluginMessages(double.NaN, message);
            }
        }
    }

    public class SolverPipeControlNonLinear : SolverPipeControl
    {
        protected AnalysisModel.IAnalysisModel analysisModel;
        protected string stringLcName;
        public SolverPipeControlNonLinear(string channel, SyneLin.Common.IWsCallback wsCallBack) : base(channel, wsCallBack) { }

        public void StartService(SyneLin.Common.IWsCallback wsCallBack, string stringName, int lcId, string lcname, double perct, bool silent, string resourcesIteration, string resourcesLoad,
            AnalysisModel.IAnalysisModel analysisModel, string chanel = null, bool addLoadToProgress = false)
        {
            base.StartService(wsCallBack, stringName, lcId, lcname, perct, silent, resourcesIteration, resourcesLoad, chanel, addLoadToProgress);
            this.analysisModel = analysisModel;
            // The nonlinear variant uses the load case name passed in, not one taken from the
            // model.
            stringLcName = lcname;
        }

        /// <summary>
        /// Zajisti zprostredkovani zprav od kalkulatoru do pluginu
        /// </summary>
        public override void Notify(string messageXml)
        {

            try
            {
                if (messageXml != null)
                {
                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsPercentMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsPercentMessage(messageXml);
                        // Here a percent message updates the iteration string, not the progress
                        // value.
                        stringIteration = myMessageElement.Element(XName.Get("Iteration", myMessageElement.Name.NamespaceName)).Value;
                        if (int.TryParse(stringIteration, out int iteration))
                        {
                            stringIteration = String.Format("({0})", iteration);
                        }
                        ShowMessages();
                        return;
                    }

                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsActualLoadMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsActualLoadMessage(messageXml);
                        stringForce = myMessageElement.Element(XName.Get("ActualLoad", myMessageElement.Name.NamespaceName)).Value;
                        ShowMessages();
                        return;
                    }

                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsLoadLevelMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsLoadLevelMessage(messageXml);
                        stringLoad = myMessageElement.Element(XName.Get("LoadLevel", myMessageElement.Name.NamespaceName)).Value;
                        if (double.TryParse(stringLoad, NumberStyles.Any, CultureInfo.InvariantCulture, out double dLoad))
                        {
                            stringLoad = string.Format("{0:0.00}", dLoad);
                            load = dLoad;

                        }

                        ShowMessages();
                        return;
                    }

                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsLastConvergedLoadMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsLastConvergedLoadMessage(messageXml);
                        // Parsed and rounded like the load level, but load is left unchanged.
                        stringLoadLastConverged = myMessageElement.Element(XName.Get("LoadLevel", myMessageElement.Name.NamespaceName)).Value;
                        if (double.TryParse(stringLoadLastConverged, NumberStyles.Any, CultureInfo.InvariantCulture, out double dLoad))
                        {
                            stringLoadLastConverged = string.Format("{0:0.00}", dLoad);
                        }
                        ShowMessages();
                        return;
                    }


                    if (XmlSmallHelper.SimpleMessageFilter(messageXml, "WsLpaStateMessage"))
                    {
                        var myMessageElement = WsMessageHelper.CreateWsLpaStateMessage(messageXml);
                        var stringResult = myMessageElement.Element(XName.Get("State", myMessageElement.Name.NamespaceName)).Value;
                        // Reset to the base load case name first, so repeated state messages
                        // replace the suffix instead of adding to it.
                        stringLcName = this.lcname;

                        if (double.TryParse(stringResult, NumberStyles.Any, CultureInfo.InvariantCulture, out double result))
                        {
                            // The state suffix is added only when the model holds more than one
                            // result.
                            if (this.analysisModel.LoadAnalysis.Results.Count() > 1)
                            {
                                var convertResult = (int)result;
                                var resultState = "";

                                // Codes other than 1 to 3 leave the state empty, giving a label
                                // like "LC1 ()"; a parsed 2.7 truncates to 2 and gives "LC1
                                // (QUASI_CONVERGED)".
                                switch (convertResult)
                                {
                                    case 1:
                                        resultState = "CONVERGED";
                                        break;
                                    case 2:
                                        resultState = "QUASI_CONVERGED";
                                        break;
                                    case 3:
                                        resultState = "ITERATION_NOT_STARTED";
                                        break;
                                }

                                stringLcName = string.Format("{0} ({1})", lcname, resultState);
                            }

                        }

                        ShowMessages();
                    }
                }
            }
            catch
            {
            }
        }

        protected override void ShowMessages()
        {
            if (silent) return;

            if (wsCallBack != null)
            {
                // Three lines: the load case label, the iteration with its resource text, and the
                // load level with its resource text.
                string message = string.Format("{0}\n{1} {2}\n{3} {4}", stringLcName, resourcesIteration, stringIteration, resourcesLoad, stringLoad);
                if (addLoadToProgress)
                {
                    // Progress is scaled by the latest parsed load level, e.g. perct 100 and load
                    // 0.5 report 50.
                    wsCallBack.PluginMessages(perct * load, message);
                }
                else
                {
                    wsCallBack.PluginMessages(perct, message);
                }

            }
        }
    }
}
