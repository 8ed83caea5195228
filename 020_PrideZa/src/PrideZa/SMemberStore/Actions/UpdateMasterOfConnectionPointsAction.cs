/*
 * Model-change action carrying changed connection points keyed by int; ConnectionPoints and Items
 * both return the dictionary stored by the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateMasterOfConnectionPointsAction : IChangeModelAction
	{
		private readonly IDictionary<int, IConnectionPoint> _modifiedPoints;

		public IDictionary<int, IConnectionPoint> ConnectionPoints
		{
			get { return _modifiedPoints; }
		}

		/// <summary>Gets the changed points under their ids, as <see cref="ConnectionPoints"/>.</summary>
		public IDictionary<int, IConnectionPoint> Items => ConnectionPoints;

		public UpdateMasterOfConnectionPointsAction(IDictionary<int, IConnectionPoint> modifiedPoints)
		{
			_modifiedPoints = modifiedPoints;
		}

		/// <summary>
		/// Joins each point's own Id, not its dictionary key, in the dictionary's enumeration
		/// order, e.g. points with ids 4 and 9 give "4, 9".
		/// </summary>
		public override string ToString()
			=> string.Join(", ", ConnectionPoints.Values.Select(o => o.Id));

	}
}
