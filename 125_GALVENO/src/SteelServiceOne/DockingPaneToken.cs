/*
 * Plain data holder for a person's first name, last name, company, email and telephone. Each is a
 * string exposed through a get/set property over a private field, and each stays null until it is
 * assigned.
 */
#pragma warning disable 1591

namespace GALVENO.SteelServiceOne
{
	internal class DockingPaneToken
	{
		private string firstName;
		private string lastName;
		private string companyName;
		private string email;
		private string telephone;

		public DockingPaneToken()
		{ }

		internal string FirstName
		{
			get =>firstName;
			set => firstName = value;
		}

		internal string LastName
		{
		    get =>lastName;

			set => lastName = value;
        }

		internal string CompanyName
		{
		    get =>companyName;

			set => companyName = value;
        }

		internal string Email
		{
			get => email;

			set =>email = value;
		}

		internal string Telephone
		{
		    get =>telephone;

			set =>telephone = value;
        }
	}
}
