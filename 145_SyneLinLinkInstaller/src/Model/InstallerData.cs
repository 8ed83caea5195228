/*
 * Builds the list of integration links the installer offers, each a Link record holding an image,
 * resource IDs, and either install and status-check commands or a web address. LoadData reads that
 * list from an XML file and returns null instead of throwing when the file is missing or its
 * content fails to deserialize. CreateMockData instead takes a built-in catalogue chosen by
 * process bitness. It narrows that catalogue by the space, comma or semicolon separated keys in
 * the Links app setting, and falls back to the whole catalogue when the setting is empty or
 * matches nothing.
 */
namespace SyneLin.LinkInstaller.Model
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;

	public class InstallerData
	{
		/// <summary>
		/// Assigned only by LoadData and CreateMockData; an instance created with the implicit
		/// constructor leaves it null.
		/// </summary>
		public List<Link> Links { get; private set; }

		/// <summary>
		/// Callers must test the result for null, since a missing file and unreadable content both
		/// end up as null. The XML must match XmlSerializer's default shape for List&lt;Link&gt;,
		/// whose root element is ArrayOfLink.
		/// </summary>
		public static InstallerData LoadData(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			InstallerData model = new InstallerData();
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<Link>));

			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			using (StreamReader sr = new StreamReader(fileStream, Encoding.UTF8))
			{
				using (var xr = new XmlTextReader(fileStream))
				{
					// Clearing the resolver keeps the reader from fetching external DTDs or
					// entities that the file refers to.
					xr.XmlResolver = null;
					try
					{
						model.Links = (List<Link>)xmlSerializer.Deserialize(xr);
					}
					catch (Exception)
					{
						// Any deserialization error, including a wrong root element, is swallowed
						// here and surfaces only as null.
						return null;
					}
				}
			}
			return model;
		}

		/// <summary>
		/// Creates the mock data.
		/// </summary>
		/// <returns>mock InstallerData object</returns>
		public static InstallerData CreateMockData()
		{
			// Nothing is read from disk: the links come from the built-in catalogue filtered by
			// app configuration, and ToList runs GetLinks's lazy query once.
			InstallerData model = new InstallerData
			{
				Links = GetLinks().ToList()
			};
			return model;
		}

		#region PrivateMethods

		/// <summary>
		/// Determines whether the current process is a 64-bit process.
		/// </summary>
		/// <returns>true if current process is 64-bit authored process</returns>
		public static bool IsX64()
		{
			// Reports the bitness of the running process, not of the operating system, so a 32-bit
			// process on 64-bit Windows gets the smaller catalogue.
			return Environment.Is64BitProcess;
		}

		private static IList<Link> GetAllLinks()
		{
			IList<Link> links;
			// The two catalogues are written out separately, so an entry present in both must be
			// edited in both places, and some shared keys differ between them; AxisPlugin uses a
			// different batch file and check arguments in each.
			if (IsX64())
			{
				// Entries that set Install_Method to URL carry only a web address and hyperlink
				// text. The rest keep the constructor's IntegrationUtility default and name an
				// install command and a status-check command, each with optional arguments.
				// ResID_Name is also the key GetLinks matches against the Links setting, so a
				// second entry with the same name in one list could never be selected.
				links = new List<Link>
				{
					new Link
					{
						Image = "Pictures\\Advance Steel 2019.png",
						ResID_Name = "AS2022",
						ResID_Description = "AS2022Descr",
						InstallCommand = "SyneLin.PluginReg.exe",
						InstallCommandArgs = "-AS -VER:2022",
						CheckStatusCommand = "SyneLin.PluginReg.exe",
						CheckStatusCommandArgs = "-AS -VER:2022",
					},
					new Link
					{
						Image = "Pictures\\Advance Steel 2021.png",
						ResID_Name = "AS2021",
						ResID_Description = "AS2021Descr",
						InstallCommand = "SyneLin.PluginReg.exe",
						InstallCommandArgs = "-AS -VER:2021",
						CheckStatusCommand = "SyneLin.PluginReg.exe",
						CheckStatusCommandArgs = "-AS -VER:2021",
					},
					new Link
					{
						Image = "Pictures\\Revit 2017.png",
						ResID_Name = "Revit2022",
						ResID_Description = "Revit2022Descr",
						InstallCommand = "SyneLin.PluginReg.exe",
						InstallCommandArgs = "-REVIT -VER:2022",
						CheckStatusCommand = "SyneLin.PluginReg.exe",
						CheckStatusCommandArgs = "-REVIT -VER:2022",
					},
					new Link
					{
						Image = "Pictures\\Revit 2017.png",
						ResID_Name = "Revit2021",
						ResID_Description = "Revit2021Descr",
						InstallCommand = "SyneLin.PluginReg.exe",
						InstallCommandArgs = "-REVIT -VER:2021",
						CheckStatusCommand = "SyneLin.PluginReg.exe",
						CheckStatusCommandArgs = "-REVIT -VER:2021",
					},
					new Link
					{
						Image = "Pictures\\Tekla Structures 2021.png",
						ResID_Name = "LinkTekla2021",
						ResID_Description = "LinkTeklaDescr2021",
						InstallCommand = "SyneLin.PluginReg.exe",
						InstallCommandArgs = "-TEKLA -VER:2021.0",
						CheckStatusCommand = "SyneLin.PluginReg.exe",
						CheckStatusCommandArgs = "-TEKLA -VER:2021.0",
					},
					new Link
					{
						Image = "Pictures\\Tekla Structures 2020.png",
						ResID_Name = "LinkTekla2020",
						ResID_Description = "LinkTeklaDescr2020",
						InstallCommand = "SyneLin.PluginReg.exe",
						InstallCommandArgs = "-TEKLA -VER:2020.0",
						CheckStatusCommand = "SyneLin.PluginReg.exe",
						CheckStatusCommandArgs = "-TEKLA -VER:2020.0"
					},
					new Link
					{
						Image = "Pictures\\Advance Design 2017.png",
						ResID_Name = "AdvanceDesign",
						ResID_Description = "AdvanceDesignDescr",
						InstallCommand = "SetIDEAInstallDirAD.bat",
						CheckStatusCommand = "SyneLin.TestLinkAdvanceDesign.exe",
					},
					new Link
					{
						Image = "Pictures\\AxisVMX6.png",
						ResID_Name = "AxisPlugin",
						ResID_Description = "AxisPluginDescr",
						InstallCommand = "AxisPluginInstall_x64.bat",
						InstallCommandArgs = "/i:\"" + AppDomain.CurrentDomain.BaseDirectory +"\"",
						CheckStatusCommand = "AxisPluginInstall.exe",
						CheckStatusCommandArgs = "x64"
					},
					new Link
					{
						  Image = "Pictures\\ETABS19.png",
						  ResID_Name = "ETABSv19",
						  ResID_Description = "ETABSv19Descr",
						  ResID_HyperLinkDescription = "ETABSv19HypLDescr",
						  URL = "https://www.vendor.example/bim/etabs-steel",
						  Install_Method = Link.InstallMethod.URL
					},
					new Link
					{
						  Image = "Pictures\\ETABS18.png",
						  ResID_Name = "ETABSv18",
						  ResID_Description = "ETABSv18Descr",
						  ResID_HyperLinkDescription = "ETABSv18HypLDescr",
						  URL = "https://www.vendor.example/bim/etabs-steel",
						  Install_Method = Link.InstallMethod.URL
					},
					new Link
					{
						Image = "Pictures\\Rfem64.png",
						ResID_Name ="RFEM",
						ResID_Description = "RFEMDescr",
						InstallCommand = "Idea4RFEM.bat",
						CheckStatusCommand = "RfemToIdeaPluginInstall.exe"
					},
					new Link
					{
						Image = "Pictures\\Rfem64.png",
						ResID_Name = "RSTAB",
						ResID_Description = "RSTABDescr",
						InstallCommand = "Idea4RSTAB.bat",
						CheckStatusCommand = "RstabToIdeaPluginInstall.exe"
					},
					new Link
					{
						Image = "Pictures\\Robot Structural Analysis 2017.png",
						ResID_Name = "Robot",
						ResID_Description = "RobotDescr",
						InstallCommand = "SyneLin.TestLinkRobot.exe",
						InstallCommandArgs = "/i:",
						CheckStatusCommand = "SyneLin.TestLinkRobot.exe"
					},
					new Link
					{
						Image = "Pictures\\SAP2000 22.png",
						ResID_Name = "SAP2000v23",
						ResID_Description = "SAP2000Descr23",
						ResID_HyperLinkDescription = "SAP2000v23HypLDescr",
						URL = "https://www.vendor.example/bim/sap2000steel",
						Install_Method = Link.InstallMethod.URL
					},
					new Link
					{
						Image = "Pictures\\SAP2000 22.png",
						ResID_Name = "SAP2000v22",
						ResID_Description = "SAP2000Descr22",
						InstallCommand = "SyneLin.TestLinkSAP2000.exe",
						InstallCommandArgs = "-i: -x64 -VER:22",
						CheckStatusCommand = "SyneLin.TestLinkSAP2000.exe",
						CheckStatusCommandArgs = "-VER:22 -x64"
					},
					new Link
					{
						Image = "Pictures\\TORTETRA Engineer 16.png",
						ResID_Name = "TORTETRAEngineer",
						ResID_Description = "TORTETRAEngineerDescr",
						InstallCommand = "SetIDEAInstallDir.bat",
						CheckStatusCommand = "SyneLin.TestLinkTORTETRA.exe",
					},
					new Link
					{
						Image = "Pictures\\STAAD_Pro_connect.png",
						ResID_Name = "StaadPro",
						ResID_Description = "StaadDeskr",
						InstallCommand = "SyneLin.TestLinkStaadPro.exe" ,
						InstallCommandArgs= "/i:",
						CheckStatusCommand = "SyneLin.TestLinkStaadPro.exe",
					},
					new Link
					{
						  Image = "Pictures\\ConSteel.png",
						  ResID_Name = "ConSteel",
						  ResID_Description = "ConSteelDescr",
						  ResID_HyperLinkDescription = "ConSteelHypLDescr",
						  URL = "https://www.vendor.example/bim/consteel",
						  Install_Method = Link.InstallMethod.URL
					},
				};
			}
			else
			{
				// In this catalogue the only entries with status-check arguments pass a -VER and
				// -x86 pair, and AxisPlugin embeds the application base directory in quotes, so a
				// base of D:\Tools\ gives /i:"D:\Tools\".
				links = new List<Link>
					{
						new Link
						{
							Image = "Pictures\\ETABS_2016.png",
							ResID_Name = "ETABS2016",
							ResID_Description = "ETABS2016Descr",
							URL = "https://www.vendor.example/bim/etabs-steel",
							Install_Method = Link.InstallMethod.URL
						},
						new Link
						{
							Image = "Pictures\\SAP2000 18.png",
							ResID_Name = "SAP2000v19",
							ResID_Description = "SAP2000Descr19",
							InstallCommand = "Idea4SAP2000v19x86.bat",
							CheckStatusCommand = "SyneLin.TestLinkSAP2000.exe",
							CheckStatusCommandArgs = "-VER:19 -x86"
						},
						new Link
						{
							Image = "Pictures\\SAP2000 18.png",
							ResID_Name = "SAP2000v18",
							ResID_Description = "SAP2000Descr18",
							InstallCommand = "Idea4SAP2000x86.bat",
							CheckStatusCommand = "SyneLin.TestLinkSAP2000.exe",
							CheckStatusCommandArgs = "-VER:18 -x86"
						},
						new Link
						{
							Image = "Pictures\\Axis X5.png"  ,
							ResID_Name = "AxisPlugin",
							ResID_Description = "AxisPluginDescr",
							InstallCommand = "AxisPluginInstall.bat",
							InstallCommandArgs = "/i:\"" + AppDomain.CurrentDomain.BaseDirectory +"\"",
							CheckStatusCommand = "AxisPluginInstall.exe"
						},
						new Link
						{
							Image = "Pictures\\TORTETRA Engineer 16.png",
							ResID_Name = "TORTETRAEngineer",
							ResID_Description = "TORTETRAEngineerDescr",
							InstallCommand = "SetIDEAInstallDir.bat",
							CheckStatusCommand = "SyneLin.TestLinkTORTETRA.exe",
						},
						new Link
						{
							Image = "Pictures\\Rfem64.png",
							ResID_Name ="RFEM",
							ResID_Description = "RFEMDescr",
							InstallCommand = "Idea4RFEM.bat",
							CheckStatusCommand = "RfemToIdeaPluginInstall.exe"
						},
						new Link
						{
							Image = "Pictures\\Rfem64.png",
							ResID_Name = "RSTAB",
							ResID_Description = "RSTABDescr",
							InstallCommand = "Idea4RSTAB.bat",
							CheckStatusCommand = "RstabToIdeaPluginInstall.exe"
						},
					};
			}

			// A new list is built on every call, so a caller changing it does not affect later
			// calls.
			return links;
		}

		private static IEnumerable<Link> GetLinks()
		{
			var AllLinks = GetAllLinks();
			var keyStr = GetLinksSettings();
			IList<string> splitKeys;
			// A setting made only of separators, such as " ; , ", passes the IsNullOrEmpty test
			// but splits into zero keys, so the second check is what sends it to the full
			// catalogue.
			if ((string.IsNullOrEmpty(keyStr)) ||
				((splitKeys = keyStr.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)).Count == 0))
			{
				return AllLinks;
			}
			// Keys map, in setting order, to the first catalogue entry whose ResID_Name is equal
			// by case-sensitive ordinal comparison. Unknown keys drop out and repeated keys repeat
			// their entry. For example, "RFEM;Robot,Nope" gives RFEM then Robot in a 64-bit
			// process, but only RFEM in a 32-bit one, where Robot is absent. The query is lazy and
			// reruns on each enumeration.
			var links = from i in splitKeys.Select((key) => AllLinks.FirstOrDefault(l => l.ResID_Name == key)) where i != null select i;
			// When no key matches, the filter is ignored so the user never sees an empty list.
			if (!links.Any())
			{
				return AllLinks;
			}
			return links;
		}

		private static string GetLinksSettings()
		{
			try
			{
				var appSettings = ConfigurationManager.AppSettings;
				// A missing Links key yields null, which becomes an empty string so GetLinks
				// applies no filter.
				var settings = appSettings["Links"];
				return settings ?? string.Empty;
			}
			catch (ConfigurationErrorsException)
			{
				// A malformed configuration file makes AppSettings throw this exception, and
				// treating it as an absent setting keeps the full catalogue. Other exception types
				// still propagate.
				return string.Empty;
			}
		}

		#endregion PrivateMethods
	}

	/// <summary>
	/// LoadData's XmlSerializer fills these objects through the public parameterless constructor
	/// and public setters. Elements absent from the XML leave their properties null, or leave
	/// Install_Method at its constructor default.
	/// </summary>
	[Serializable()]
	public class Link
	{
		public Link()
		{
			// Because this default is set before deserialization, stored entries need an
			// Install_Method element only when they open a web address.
			Install_Method = InstallMethod.IntegrationUtility;
		}

		public string Image { get; set; }

		public string ResID_Name { get; set; }

		public string ResID_Description { get; set; }

		public string ResID_HyperLinkDescription { get; set; }

		public InstallMethod Install_Method { get; set; }

		public string CheckStatusCommand { get; set; }

		public string CheckStatusCommandArgs { get; set; }

		public string InstallCommand { get; set; }

		public string InstallCommandArgs { get; set; }

		public string UninstallCommand { get; set; }

		public string URL { get; set; }

		/// <summary>
		/// XmlSerializer writes and reads this enum by member name, so the XML text must be exactly
		/// IntegrationUtility or URL.
		/// </summary>
		public enum InstallMethod
		{
			IntegrationUtility,
			URL
		}
	}
}
