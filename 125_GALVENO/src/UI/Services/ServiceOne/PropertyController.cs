/*
 * Rollback copies give LTB restraint points and lines a new instance of their own type, built
 * through their constructors. Any other element gets a shallow copy.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.ServiceOne
{
	public class PropertyController : GALVENO.HandlerBase.PropertyControllerBase
	{
		public PropertyController(GALVENO.HandlerBase.IHandlerController handlerController)
			: base(handlerController)
        {
        }

		/// <summary>The base's copy for rollback: a restraint point or line is copied as its own type.</summary>
		protected override ElementBase ElementBaseCopyTo(ElementBase dataElement)
		{
			// The type patterns are tested before the fallback; a null element matches neither
			// pattern and returns null.
			if (dataElement is LTBRestraintPoint point) return ElementBaseCopyTo(point);
			if (dataElement is LTBRestraintLine line) return ElementBaseCopyTo(line);
			return dataElement == null ? null : (ElementBase)dataElement.GetShallowCopy();
		}

		private ElementBase ElementBaseCopyTo(LTBRestraintPoint dataElement)
		{
			return new LTBRestraintPoint(dataElement);
		}

		private ElementBase ElementBaseCopyTo(LTBRestraintLine dataElement)
        {
            return new LTBRestraintLine(dataElement);
        }
	}
}
