using System;
using CI.DataModel;

namespace GALVENO.StructModel.Libraries
{
	/// <summary>
	/// Takes an item of the given type from the MPRL library into the project.
	/// </summary>
	public interface IMprlItemToProjectControl
	{
		/// <summary>
		/// Lets the user pick an item of the given type in the MPRL library, adds it to the project's
		/// storage and gives it back (null when nothing was picked).
		/// </summary>
		object GetNewItemFromMPRL(Type type, IContainerStorage contStorage, bool allowChangeMatName);
	}
}
