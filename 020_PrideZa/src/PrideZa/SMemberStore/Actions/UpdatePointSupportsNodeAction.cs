/*
 * Sealed model-change action built from one point support node or from a sequence of them; both
 * constructors store an array, which Supports and Items return to code in the same assembly.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class UpdatePointSupportsNodeAction : IChangeModelAction
	{
		private readonly IEnumerable<IStructurePointSupportNode> _supports;

		public UpdatePointSupportsNodeAction(IStructurePointSupportNode support)
		{

			_supports = new[] { support };
		}

		public UpdatePointSupportsNodeAction(IEnumerable<IStructurePointSupportNode> supports)
		{
			// ToArray copies the sequence now, so later changes to the source do not reach the
			// action; a null sequence throws.
			_supports = supports.ToArray();
		}

		internal IEnumerable<IStructurePointSupportNode> Supports
		{
			get { return _supports; }
		}

		internal IEnumerable<IStructurePointSupportNode> Items => _supports;

		public override string ToString()
			=> string.Join(", ", Supports.Select(o => o.Id));

	}
}
