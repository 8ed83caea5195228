namespace DRDModeler.DataProviderService
{
    using System;

    /// <summary>
    /// Class storing product license information.
    /// </summary>
    internal class StoreProvider
    {
        private string name;
        private string type;
        /// <summary>
        /// Defaults to DateTime.MinValue until it is set.
        /// </summary>
        private DateTime date;

        public StoreProvider() { }

        internal string Name { get => name; set => name = value; }
        internal string Type { get => type; set => type = value; }

        internal DateTime Date { get => date; set => date = value; }
    }

}
