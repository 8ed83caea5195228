namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the plug-ins save their temporary data, then call back.</summary>
	internal static class StaticHolder036
	{
		internal static void Invoke(SyneLin.Common.PlugIn.IWsPluginManager pluginManager, System.Action callback)
		{
			pluginManager.SaveTempData(callback);
		}
	}
}
