namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using System.IO;
	using System.Xml.Serialization;

	/// <summary>
	/// Writes the models that a link hands over as XML and reads them back in the application.
	/// </summary>
	public static class BimConvert
	{
		private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<ModelBIM>));

		public static string ToXml(List<ModelBIM> models)
		{
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, models);
				return writer.ToString();
			}
		}

		public static List<ModelBIM> ConvertBimModel19(string xml)
		{
			if (string.IsNullOrEmpty(xml))
			{
				return new List<ModelBIM>();
			}

			using (StringReader reader = new StringReader(xml))
			{
				return (List<ModelBIM>)serializer.Deserialize(reader);
			}
		}
	}
}
