using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	// Windows Forms needs a display; where there is none (Mono without xvfb-run) the test is skipped.
	public sealed class DisplayFactAttribute : FactAttribute
	{
		public DisplayFactAttribute()
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
			{
				Skip = "Windows Forms needs a display: run the tests under xvfb-run -a";
			}
		}
	}

	public class ProgramsTests
	{
		// The registrar, started as the installer starts it for Advance Steel 2021, finds the
		// product in the uninstall registry, writes the add-on file that points at the link's
		// assembly into the host's Addons folder and returns 1, and its removal takes the file out
		// again (it asked for a PrideZa-named link beside it, and left the file); so does the
		// plug-in's registration over every listed version (a last run with no version made it 0). Mono keeps the registry in files:
		// the run gets a registry of its own in a domain of its own.
		[Fact]
		public void PluginRegWritesTheAdvanceSteelAddOnAndReturnsOne()
		{
			string dir = Path.Combine(Path.GetTempPath(), "PluginReg-" + Guid.NewGuid().ToString("N"));
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string[] links = { Path.Combine(bin, "SyneLin.AdvanceSteel2018.dll"), Path.Combine(bin, "SyneLin.AdvanceSteel2021.dll"), Path.Combine(bin, "PrideZa.AdvanceSteelPlugin2021.dll") };
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
			AppDomain domain = AppDomain.CreateDomain("PluginReg", null, new AppDomainSetup { ApplicationBase = bin });
			try
			{
				foreach (string link in links)
					File.WriteAllText(link, "");
				domain.SetData("dir", dir);
				domain.DoCallBack(InstallAdvanceSteel2021);

				int result = domain.ExecuteAssembly(Path.Combine(bin, "SyneLin.PluginReg.exe"), new[] { "-AS", "-VER:2021" });

				Assert.Equal(1, result);
				Assert.Contains("<Path>" + links[1] + "</Path>", File.ReadAllText(Path.Combine(dir, "Addons", "PrideZaAddons.xml")));
				Assert.Contains("Idea plugin for Advance Steel 2021 was registered.", File.ReadAllText(Path.Combine(dir, "out.txt")));
				domain.ExecuteAssembly(Path.Combine(bin, "SyneLin.PluginReg.exe"), new[] { "-AS_RM", "-VER:2021" });
				Assert.False(File.Exists(Path.Combine(dir, "Addons", "PrideZaAddons.xml")));
				Assert.Equal(1, domain.ExecuteAssembly(Path.Combine(bin, "SyneLin.PluginReg.exe"), new[] { "-ASPLUGIN" }));
				Assert.Contains("<Path>" + links[2] + "</Path>", File.ReadAllText(Path.Combine(dir, "Addons", "PellaVelAddons.xml")));
			}
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
				foreach (string link in links)
					File.Delete(link);
				Directory.Delete(dir, true);
			}
		}

		static void InstallAdvanceSteel2021()
		{
			string dir = (string)AppDomain.CurrentDomain.GetData("dir");
			using (RegistryKey product = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AdvanceSteel2021"))
			{
				product.SetValue("DisplayName", "Autodesk Advance Steel 2021");
				product.SetValue("InstallLocation", dir);
			}
			using (RegistryKey addons = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4126"))
				addons.SetValue("BinPath", dir);
			Console.SetOut(new StreamWriter(Path.Combine(dir, "out.txt")) { AutoFlush = true });
		}

		// Removing the Advance Steel 2017 link deletes the add-on file that its registration wrote
		// (the product key was opened with its "{0}" unfilled, so nothing was found), and the 2016
		// check without the link reports LS 0 (it reported a second APS key instead).
		[Fact]
		public void PluginRegRemovesThe2017AddOnAndReportsA2016LinkMissingAsLS()
		{
			string dir = Path.Combine(Path.GetTempPath(), "PluginReg-" + Guid.NewGuid().ToString("N"));
			string bin = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(bin, "SyneLin.PluginReg.exe");
			string link = Path.Combine(bin, "PrideZa.AdvanceSteel2017.dll"), addOn = Path.Combine(dir, "Addons", "PrideZaAddons.xml");
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Directory.CreateDirectory(Path.Combine(dir, "Addons"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
			AppDomain domain = AppDomain.CreateDomain("PluginReg", null, new AppDomainSetup { ApplicationBase = bin });
			try
			{
				File.WriteAllText(link, "");
				File.WriteAllText(addOn, "");
				domain.SetData("dir", dir);
				domain.DoCallBack(InstallAdvanceSteel2016And2017);

				domain.ExecuteAssembly(exe, new[] { "-AS_RM", "-VER:2017" });
				Assert.False(File.Exists(addOn));

				domain.ExecuteAssembly(exe, new[] { "-AS", "-VER:2016", "LS" });
				Assert.Contains("[{\"Key\": \"APS\", \"Value\": 1},{\"Key\": \"LS\", \"Value\": 0}]", File.ReadAllText(Path.Combine(dir, "out.txt")));
			}
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
				File.Delete(link);
				Directory.Delete(dir, true);
			}
		}

		// Removing the Advance Steel 2016 link takes out the NETAddins key that its registration
		// wrote (it looked only for an add-on file, which 2016 has not, so the link stayed).
		[Fact]
		public void PluginRegRemovesThe2016LinkFromItsAddInKey()
		{
			string dir = Path.Combine(Path.GetTempPath(), "PluginReg-" + Guid.NewGuid().ToString("N"));
			string bin = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(bin, "SyneLin.PluginReg.exe");
			string link = Path.Combine(bin, "SyneLin.AdvanceSteel.dll");
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
			AppDomain domain = AppDomain.CreateDomain("PluginReg", null, new AppDomainSetup { ApplicationBase = bin });
			try
			{
				File.WriteAllText(link, "");
				domain.SetData("dir", dir);
				domain.DoCallBack(InstallAdvanceSteel2016And2017);

				Assert.Equal(1, domain.ExecuteAssembly(exe, new[] { "-AS", "-VER:2016" }));
				domain.ExecuteAssembly(exe, new[] { "-AS_RM", "-VER:2016" });
				domain.ExecuteAssembly(exe, new[] { "-AS", "-VER:2016", "LS" });
				Assert.Contains("[{\"Key\": \"APS\", \"Value\": 1},{\"Key\": \"LS\", \"Value\": 0}]", File.ReadAllText(Path.Combine(dir, "out.txt")));
			}
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
				File.Delete(link);
				Directory.Delete(dir, true);
			}
		}

		static void InstallAdvanceSteel2016And2017()
		{
			string dir = (string)AppDomain.CurrentDomain.GetData("dir");
			foreach (string version in new[] { "2016", "2017" })
				using (RegistryKey product = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AdvanceSteel" + version))
				{
					product.SetValue("DisplayName", "Autodesk Advance Steel " + version);
					product.SetValue("InstallLocation", dir);
				}
			using (RegistryKey product = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AdvanceSteel\2017"))
				product.SetValue("BinPath", dir);
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AdvanceSteel\2016\NETAddins").Close();
			Console.SetOut(new StreamWriter(Path.Combine(dir, "out.txt")) { AutoFlush = true });
		}

		// Advance Steel 2022's link, the only one beside the registrar, is registered (it asked
		// for the 2018 link first and wrote nothing), and is removed as it was registered: its
		// add-on file goes (the removal knew no 2022, said it was not installed and left the file).
		[Fact]
		public void PluginRegRemovesThe2022AddOnItWrote()
		{
			string dir = Path.Combine(Path.GetTempPath(), "PluginReg-" + Guid.NewGuid().ToString("N"));
			string bin = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(bin, "SyneLin.PluginReg.exe");
			string[] links = { Path.Combine(bin, "PrideZa.AdvanceSteel2022.dll") };
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
			AppDomain domain = AppDomain.CreateDomain("PluginReg", null, new AppDomainSetup { ApplicationBase = bin });
			try
			{
				foreach (string link in links)
					File.WriteAllText(link, "");
				domain.SetData("dir", dir);
				domain.DoCallBack(InstallAdvanceSteel2022);

				Assert.Equal(1, domain.ExecuteAssembly(exe, new[] { "-AS", "-VER:2022" }));
				Assert.True(File.Exists(Path.Combine(dir, "Addons", "PrideZaAddons.xml")));
				domain.ExecuteAssembly(exe, new[] { "-AS_RM", "-VER:2022" });
				Assert.False(File.Exists(Path.Combine(dir, "Addons", "PrideZaAddons.xml")));
			}
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
				foreach (string link in links)
					File.Delete(link);
				Directory.Delete(dir, true);
			}
		}

		static void InstallAdvanceSteel2022()
		{
			string dir = (string)AppDomain.CurrentDomain.GetData("dir");
			using (RegistryKey product = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AdvanceSteel2022"))
			{
				product.SetValue("DisplayName", "Autodesk Advance Steel 2022");
				product.SetValue("InstallLocation", dir);
			}
			using (RegistryKey addons = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5126"))
				addons.SetValue("BinPath", dir);
		}

		// The Revit check on a machine with AutoCAD 2021 and no Revit 2021 reports the Revit
		// missing (an AutoCAD of the year counted as Revit: APS 1, and an install wrote nothing).
		[Fact]
		public void PluginRegReportsRevitMissingWhereOnlyAutoCadOfTheYearIs()
		{
			string dir = Path.Combine(Path.GetTempPath(), "PluginReg-" + Guid.NewGuid().ToString("N"));
			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
			AppDomain domain = AppDomain.CreateDomain("PluginReg", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
			try
			{
				domain.SetData("dir", dir);
				domain.DoCallBack(InstallAutoCad2021);

				domain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyneLin.PluginReg.exe"), new[] { "-REVIT", "-VER:2021", "LS", "APS" });

				Assert.Contains("[{\"Key\": \"APS\", \"Value\": 0},{\"Key\": \"LS\", \"Value\": 0}]", File.ReadAllText(Path.Combine(dir, "out.txt")));
			}
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
				Directory.Delete(dir, true);
			}
		}

		static void InstallAutoCad2021()
		{
			string dir = (string)AppDomain.CurrentDomain.GetData("dir");
			using (RegistryKey product = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\AutoCAD2021"))
			{
				product.SetValue("DisplayName", "Autodesk AutoCAD 2021");
				product.SetValue("InstallLocation", dir);
			}
			Console.SetOut(new StreamWriter(Path.Combine(dir, "out.txt")) { AutoFlush = true });
		}

		// The template installer's window lists the versions found in the registry, highest first,
		// and copies the chosen version's templates into its user folder (a version without its
		// user folder key, here 10.0, no longer hides the older ones); the unpacking tool is not
		// there, which the log says.
		[DisplayFact]
		public void InstalatorTemplatListsTheVersionsAndCopiesTheChosenOnesTemplates()
		{
			string dir = Path.Combine(Path.GetTempPath(), "InstalatorTemplat-" + Guid.NewGuid().ToString("N"));
			string templates = Path.Combine(dir, "Templates");
			Directory.CreateDirectory(templates);
			foreach (string file in new[] { "IDEA_Import_Designer_2009.TDX", "IDEA_import_RCS_1D_2009.TDX", "otx_2009.zip" })
				File.WriteAllText(Path.Combine(templates, file), file);
			foreach (string version in new[] { "8.0", "9.1" })
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TORTETRA\Esa\" + version + @"\Admin\Dir"))
					key.SetValue("User", Path.Combine(dir, version));
			Registry.CurrentUser.CreateSubKey(@"Software\TORTETRA\Esa\10.0").Close();
			InstalatorTemplat.Program.IDEAINstallationDirectory = templates;
			try
			{
				using (var form = new InstalatorTemplat.Form1())
				{
					form.Show();
					var versions = (CheckedListBox)form.Controls["ESAVersions"];
					Assert.Equal(new[] { "10.0", "9.1", "8.0" }, versions.Items.Cast<string>());

					versions.SetItemChecked(1, true);
					((Button)form.Controls["CopyButton"]).PerformClick();

					string copied = Path.Combine(dir, "9.1", "DocumentTemplates", "XML");
					Assert.Equal("IDEA_import_RCS_1D_2009.TDX", File.ReadAllText(Path.Combine(copied, "IDEA_import_RCS_1D_2009.TDX")));
					Assert.False(Directory.Exists(Path.Combine(dir, "8.0")));
					string log = form.Controls["logTextBox"].Text;
					Assert.Contains("Found version 9.1, user directory " + Path.Combine(dir, "9.1"), log);
					Assert.Contains("Failed to unpack templates, exit info: File not found", log);
					Assert.EndsWith("Finished.", log);
					form.Close();
				}
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\TORTETRA", false);
				Directory.Delete(dir, true);
			}
		}
	}
}
