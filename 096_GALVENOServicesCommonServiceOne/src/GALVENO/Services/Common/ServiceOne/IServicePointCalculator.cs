using System;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// A check that is run in the sections of a member, known by its id.
	/// </summary>
	public interface IServicePointCalculator
	{
		Guid ServicePointID { get; }
	}
}
