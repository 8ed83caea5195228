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

		/// <summary>
		/// Copies through the copy constructor, so the result is a new restraint point.
		/// </summary>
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
