using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// What a member check is run on: the members, the loading, and the checks to run.
	/// </summary>
	public interface IServiceOneCheckInputParam
	{
		IEnumerable<IModelItem> Members { get; set; }

		IModelItem Loading { get; set; }
	}
}
