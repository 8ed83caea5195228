/*
 * Pre-design support: it looks up the parameter object stored for an operation id and maps that
 * object's runtime interface to the strategy that pre-designs it. The checks run in a fixed order
 * and the first match wins, so an object that implements several of these interfaces gets the
 * earliest one.
 */
using System.Collections.Generic;
using SyneLin.Connections;
using SyneLin.Connections.PDesign;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Pre-design selection - return appropriate pre-design strategy for data 
    /// </summary>
    public class PDSelection : IPDSelection
    {
        /// <summary>
        /// Gives null when the operation id has no entry, because TryGetValue leaves the out value
        /// at its default and its bool result is ignored. If Parameters cannot be cast to
        /// IDictionary&lt;int, object&gt;, the call throws.
        /// </summary>
        public object GetInstanceForPreDesign(IConnectionModel connectionModel, int operationId)
        {
            object forPredesign;
            ((IDictionary<int, object>)connectionModel.Parameters).TryGetValue(operationId, out forPredesign);
            return forPredesign;
        }

        /// <summary>
        /// Returns null for null input or for an object that matches none of the listed interfaces.
        /// Both the column widener and the plate widener params get WidenerStrategy.
        /// </summary>
        public IPDStrategy GetStrategy(IPDSettings pDSettings, object dataForPreDesign)
        {
            IPDStrategy strategy = null;

            if ( dataForPreDesign is IFinPlateParam ) 
            {
                strategy = new FinPlateStrategy(pDSettings);
            } 
            else if (dataForPreDesign is IPlateOpeningParam)
            {
                strategy = new OpeningStrategy(pDSettings);
            }
            else if (dataForPreDesign is ICutBeamParam)
            {
                strategy = new CutBeamStrategy(pDSettings);
            }
            else if (dataForPreDesign is IStiffenerParam)
            {
                strategy = new StiffenerStrategy(pDSettings);
            }
            else if (dataForPreDesign is IColumnWidenerParam)
			{
			    strategy = new WidenerStrategy(pDSettings);
			}
			else if (dataForPreDesign is IRibParam)
			{
			    strategy = new RibStrategy(pDSettings);
			}
			else if (dataForPreDesign is IEndPlateParam)
			{
			    strategy = new EndPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is ISpliceParam)
			{
			    strategy = new SpliceStrategy(pDSettings);
			}
			else if (dataForPreDesign is IAddedMemberParam)
			{
			    strategy = new AddedMemberStrategy(pDSettings);
			}
			else if (dataForPreDesign is ISolidParam)
			{
				strategy = new NegativeVolumeStrategy(pDSettings);
			}
			else if (dataForPreDesign is IBasePlateParam)
			{
				strategy = new BasePlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IGussetParam)
			{
				strategy = new GussetPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is ICutPlateParam)
			{
				strategy = new CutPlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IBeamSegmentStubParam)
			{
				// From here on, the branches return directly instead of assigning; the result is
				// the same as falling through to the final return.
				return new StubStrategy(pDSettings);
			}
			else if (dataForPreDesign is IPlateWidenerParam)
			{
				return new WidenerStrategy(pDSettings);
			}
			else if (dataForPreDesign is IPlate2PlateParam)
			{
				return new Plate2PlateStrategy(pDSettings);
			}
			else if (dataForPreDesign is IGeneralWeldParam)
			{
				return new GeneralWeldStrategy(pDSettings);
			}
			else if (dataForPreDesign is ICleatParam)
			{
				return new CleatStrategy(pDSettings);
			}
			else if (dataForPreDesign is IEndPlateOnFlangesParam || dataForPreDesign is ITimberConnectingPlateParam || dataForPreDesign is ITimberGussetPlateParam)
			{
				// These three parameter kinds get a strategy built without the settings.
				return new EmptyStrategy();
			}

			return strategy;
		}
	}
}
