/*
 * Holds a person's contact details (first and last name, company, email and telephone) as five
 * mutable strings, each read and written through a plain property. No property checks, trims or
 * formats its value, so anything given, including null or empty text, is kept exactly as set.
 */
namespace GALVENO.PrestressUI
{
    internal class IconFactory
    {
        /// <summary>
        /// All five fields stay null until their setter runs.
        /// </summary>
        private string firstName;

        private string lastName;

        private string companyName;

        private string email;

        private string telephone;

        internal string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
            }
        }

        internal string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
            }
        }

        internal string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                companyName = value;
            }
        }

        internal string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        internal string Telephone
        {
            get
            {
                return telephone;
            }
            set
            {
                telephone = value;
            }
        }
    }
}
