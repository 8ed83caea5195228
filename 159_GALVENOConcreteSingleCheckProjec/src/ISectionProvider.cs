using System.Collections.Generic;
using System.Collections.Specialized;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The sections of a project, telling when one is added, removed or the list is renewed.
	/// </summary>
	public interface ISectionProvider : IEnumerable<ISingleCheckSection>, INotifyCollectionChanged
	{
	}
}
