using GALVENO.Services.Common;
using SyneLin.MPRL;

namespace SyneLin
{
	/// <summary>
	/// Opens the structural model of a project that is already extracted into a working folder.
	/// </summary>
	public interface IStructModelFactory
	{
		IServiceInputParam Create(string projWorkingDir, IMprlManager mprl);
	}
}
