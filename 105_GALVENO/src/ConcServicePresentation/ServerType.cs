using System.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Plain holder for user contact details. No property is validated.
    /// </summary>
    internal class ServerType
    {
        internal string FirstName
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get {
                return firstName;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set {
                firstName = value;
            }
        }

        internal string LastName
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get {
                return lastName;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set {
                lastName = value;
            }
        }

        internal string CompanyName
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get {
                return companyName;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set {
                companyName = value;
            }
        }

        internal string Email
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get {
                return email;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set {
                email = value;
            }
        }

        internal string Telephone
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get {
                return telephone;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set {
                telephone = value;
            }
        }

        private string firstName, lastName, companyName, email, telephone;

    }
}
