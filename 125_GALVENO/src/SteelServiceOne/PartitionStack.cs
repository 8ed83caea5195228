/*
 * Read-only settings whose values are fixed in field initializers and exposed through getter-only
 * properties, so every instance reports the same values. Registration is not forced, and the
 * client ID and all four daemon fields are null. The customer is 5099, the product is 100, and X,
 * Y and Z hold 100, 700 and 300.
 */
#pragma warning disable 1591

namespace GALVENO.SteelServiceOne
{
	internal class PartitionStack
	{
		internal enum ConfigStack
		{
			Internet,
			Relay,
			LanDaemon,
			Passive
		}

		private readonly bool forceReg = false;
		private readonly string clientId = null;
		/// <summary>
		/// Unlike the other fields, the license mode is computed by ReferenceOptions.ClonePane(92)
		/// each time an instance is constructed.
		/// </summary>
		private readonly string licenseMode = ReferenceOptions.ClonePane(92);
		private readonly string daemonIp = null;
		private readonly string daemonPort = null;
		private readonly string daemonUser = null;
		private readonly string daemonPass = null;
		private readonly int customerId = 5099;
		private readonly int productId = 100;
		private readonly uint x = 100;
		private readonly uint y = 700;
		private readonly uint z = 300;

		internal bool ForceReg
		{
			get
			{
				return this.forceReg;
			}
		}

		internal string ClientID
		{
			get
			{
				return this.clientId;
			}
		}

		internal string LicenseMode
		{
			get
			{
				return this.licenseMode;
			}
		}

		internal string DaemonIP
		{
			get
			{
				return this.daemonIp;
			}
		}

		internal string DaemonPort
		{
			get
			{
				return this.daemonPort;
			}
		}

		internal string DaemonUser
		{
			get
			{
				return this.daemonUser;
			}
		}

		internal string DaemonPass
		{
			get
			{
				return this.daemonPass;
			}
		}

		internal int CustomerID
		{
			get
			{
				return this.customerId;
			}
		}

		internal int ProductID
		{
			get
			{
				return this.productId;
			}
		}

		internal uint X
		{
			get
			{
				return this.x;
			}
		}

		internal uint Y
		{
			get
			{
				return this.y;
			}
		}

		internal uint Z
		{
			get
			{
				return this.z;
			}
		}
	}
}
