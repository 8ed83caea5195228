/*
 * Wires a local repository from a template storage and a local data source on the same folder, a
 * serializer option extended with a manufacture creation converter, and a cloud data source
 * layered over a file cache in cachePath.
 */
using PrideZa.ConDesignProposer.Common;

namespace PrideZa.SolutionRepository
{
	public static class ConDesignRepositoryFactory
	{
		public static IConDesignRepository CreateLocalRepository(
			string ideaDSFolderPath,
			string cachePath,
			IConnectionBrowserCloudClient connectionBrowserCloudClient)
		{
			var templateStorage = new TemplateStorage(ideaDSFolderPath);
			var localDataSource = new IdeaConDesignDataSource(ideaDSFolderPath);

			var factory = new ConDesignerModelsFactory(templateStorage, Serializator.SERIALIZATION_VERSION_CURRENT);
			ConManufactureCreationConverter converter = new ConManufactureCreationConverter(factory);

			var serializator = localDataSource.GetSerializator();
			// The current options are passed into the new ones together with the converter, and
			// the result is assigned back.
			localDataSource.GetSerializator().SerializatorOption = new IdeaSerializatorOptions(serializator.SerializatorOption, converter);

			// Constructing CloudCacheStorage creates the cache folder if it is missing.
			var cloudDataSource = new CloudConDesignDataSource(
				new CloudCache(
					new CloudCacheStorage(cachePath),
					connectionBrowserCloudClient));
			return new LocalConDesignRepository(localDataSource, cloudDataSource, cachePath);
		}
	}
}
