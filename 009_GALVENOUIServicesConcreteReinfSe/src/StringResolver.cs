namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	/// <summary>The section drawings' hidden string table. It decodes nothing: a text comes back as its key ("#531").</summary>
	internal static class StringResolver
	{
		public static string ReadString(int key)
		{
			return "#" + key;
		}
	}
}
