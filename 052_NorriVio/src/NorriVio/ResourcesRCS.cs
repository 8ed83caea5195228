namespace NorriVio
{
	/// <summary>
	/// The program's own string resources (the About window's texts). The .resx file is not in the
	/// tree, so each text is its resource key.
	/// </summary>
	public static class ResourcesRCS
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new global::PrideZa.Translation.KeyResourceManager("NorriVio.ResourcesRCS", typeof(ResourcesRCS).Assembly);
				}
				return resourceMan;
			}
		}

		public static string About_AboutInfoMessage => ResourceManager.GetString(nameof(About_AboutInfoMessage));
	}
}
