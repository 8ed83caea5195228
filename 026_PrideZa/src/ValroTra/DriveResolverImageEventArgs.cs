using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Xml.Serialization;
using SyneLin.OpenModel.Message;

namespace ValroTra
{
	/// <summary>A holder of the project service: Writes the import messages' file.</summary>
	internal static class DriveResolverImageEventArgs
	{
		public static void ToggleVector(string path, ImmutableList<OpenMessage> messages)
		{
			using (var writer = File.Create(path))
			{
				new XmlSerializer(typeof(List<OpenMessage>)).Serialize(writer, new List<OpenMessage>(messages));
			}
		}
	}
}
