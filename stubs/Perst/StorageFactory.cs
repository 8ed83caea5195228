// Stand-in for Perst's StorageFactory: hands out new storages.
namespace Perst
{
    public class StorageFactory
    {
        public static StorageFactory Instance { get; } = new StorageFactory();

        public Storage CreateStorage() => new Storage();
    }
}
