/*
 * Holds a license seat and answers feature-licence queries. Either constructor logs a message and
 * passes a task delegate to SingletonHolder86 through InstanceHolder005: the two-argument form
 * passes a seat reservation bound to its own context, the parameterless form passes a shared
 * warmup delegate. The validation methods query FeatureLookup for fixed feature ids and return 1,
 * 0 or -1. Dispose releases the static reservation through Harbor at most once per instance.
 */
using System;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;

namespace Holders
{
	internal sealed partial class LicenseSeatHolder : IDisposable
	{
		/// <summary>
		/// Static, so it is shared by every instance, and disposing any one instance clears it for
		/// all of them.
		/// </summary>
		private static ISeatReservation reservation;

		private bool isDisposed;

		internal LicenseSeatHolder(string productCode, string seatOwner)
		{
			logger = MarkerBeta.Invoke(StringStore.Get(560), LoggerCreationOptions.Default);
			ReservationContext context = new ReservationContext();
			context.ProductCode = productCode;
			context.SeatOwner = seatOwner;
			SingletonHolder101.Call(logger, InstanceHolder011.Invoke(StringStore.Get(601), context.ProductCode, StringStore.Get(678)), null);
			// The delegate is bound to this context instance, so ReserveSeatAsync sees the
			// ProductCode and SeatOwner assigned just above.
			SingletonHolder86.Call(InstanceHolder005.Invoke(new Func<Task>(context.ReserveSeatAsync)));
		}

		private readonly IIdeaLogger logger = MarkerBeta.Invoke(StringStore.Get(560), LoggerCreationOptions.Default);

		internal LicenseSeatHolder()
		{
			SingletonHolder101.Call(logger, StringStore.Get(687), null);
			// WarmupDelegate caches a delegate bound to WarmupHelper.Instance. The first
			// construction creates it and later constructions reuse the cached one.
			Func<Task> func = WarmupHelper.WarmupDelegate;
			if (func == null)
			{
				func = WarmupHelper.Instance.WarmupAsync;
				WarmupHelper.WarmupDelegate = func;
			}
			SingletonHolder86.Call(InstanceHolder005.Invoke(func));
		}

		/// <summary>
		/// Checks seven ids in a fixed order and stops at the first decisive result: -1 when a
		/// lookup fails, 0 when a found value is null or zero, and 1 only if all seven are found
		/// nonzero. For example, if 1033 is found as 5 and the lookup for 1037 fails, the result is
		/// -1. A found value that is not a boxed uint makes the cast throw InvalidCastException.
		/// </summary>
		internal int ValidateLicenseFeatures()
		{
			object value = null;
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1033, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1037, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1041, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1046, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1016, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1019, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1008, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			return 1;
		}

		internal int ValidateLicense()
		{
			return ValidateLicenseFeatures();
		}

		/// <summary>
		/// Returns 0 or -1 straight from the 1038 check. Otherwise it masks the full validation
		/// with &amp; 1, so 1 stays 1, 0 stays 0, and -1 becomes 1.
		/// </summary>
		internal int IsFeatureAEnabled()
		{
			object value = null;
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1038, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			return ValidateLicenseFeatures() & 1;
		}

		/// <summary>
		/// Same pattern as IsFeatureAEnabled, but it checks id 1039 first.
		/// </summary>
		internal int IsFeatureBEnabled()
		{
			object value = null;
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), 1039, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			return ValidateLicenseFeatures() & 1;
		}

		/// <summary>
		/// Ids below 100 are offset by 1000, so 33 becomes 1033 and -5 becomes 995. Ids of 100 or
		/// more are looked up unchanged, and the result follows the same 1, 0, -1 rule.
		/// </summary>
		internal int ValidateLicenseFeatures(int featureId)
		{
			if (featureId < 100)
			{
				featureId += 1000;
			}
			object value = null;
			if (FeatureLookup.Call(Pylon.Call(Wicket.Invoke()), featureId, out value))
			{
				if (value == null || (uint)value == 0u)
				{
					return 0;
				}
			}
			else
			{
				return -1;
			}
			return 1;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			Holder107.Invoke(this);
		}

		/// <summary>
		/// The isDisposed guard turns repeated calls into no-ops. The shared reservation is
		/// released only on the disposing path.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (isDisposed)
			{
				return;
			}
			if (disposing && reservation != null)
			{
				Harbor.Call(reservation);
				reservation = null;
			}
			isDisposed = true;
		}

		[Serializable]
		internal sealed partial class WarmupHelper
		{
			/// <summary>
			/// Public static cache that the parameterless LicenseSeatHolder constructor fills
			/// lazily.
			/// </summary>
			public static Func<Task> WarmupDelegate;

			public static readonly WarmupHelper Instance = InstanceHolder143.Invoke();
		}

		private sealed partial class ReservationContext
		{
			public string ProductCode;

			public string SeatOwner;
		}
	}
}
