// Stand-in for Perst's StorageError: what the storage throws when it cannot do as asked.
using System;

namespace Perst
{
    [Serializable]
    public class StorageError : Exception
    {
        public StorageError(string message) : base(message)
        {
        }
    }
}
