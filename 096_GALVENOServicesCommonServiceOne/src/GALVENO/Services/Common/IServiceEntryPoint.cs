using System;
using System.Threading;
using CI.DataModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// The entry of a service that the program starts by name (016's structural model presenter,
	/// 125's steel check, 105's concrete project builder): it builds the service's model from what
	/// the caller hands in (the caller's container) and shows it.
	/// </summary>
	public interface IServiceEntryPoint
	{
		IModel GetModel(object serviceInputParam, Action<double, string> progress = null, CancellationTokenSource cancellationTokenSrc = null, object data = null);

		void ShowModel(IModel model, object parentWindow = null, Action<object> action = null);

		object Container { get; }
	}
}
