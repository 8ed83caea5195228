using System;
using System.IO.Pipes;
using Diagnostics = PrideZa.Diagnostics;
using PrideZa.BimApi.ModelIntegration;
using GALVENO.Services.Common;

namespace GALVENO.Solver.CommunicationSupport
{
	/// <summary>
	/// Komunikator pro pripad kdy si tridu host 
	/// instance a pusti ji v observing modu 
	/// v ktrem pocka na pozadavek
	/// </summary>
	[Obsolete("Stejna trida ve WSBase - po spojeni smazat")]
	public interface IServerProcessObserver
	{
		/// <summary>
		/// Prijima zpravu se zadostji o spusteni
		/// </summary>
		/// <param name="message">Pozadavek/os odesilatele</param>
		void Notify(string message);
	}
}
