/*
 * Keeps recent project entries in a queue in insertion order, capped by the caller's maximum, and
 * stores them as XML. Save writes each entry as a RecentFile element holding its
 * assembly-qualified type name and a Data wrapper around the entry's own XML. Load replaces the
 * queue: it creates each entry by reflection from that type name and lets the entry read its Data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Xml.Linq;
using System.Xml;

using GALVENO.MainApplicationProject;

namespace GALVENO.MainApplicationProject.RecentFileList
{
	[Serializable]
	public class XmlRecentFilesHolder : IRecentFilesHolder
	{
		public XmlRecentFilesHolder()
		{
			this.recentFileInfoList = new Queue<ProjectFilesInfo>();
		}

		public string CompanyName { get; private set; }

		public string ProductName { get; private set; }
		
		public void SetProductInfo(string companyName, string productName)
		{
			this.CompanyName = companyName;
			this.ProductName = productName;
		}

		public void AddFileToRecentList(ProjectFilesInfo recentFilesInfo, int maxRecentFiles)
		{
			// A path that is already listed is ignored rather than moved, so its position does not
			// change.
			if (this.recentFileInfoList.Count == 0)
			{
				this.recentFileInfoList.Enqueue(recentFilesInfo);
			}
			else if (!this.recentFileInfoList.Any(recentFile => recentFile.FileNameUri == recentFilesInfo.FileNameUri))
			{
				this.recentFileInfoList.Enqueue(recentFilesInfo);
			}

			// Dequeues from the front, where the oldest entries are. With a cap of 5, adding a
			// sixth new path drops the first one that was added.
			while (this.recentFileInfoList.Count > maxRecentFiles)
				this.recentFileInfoList.Dequeue();
				 
		}

		public IEnumerable<ProjectFilesInfo> GetRecentFiles(int MaxFiles)
		{
			// Take keeps the oldest MaxFiles entries and Reverse puts the newest first; for
			// example, queue A,B,C with MaxFiles 2 gives B,A.
			return this.recentFileInfoList.Take(MaxFiles).Reverse();
		} 
		
		private Queue<ProjectFilesInfo> recentFileInfoList;

		private XElement GetStartElement()
		{
			// SetProductInfo must be given non-null values before Save, because an XAttribute
			// rejects a null value.
			return new XElement("RecentFiles",
				new XAttribute("CompanyName", this.CompanyName),
				new XAttribute("ProductName", this.ProductName));
		}
		
		public void Save(Stream stream)
		{
			XElement doc = this.GetStartElement();

			foreach (ProjectFilesInfo filesInfo in this.recentFileInfoList)
			{
				XElement project = new XElement("RecentFile",
					new XElement("TypeName", filesInfo.GetType().AssemblyQualifiedName),
					new XElement("Data", filesInfo.CreateXElement())
					);
				doc.Add(project);
			}

			// XmlWriter.Create leaves the caller's stream open by default; the using flushes and
			// disposes only the writer.
			var options = new XmlWriterSettings() { Indent = true };
			using (XmlWriter xmlWriter = XmlWriter.Create(stream, options))
			{
				doc.Save(xmlWriter);
			}

		}

		public void Load(Stream stream)
		{
            recentFileInfoList.Clear(); // clear all files in case of reload

			using (XmlReader xmlReader = XmlReader.Create(stream))
			{
				// Select is lazy: the entries are built when the Queue constructor enumerates
				// them, while the reader is still open inside the using.
				IEnumerable<ProjectFilesInfo> fileinfos = XElement.Load(xmlReader).Elements("RecentFile").
						Select(files => CreateRecentFileInfo(files));

				this.recentFileInfoList = new Queue<ProjectFilesInfo>(fileinfos);

				xmlReader.Close();
			}
		}

		private ProjectFilesInfo CreateRecentFileInfo(XElement files)
		{
			// The stored type name decides which class is created, so it must resolve to a
			// ProjectFilesInfo type with a parameterless constructor; an unknown name leads to an
			// exception.
			ProjectFilesInfo filesInfo = Activator.CreateInstance(Type.GetType(files.Element("TypeName").Value)) as ProjectFilesInfo;
			// Passes the whole RecentFile element; LoadXElement goes down to Data/FileName itself.
			filesInfo.LoadXElement(files);
			return filesInfo;
		}

    }
}
