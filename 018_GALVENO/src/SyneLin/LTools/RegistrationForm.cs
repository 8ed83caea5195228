/*
 * Plain holder for registration contact details (first and last name, company, email and
 * telephone), with no validation or other logic.
 */
namespace SyneLin.LTools
{
    internal class RegistrationForm
    {
        public RegistrationForm()
        {
        }

        internal string FirstName { get; set; }

        internal string LastName { get; set; }

        internal string CompanyName { get; set; }

        internal string Email { get; set; }

        internal string Telephone { get; set; }
    }
}
