using System;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// One parsed record: version name, record type and recorded date.
    /// </summary>
    internal class RegistryToken
    {
        public RegistryToken() { }
        internal string Name { get; set; }
        internal string Type { get; set; }
        internal DateTime Date { get; set; }

    }
}
