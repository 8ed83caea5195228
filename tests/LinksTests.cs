using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using PrideZa.Plugin;
using Xunit;

namespace Tests
{
	public class LinksTests
	{
		// The SAP2000 link keeps its conversion table beside the project as XML: a member's SAP
		// name gets an open-model id once, the id leads back to the name, the project's own
		// materials keep their ids, and all of it comes back from the file.
		[Fact]
		public void SapConversionTableMapsNamesToIdsBothWaysThroughItsXmlFile()
		{
			var table = new SAP2000v21PlugIn_PrideZa.ConversionTable();
			int b12 = table.TableMembers.MapId("B12");
			int b7 = table.TableMembers.MapId("B7");
			Assert.NotEqual(b12, b7);
			Assert.Equal(b12, table.TableMembers.MapId("B12"));
			Assert.Equal("B7", table.TableMembers.GetSaveKey(b7));

			table.TableMaterials.Merge(new List<ProjectItem> { new ProjectItem { Identifier = 5, Name = "S355" } });
			Assert.Equal(5, table.TableMaterials.MapId("S355"));
			Assert.Equal(6, table.TableMaterials.MapId("S235"));
			// Two host materials converted to the project's S355 both keep its id.
			table.TableMaterials.InitMerge(new List<ProjectItem> { new ProjectItem { Identifier = 5, Name = "Fe510" }, new ProjectItem { Identifier = 5, Name = "St52" } });
			Assert.Equal(5, table.TableMaterials.MapId("Fe510"));
			Assert.Equal(5, table.TableMaterials.MapId("St52"));

			var serializer = new XmlSerializer(typeof(SAP2000v21PlugIn_PrideZa.ConversionTable));
			var writer = new StringWriter();
			serializer.Serialize(writer, table);
			var read = (SAP2000v21PlugIn_PrideZa.ConversionTable)serializer.Deserialize(new StringReader(writer.ToString()));

			Assert.True(read.TableMembers.TryGetValue("B12", out int id));
			Assert.Equal(b12, id);
			Assert.Equal("S235", read.TableMaterials.GetSaveKey(6));
			Assert.NotEqual(b12, read.TableMembers.MapId("B99"));
			Assert.NotEqual(b7, read.TableMembers.MapId("B99"));
		}
	}
}
