using System.Text;

namespace GALVENO.SteelServiceOne
{
	/// <summary>
	/// Makes the text buffers that the Windows calls of the service (the settings file's
	/// GetPrivateProfileString, the credential dialog) fill, with the capacity they are given.
	/// </summary>
	internal static class DomainTable
	{
		internal static StringBuilder SearchProcess(int capacity)
		{
			return new StringBuilder(capacity);
		}
	}
}
