namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// User contact details. Every field starts as null until it is set.
    /// </summary>
    internal class FunctionToken
    {
        private string firstName;
        private string lastName;
        private string companyName;
        private string email;
        private string telephone;

        public FunctionToken() { }

        internal string FirstName { get => firstName; set => firstName = value; }
        internal string LastName { get => lastName; set => lastName = value; }
        internal string CompanyName { get => companyName; set => companyName = value; }
        internal string Email { get => email; set => email = value; }

        internal string Telephone { get => telephone; set => telephone = value; }
    }

}
