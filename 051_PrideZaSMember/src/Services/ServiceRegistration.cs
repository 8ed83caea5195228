using System.Collections.Generic;

namespace PrideZa.SMember.Services
{
	/// <summary>
	/// The registration of the member app's project service of one version (051's ProjectService):
	/// Register takes the registration over for this service, Unregister gives it back, and only
	/// the service that holds it can.
	/// </summary>
	public class ServiceRegistration
	{
		private static readonly Dictionary<string, ServiceRegistration> owners = new Dictionary<string, ServiceRegistration>();

		private readonly string version;

		public ServiceRegistration(string version)
		{
			this.version = version;
		}

		public void Register()
		{
			lock (owners)
			{
				owners[version] = this;
			}
		}

		public void Unregister()
		{
			lock (owners)
			{
				if (owners.TryGetValue(version, out ServiceRegistration owner) && owner == this)
				{
					owners.Remove(version);
				}
			}
		}
	}
}
