/*
 * Reserves a license seat from a web service. ReserveSeat builds a dependency-injection container
 * that wires an HTTP-based seat reservation client to one fixed endpoint, pairs that client with a
 * development license client, and requests a seat for a hard-coded product identification and
 * version.
 */
using System;
using System.Windows;
using PrideZa.License;
using PrideZa.License.Client;
using PrideZa.License.Exceptions;
using PrideZa.License.License;
using PrideZa.License.Seat;
using System.Configuration;
using Prism.Commands;
using System.Threading.Tasks;
using PrideZa.License.Seat.Ws;
using System.Net.NetworkInformation;
using Microsoft.Extensions.DependencyInjection;

namespace SyneLin.WsBase
{
	internal class LicenseClient
	{
		public LicenseClient()
		{
		}

		public static async Task<ISeatReservation> ReserveSeat()
		{
			var devFactory = new PrideZa.License.DevelopmentLicense.DevelopmentLicenseFactory();
			// A new container is built on each call, so the singletons registered here are not
			// shared between calls.
			var serviceProvider = new ServiceCollection()
					.AddHttpClient()
					.AddSingleton<PrideZa.License.SdkContext>()
					.AddSingleton<IWsApiContext, WsApiContext>()
					.AddSingleton<IWsEndpointData>(new WsEndpointData("seatreservationws",
																	 "https://license-seat.example/seatreservationws/Seat.svc",
																	 443))
					.AddSingleton<PrideZa.License.Seat.ISeatReservationClient, PrideZa.License.Seat.Ws.SeatReservationClient>()
					.BuildServiceProvider();
			// GetRequiredService throws if the client or any of its dependencies cannot be
			// resolved.
			var wsReservationClient = serviceProvider.GetRequiredService<PrideZa.License.Seat.ISeatReservationClient>();

			var licenseClient = new PrideZa.License.Client.LicenseClient(devFactory.CreateLicenseDevelopClient(), wsReservationClient);

			PrideZa.License.Entities.Configuration licenseConfiguration = new PrideZa.License.Entities.Configuration();
			licenseConfiguration.Product = new PrideZa.License.Entities.Product() { ProductIdentification = "RETP" };
			licenseConfiguration.Version = "24.1";
			// Exceptions from the reservation are not caught here and reach the awaiting caller.
			var reservation = await licenseClient.ReserveSeatAsync(licenseConfiguration);
			return reservation;
		}
	}
}
