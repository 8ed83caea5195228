/*
 * Model-change action carrying the 1D elements to update; the sequence is stored as passed, so a
 * lazy query runs again on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateElements1DAction : IChangeModelAction
	{
		private readonly IEnumerable<IElement1D> _modifiedElements;

		public IEnumerable<IElement1D> ModifiedElements
		{
			get { return _modifiedElements; }
		}

		public UpdateElements1DAction(IEnumerable<IElement1D> modifiedElements)
		{
			_modifiedElements = modifiedElements;
		}

		/// <summary>
		/// Joins element ids with comma and space, e.g. ids 3 and 7 give "3, 7".
		/// </summary>
		public override string ToString()
			=> string.Join(", ", ModifiedElements.Select(o => o.Id));

	}
}
