namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Plain contact holder; every property stays null until set.
    /// </summary>
    internal class ComponentSite
    {
        public ComponentSite() { }

        internal string FirstName { get; set; }

        internal string LastName { get; set; }

        internal string CompanyName { get; set; }

        internal string Email { get; set; }

        internal string Telephone { get; set; }

    }
}
