namespace PrideZa.Public.Tools
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Reflection;

	/// <summary>
	/// Lets a link that runs inside its host program load the suite's assemblies: a host looks
	/// for them in its own folder, this looks in the folder of the link's assembly.
	/// </summary>
	public static class AssemblyResolver
	{
		/// <summary>Hooks Domain_AssemblyResolve to the current domain, once however often it is called.</summary>
		public static void ReplaceAssemblyResolve()
		{
			AppDomain.CurrentDomain.AssemblyResolve -= Domain_AssemblyResolve;
			AppDomain.CurrentDomain.AssemblyResolve += Domain_AssemblyResolve;
		}

		public static Assembly Domain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = new AssemblyName(args.Name).Name;
			Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetName().Name == name);
			if (loaded != null)
			{
				return loaded;
			}

			string folder = Path.GetDirectoryName(typeof(AssemblyResolver).Assembly.Location);
			string path = Path.Combine(folder ?? string.Empty, name + ".dll");
			return File.Exists(path) ? Assembly.LoadFrom(path) : null;
		}
	}
}
