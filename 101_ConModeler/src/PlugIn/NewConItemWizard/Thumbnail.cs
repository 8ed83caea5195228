/*
 * Header fields read from each header.xml by XmlSerializer; a Restriction of zero or below means
 * the entry is never filtered by the restriction check.
 */
using System.Xml.Serialization;

namespace ConModeler.PlugIn.NewConItemWizard
{
	public class Thumbnail
	{
		public string Tooltip { get; set; }

		public string ThumbnailFileName { get; set; }

		public int Restriction { get; set; }

		public string Group { get; set; }

		public string SubGroup { get; set; }

		public int Set { get; set; }
	}
}
