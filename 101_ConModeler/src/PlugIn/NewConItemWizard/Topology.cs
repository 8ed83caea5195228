/*
 * A topology entry whose ProjectLst is a grouped view of its projects.
 */
using System.Windows.Data;
using System.Xml.Serialization;

namespace ConModeler.PlugIn.NewConItemWizard
{
	public class Topology : Thumbnail
	{
		public CollectionView ProjectLst { get; set; }

		public string TopologyName { get; set; }
	}
}
