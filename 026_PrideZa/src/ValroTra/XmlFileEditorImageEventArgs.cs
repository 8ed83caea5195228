using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Runtime.Serialization;
using PrideZa.Store.States;

namespace ValroTra
{
	/// <summary>A holder of the project service: Writes the items' positions file.</summary>
	internal static class XmlFileEditorImageEventArgs
	{
		public static void ToggleVector(string path, ImmutableDictionary<SelectedItemType, List<int>> positions)
		{
			using (var writer = File.Create(path))
			{
				new DataContractSerializer(typeof(Dictionary<SelectedItemType, List<int>>)).WriteObject(writer, new Dictionary<SelectedItemType, List<int>>(positions));
			}
		}
	}
}
