using System.IO;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using Xunit;

namespace Tests
{
	/// <summary>
	/// An open model file whose project data names its Eurocode design method (the data that 035's
	/// ConvertProjectData carries into the structural model) is written and read back.
	/// </summary>
	public class OpenModelXmlTests
	{
		[Fact]
		public void AProjectsEurocodeDesignMethodComesBackFromTheFile()
		{
			var model = new OpenModel
			{
				ProjectData = new ProjectData { Name = "P", DesignMethod = new ProjectDataEc { AutomaticEnvelopeSetting = true } },
			};
			var serializer = new XmlSerializer(typeof(OpenModel));
			var writer = new StringWriter();
			serializer.Serialize(writer, model);

			var read = (OpenModel)serializer.Deserialize(new StringReader(writer.ToString()));
			var method = Assert.IsType<ProjectDataEc>(read.ProjectData.DesignMethod);
			Assert.True(method.AutomaticEnvelopeSetting);
		}
	}
}
