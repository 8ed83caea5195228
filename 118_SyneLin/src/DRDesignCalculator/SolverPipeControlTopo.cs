/*
 * Extends the solver pipe progress display with volume fraction and energy lines alongside the
 * iteration count. StartService first runs the base setup, then stores the labels for the two
 * extra lines and clears their values. Notify receives XML messages, picks the handler by the
 * first tag name found in the text, keeps the first value and refreshes the display. ShowMessages
 * then writes the iteration, volume fraction and energy lines, each under its label, to the
 * callback log.
 */
using SyneLin.DRDesign;
using SyneLin.WsBase.CommunicationSupport;
using System;
using System.Linq;

namespace SyneLin.DRDesignCalculator
{
	public class SolverPipeControlTopo : SolverPipeControl
	{
		private string resourcesEnergyString;

		private string resourcesVolumeFractionString;

		private string messagesEnergyString;

		private string messagesVolumeFractionString;

		public SolverPipeControlTopo(string channel, SyneLin.Common.IWsCallback wsCallBack)
			: base(channel, wsCallBack)
		{
		}

		public void StartService(SyneLin.Common.IWsCallback wsCallBack, string stringName, int lcId, string lcname, double perct, bool silent, string resourcesIteration, string resourcesLoad, string resourcesEnergy, string resourcesVolumeFraction, string chanel = null, bool addLoadToProgress = false)
		{
			base.StartService(wsCallBack, stringName, lcId, lcname, perct, silent, resourcesIteration, resourcesLoad, chanel, addLoadToProgress);

			resourcesEnergyString = resourcesEnergy;
			resourcesVolumeFractionString = resourcesVolumeFraction;

			// Cleared on each start so values from an earlier run are not shown before new
			// messages arrive.
			messagesEnergyString = string.Empty;
			messagesVolumeFractionString = string.Empty;
		}

		public override void Notify(string messageXml)
		{
			System.Xml.Linq.XElement x;
			try
			{
				// Tag names are tested in order, so a message containing more than one of them is
				// handled by the first match only.
				if (messageXml != null)
				{
					if (messageXml.Contains("IterationPlastificationData"))
					{
						x = System.Xml.Linq.XElement.Parse(messageXml);
						stringIteration = x.FirstValue().Value;
						int numberValue;
						if (int.TryParse(stringIteration, out numberValue))
						{
							// The format pads to at least three digits: 7 becomes "007", while
							// 1234 stays "1234".
							stringIteration = $"Number of iterations: {numberValue:###000}";
						}
						UpdateMessages();
					}
					else if (messageXml.Contains("TopoVolumeFractionData"))
					{
						System.Xml.Linq.XElement x2 = System.Xml.Linq.XElement.Parse(messageXml);
						messagesVolumeFractionString = x2.FirstValue().Value;
						UpdateMessages();
					}
					else if (messageXml.Contains("TopoEnergyData"))
					{
						System.Xml.Linq.XElement x3 = System.Xml.Linq.XElement.Parse(messageXml);
						messagesEnergyString = x3.FirstValue().Value;
						UpdateMessages();
					}
				}
			}
			catch
			{
			}
		}

		protected override void ShowMessages()
		{
			// Nothing is logged when silent or without a callback; the log call passes NaN as its
			// numeric argument.
			if (!silent && wsCallBack != null)
			{
				string text = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}", resourcesIteration, stringIteration, resourcesVolumeFractionString, messagesVolumeFractionString, resourcesEnergyString, messagesEnergyString);
				SyneLin.Common.WsCallback.UpdateLog(wsCallBack, double.NaN, text);
			}
		}
	}
}
