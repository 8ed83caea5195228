using System.Text;

namespace GALVENO.SteelServiceOne
{
	/// <summary>
	/// Makes the buffer that the settings file's GetPrivateProfileString fills, with the capacity it is given.
	/// </summary>
	internal static class StubSerializer
	{
		internal static StringBuilder ClonePane(int capacity)
		{
			return new StringBuilder(capacity);
		}
	}
}
