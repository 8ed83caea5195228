using System.Resources;
using PrideZa.Translation;

namespace PrideZa.SMember.Services
{
	/// <summary>
	/// The report sections' strings (ReportSection). The .resx is not in the tree, so a key comes
	/// back as itself (KeyResourceManager).
	/// </summary>
	internal static class StructureResources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager
		{
			get
			{
				return resourceManager ?? (resourceManager = new KeyResourceManager("PrideZa.SMember.Services.StructureResources", typeof(StructureResources).Assembly));
			}
		}
	}
}
