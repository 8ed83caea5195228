/*
 * Builds the wizard's catalogue by walking a two-level folder tree under root. Each subfolder is a
 * class, and each of its subfolders is a topology, both described by a header.xml. Topologies load
 * their projects from a region-specific items file. Only topologies with projects and classes with
 * topologies are kept, each exposed as collection views grouped by Group, SubGroup and Set. Any
 * exception aborts the whole scan, is logged and shown to the user, and returns null rather than a
 * partial list.
 */
using CI.Common;
using ConModeler.Properties;
using PrideZa.Diagnostics;
using SyneLin.Controls;
using SyneLin.WsBase;
using Wizard = ConModeler.Properties.Wizard;
using System;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ConModeler.PlugIn.NewConItemWizard
{
	public static class ProjectMapFactory
	{
		public static List<TopologyClass> CreateProjectsMap(string root, string region, IIdeaLogger logger)
		{
			List<TopologyClass> list = new List<TopologyClass>();
			try
			{
				// A missing root is not an error and gives an empty list.
				if (!Directory.Exists(root))
				{
					return list;
				}
				string[] directories = Directory.GetDirectories(root);
				foreach (string classFolder in directories)
				{
					TopologyClass topologyClass = new TopologyClass();
					// One serializer is reused for every header.xml, at both class and topology
					// level.
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(Thumbnail));
					Thumbnail thumbnail = null;
					// A class folder without header.xml throws here, which ends the whole scan in
					// the catch block.
					using (FileStream fileStream = new FileStream(Path.Combine(classFolder, "header.xml"), FileMode.Open, FileAccess.Read))
					{
						thumbnail = (Thumbnail)xmlSerializer.Deserialize(fileStream);
					}
					// An entry with Restriction above zero is skipped unless key 1000 +
					// Restriction is in the dictionary and its value, cast to uint, is nonzero;
					// for example, Restriction 3 needs key 1003.
					if (thumbnail == null || (thumbnail.Restriction > 0 && (!((IDictionary<int, object>)DE.Instance.Data).TryGetValue(1000 + thumbnail.Restriction, out object value) || (uint)value <= 0u)))
					{
						continue;
					}
					topologyClass.ThumbnailFileName = Path.Combine(classFolder, thumbnail.ThumbnailFileName);
					topologyClass.Tooltip = Wizard.ResourceManager.GetString(thumbnail.Tooltip);
					topologyClass.Group = thumbnail.Group;
					topologyClass.SubGroup = thumbnail.SubGroup;
					topologyClass.Set = thumbnail.Set;
					topologyClass.ClassName = Path.GetFileName(classFolder);
					List<Topology> list2 = new List<Topology>();
					// These three descriptions are shared by every project view of this class and
					// by its topology view.
					PropertyGroupDescription propertyGroupDescription = new PropertyGroupDescription("Group");
					PropertyGroupDescription propertyGroupDescription2 = new PropertyGroupDescription("SubGroup");
					PropertyGroupDescription propertyGroupDescription3 = new PropertyGroupDescription("Set");
					string[] directories2 = Directory.GetDirectories(classFolder);
					foreach (string topologyFolder in directories2)
					{
						Topology topology = new Topology();
						Thumbnail thumbnail2 = null;
						using (FileStream fileStream2 = new FileStream(Path.Combine(topologyFolder, "header.xml"), FileMode.Open, FileAccess.Read))
						{
							thumbnail2 = (Thumbnail)xmlSerializer.Deserialize(fileStream2);
						}
						if (thumbnail2 != null)
						{
							topology.ThumbnailFileName = Path.Combine(topologyFolder, thumbnail2.ThumbnailFileName);
							topology.Tooltip = Wizard.ResourceManager.GetString(thumbnail2.Tooltip);
							topology.Group = thumbnail2.Group;
							topology.SubGroup = thumbnail2.SubGroup;
							topology.Set = thumbnail2.Set;
							topology.TopologyName = Path.GetFileName(topologyFolder);
							// This is the same restriction test as for classes, but it runs after
							// the fields are filled, so a rejected topology is simply discarded.
							if (thumbnail2.Restriction > 0 && (!((IDictionary<int, object>)DE.Instance.Data).TryGetValue(1000 + thumbnail2.Restriction, out object value2) || (uint)value2 <= 0u))
							{
								continue;
							}
							// The region file wins, for example Items_EU.xml for region "EU".
							// Otherwise the generic items.xml is used, and with neither file the
							// topology gets no projects.
							string itemsFile = Path.Combine(topologyFolder, "Design", "Items_" + region + ".xml");
							if (!File.Exists(itemsFile))
							{
								itemsFile = Path.Combine(topologyFolder, "Design", "items.xml");
							}
							if (File.Exists(itemsFile))
							{
								XmlSerializer xmlSerializer2 = new XmlSerializer(typeof(List<Project>));
								using (FileStream fileStream3 = new FileStream(itemsFile, FileMode.Open, FileAccess.Read))
								{
									List<Project> list3 = (List<Project>)xmlSerializer2.Deserialize(fileStream3);
									foreach (Project item in list3)
									{
										// Stored file names are relative to the Design folder and
										// are made absolute here.
										item.ProjectFileName = Path.Combine(topologyFolder, "Design", item.ProjectFileName);
										item.ThumbnailFileName = Path.Combine(topologyFolder, "Design", item.ThumbnailFileName);
										item.Tooltip = Wizard.ResourceManager.GetString(thumbnail2.Tooltip);
									}
									CollectionView collectionView = (CollectionView)CollectionViewSource.GetDefaultView(list3);
									collectionView.GroupDescriptions.Add(propertyGroupDescription);
									collectionView.GroupDescriptions.Add(propertyGroupDescription2);
									collectionView.GroupDescriptions.Add(propertyGroupDescription3);
									topology.ProjectLst = collectionView;
								}
							}
						}
						// Topologies with no header, no items file or an empty project list are
						// dropped.
						if (topology.ProjectLst != null && topology.ProjectLst.Count > 0)
						{
							list2.Add(topology);
						}
					}
					if (list2.Any())
					{
						topologyClass.TopologyLst = (CollectionView)CollectionViewSource.GetDefaultView(list2);
						topologyClass.TopologyLst.GroupDescriptions.Add(propertyGroupDescription);
						topologyClass.TopologyLst.GroupDescriptions.Add(propertyGroupDescription2);
						topologyClass.TopologyLst.GroupDescriptions.Add(propertyGroupDescription3);
						list.Add(topologyClass);
					}
				}
				return list;
			}
			catch (Exception ex)
			{
				logger?.LogError("Create project map for wizard", ex);
				MessageDialog.Error("Wizard: " + ex.Message);
				return null;
			}
		}
	}
}
