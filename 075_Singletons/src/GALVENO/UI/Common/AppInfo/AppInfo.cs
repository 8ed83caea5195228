using System.Reflection;

namespace GALVENO.UI.Common.AppInfo
{
	/// <summary>
	/// What the running program says of itself.
	/// </summary>
	public static class AppInfo
	{
		/// <summary>The program's title: its assembly's title, or its name where it gives none.</summary>
		public static string AppTitle
		{
			get
			{
				Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;
				AssemblyTitleAttribute title = (AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
				return title != null && !string.IsNullOrEmpty(title.Title) ? title.Title : assembly.GetName().Name;
			}
		}
	}
}
