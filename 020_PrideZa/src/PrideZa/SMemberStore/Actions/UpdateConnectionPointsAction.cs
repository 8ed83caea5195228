/*
 * Action carrying changed connection points keyed by an integer; it keeps the very dictionary the
 * caller passed in.
 */
using GALVENO.StructModel.Structure;
using SyneLin.WsBasicTypes;
using PrideZa.Structure.Presentation;
using Redux;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMemberStore.Actions
{
    public class UpdateConnectionPointsAction : IChangeModelAction
    {
        private readonly IDictionary<int, IConnectionPoint> connPoints;


        public UpdateConnectionPointsAction(IDictionary<int, IConnectionPoint> modifiedPoints)
        {
            connPoints = modifiedPoints;
        }

        public IDictionary<int, IConnectionPoint> ConnectionPoints => connPoints;

		public override string ToString()
		{
			// Lists the point ids in the dictionary's enumeration order, for example values with
			// ids 3 and 8 give "3, 8".
			return string.Join(", ", ConnectionPoints.Values.Select(v => v.Id));
		}
	}
}
