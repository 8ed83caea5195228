/*
 * A top-level wizard class holding a grouped view of its topologies; ClassName is its folder name.
 */
using System.Xml.Serialization;

using System.Windows.Data;

namespace ConModeler.PlugIn.NewConItemWizard
{
	public class TopologyClass : Thumbnail
	{
		public string ClassIdent { get; set; }

		public CollectionView TopologyLst { get; set; }

		public string ClassName { get; set; }
	}
}
