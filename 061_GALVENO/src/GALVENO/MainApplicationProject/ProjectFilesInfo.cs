/*
 * Holds one project path and converts it to and from XML: CreateXElement writes a bare FileName
 * element, while LoadXElement reads the path from Data/FileName under the element it is given.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace GALVENO.MainApplicationProject
{
	[Serializable]
	public class ProjectFilesInfo
	{
		public string FileNameUri { get; set; }

		public string FileNameAbsolutePath
		{
			// Returns the stored value unchanged; no path resolution happens.
			get { return this.FileNameUri; }
		}

		public string FileName
		{
			get { return Path.GetFileName(this.FileNameUri); }
		}

		public XElement CreateXElement()
		{
			return new XElement("FileName", this.FileNameUri);
		}

		public void LoadXElement(XElement element)
		{
			if (element != null)
			{
				// Expects the RecentFile wrapper that XmlRecentFilesHolder.Save builds; if Data or
				// FileName is missing, this line throws NullReferenceException.
				string fileNameUri = element.Element("Data").Element("FileName").Value;

				this.FileNameUri = fileNameUri;
			}
		}
	}
}
