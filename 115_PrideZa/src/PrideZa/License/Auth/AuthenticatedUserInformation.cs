/*
 * Holds a signed-in user's username, account, license, company and contact details, and derives a
 * user id from the username. Setting Username stores it and recomputes the hashed id in the same
 * step, so UserId has no setter and always matches the latest username.
 */
using Licensing;

namespace PrideZa.License.Auth
{
	public class AuthenticatedUserInformation
	{
		#region Constructor
		public AuthenticatedUserInformation()
		{

		}
		#endregion

		#region Public
		public string Username
		{
			get { return mUsername; }
			set
			{
				mUsername = value;

				mHashedUsername = CalcHashedUsername(value);
			}
		}

		public string UserId
		{
			// Returns the SHA-1 hex of the username rather than the username itself, or null when
			// the username is null or empty.
			get { return mHashedUsername; }
		}

		public string UserAccountId
		{
			get { return mUserAccountId; }
			set { mUserAccountId = value; }
		}

		public string Email { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// The id of the company that the user signs in for.
		/// </summary>
		public string CompanyId { get; set; }

		public string LicenseId
		{
			get { return mLicenseId; }
			set { mLicenseId = value; }
		}
		#endregion
		#region Private
		private string CalcHashedUsername(string usernameToHash)
		{
			if (!string.IsNullOrEmpty(usernameToHash))
			{
				return Sha1Hasher.ComputeSha1Hex(usernameToHash);
			}

			return null;
		}
		string mUserAccountId;
        string mLicenseId;
        string mUsername;
        string mHashedUsername;
        #endregion
    }
}
