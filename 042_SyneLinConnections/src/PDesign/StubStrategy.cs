using System;

using CI.ApplicationSettings.PreDesign;

using SyneLin.Connections.Data;
// The following using directive is added, because of a separation of OpenModel classes into a new assembly,
// but the most of namespaces stay the same for the sake of backward compatibility
using SyneLin.OpenModel.Section;

namespace SyneLin.Connections.PDesign
{
	public class StubStrategy : PDStrategyBase
	{
		private readonly IPDSettings pDSettings;

		private IBeamSegmentStubParam bsParam;

		public StubStrategy(IPDSettings pDSettings)
		{
			this.pDSettings = pDSettings;
		}

		/// <summary>
		/// Any exception from GetCmdData, including the invalid-command one, stops here, so callers
		/// get null instead of an exception.
		/// </summary>
		public override IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
		{
			PDDesignData pDDesignData = null;
			try
			{
				IConnectionCmdData connectionCmdData = GetCmdData(pDInput, preDesignType);

				PDDesignData preDesignCmdData = new PDDesignData();
				// connectionCmdData is null when the stub param carries no BeamSegmentStubData,
				// and it is still added.
				preDesignCmdData.AddPDCommand(connectionCmdData);
				pDDesignData = preDesignCmdData;
			}
			catch (Exception)
			{
			}

			return pDDesignData;
		}

		public IConnectionCmdData GetCmdData(IPDInput pDInput, PreDesignType preDesignType)
		{
			bsParam = pDInput.GetCommand(Item_IIdType.BeamSegmentStubParam) as IBeamSegmentStubParam;
			if (bsParam == null)
			{
				throw new InvalidOperationException("Input command for " + preDesignType.ToString() + ". Invalid input command type!");
			}

			BeamSegmentStubData beamSegData = null;
			ICommandData<BeamSegmentStubData> cmdData = bsParam as ICommandData<BeamSegmentStubData>;
			// A stub param that is not ICommandData<BeamSegmentStubData> yields null rather than
			// an error.
			if (cmdData == null)
			{
				return beamSegData;
			}

			// A failure in either calculation returns whatever was assigned before it, possibly
			// null.
			try
			{
				// Only Predesign skips the initial step; every other type runs both steps in
				// order.
				if (preDesignType == PreDesignType.Predesign)
				{
					beamSegData = CalculatePreDesignEquations(cmdData.Data, pDInput);
				}
				else
				{
					// Input to pre design against which is to be designed made by 
					// user is typically computed in this phase

					// calculate initial design, which is needed in pre design
					beamSegData = CalculateInitDesignEquations(cmdData.Data, pDInput);

					// then calculate pre design
					beamSegData = CalculatePreDesignEquations(beamSegData, pDInput);
				}
			}
			catch (Exception)
			{
			}

			return beamSegData;
		}

		public BeamSegmentStubData CalculateInitDesignEquations(BeamSegmentStubData newBeamSegmentStubData, IPDInput pDInput)
		{
			return newBeamSegmentStubData;
		}

		public BeamSegmentStubData CalculatePreDesignEquations(BeamSegmentStubData newBeamSegmentStubData, IPDInput pDInput)
		{
			return newBeamSegmentStubData;
		}
	}
}
