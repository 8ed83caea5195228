using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// Finds the system length of a member, making it when the model has none yet, and works out
	/// the buckling values along it.
	/// </summary>
	public interface ISystemLengthProvider
	{
		/// <summary>Gets the system length the member lies in; a member without one gets a new one.</summary>
		ISystemLength1D GetSystemByMember1D(IMember1D memberInSystem);

		/// <summary>Gets the buckling values at the position on the member.</summary>
		IBucklingCoefficients GetBuckling(IMember1D beam, double position);

		/// <summary>
		/// Gets the buckling values of the part of the system length in the direction, and the
		/// index of the part where its buckling length begins.
		/// </summary>
		IBucklingCoefficients GetBuckling(ISystemLength1D sl, BucklingDirection dir, int partInx, out int begPartInx);

		/// <summary>
		/// Gets the buckling length through the position on the member in the direction: where it
		/// begins and ends (member and position), the members it runs over, where the position
		/// lies on it and on its member, how its values are given, its coefficients, length and
		/// critical moment, and whether it is a cantilever.
		/// </summary>
		void GetSystemLength(BucklingDirection direction, double position, IMember1D beam, out double begPos, out IMember1D begMember, out double endPos, out IMember1D endMember, out List<CTurnedMember1D> turnedMembers, out double posOnSystem, out double posOnMember, out TypeOfInputBuckling typeOfInputBuckling, out double kk, out double kk2, out double sysLength, out double mcr, out ConsoleDefinition consoleDefinition, out bool console, out TypeOfInputBuckling typeOfInputBucklingMcr);
	}
}
