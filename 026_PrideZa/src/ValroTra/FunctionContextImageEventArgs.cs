using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Xml.Serialization;
using SyneLin.OpenModel.Message;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reads the import messages' file.</summary>
	internal static class FunctionContextImageEventArgs
	{
		public static ImmutableList<OpenMessage> ToggleVector(string path)
		{
			using (var reader = File.OpenRead(path))
			{
				return ((List<OpenMessage>)new XmlSerializer(typeof(List<OpenMessage>)).Deserialize(reader)).ToImmutableList();
			}
		}
	}
}
