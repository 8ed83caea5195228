using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reads the items' positions file.</summary>
	internal static class FunctionHelperImageEventArgs
	{
		public static Dictionary<SelectedItemType, List<int>> ToggleVector(string path)
		{
			using (var reader = File.OpenRead(path))
			{
				return (Dictionary<SelectedItemType, List<int>>)new DataContractSerializer(typeof(Dictionary<SelectedItemType, List<int>>)).ReadObject(reader);
			}
		}
	}
}
