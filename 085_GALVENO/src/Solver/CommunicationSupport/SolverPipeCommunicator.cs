/*
 * Hosts an inbound message-mode named pipe and a named auto-reset event, both derived from one
 * name, and forwards text lines from a connected client to an observer. The constructor creates
 * both objects and starts a dedicated thread. That thread waits for a client, reads lines and
 * calls Notify for each one until the client closes or the pipe is disposed. Dispose closes the
 * pipe first and nulls the field so the read loop stops, then ends the thread and releases the
 * event.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Diagnostics = PrideZa.Diagnostics;
using GALVENO.Services.Common;
using System.Xml.Serialization;
using GALVENO.Solver.CommunicationSupport;

namespace GALVENO.Solver.CommunicationSupport
{
	/// <summary>
	/// Комуникатор на pipe database-like:
	/// 1) pro clienta klient-server
	/// 2) pro cekajiciho observera
	/// </summary>
	[Obsolete("Stejna trida ve WSBase - po spojeni smazat")]
	public class SolverPipeCommunicator : IDisposable
	{
		private string name;

		/// <summary>
		/// Pro observera
		/// </summary>
		private EventWaitHandle waitHandle;

		/// <summary>
		/// Pro database-like
		/// </summary>
		private NamedPipeServerStream namedPipeServerStream;

		/// <summary>
		/// Observing thread
		/// </summary>
		Thread observingThread;

		/// <summary>
		/// Observer
		/// </summary>
		IServerProcessObserver observer;

		/// <summary>
		/// Disposed
		/// </summary>
		private bool disposed;

		#region Konstruktor, hlavni metody

		public SolverPipeCommunicator(IServerProcessObserver observer, string name)
		{
			this.observer = observer;
			this.name = name;
			// Named system event; e.g. the name Solver gives SolverEvent, which any process
			// opening that name shares.
			waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, string.Format(@"{0}Event", name));
			// -1 allows the maximum number of server instances under this name, though this object
			// serves one connection.
			namedPipeServerStream = new NamedPipeServerStream(name, PipeDirection.In, -1, PipeTransmissionMode.Message, PipeOptions.Asynchronous, 4096, 4096);
			RunObservingThread();
		}

		/// <summary>
		/// Disposer
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Servisni private metody

		/// <summary>
		/// Spusti observing thread
		/// </summary>
		private void RunObservingThread()
		{
			// These guards mean a second call, or a call after disposal, starts no thread.
			if (observingThread != null)
				return;

			if (disposed)
				return;

			// Observing thread
			observingThread = new Thread(new ThreadStart(this.ObservingThread));
			observingThread.Start();
		}

		#endregion

		#region Observing metody

		/// <summary>
		/// Observing thread
		/// </summary>
		private void ObservingThread()
		{
			// Observing
			var pipe = namedPipeServerStream;
			// Captured locally so that Dispose nulling the field concurrently cannot cause a null
			// reference here.
			if (pipe == null)
				return;
			try
			{
				// Blocks until a client connects. Disposing the pipe meanwhile raises an exception
				// that is caught below.
				pipe.WaitForConnection();
				using (var reader = new StreamReader(pipe))
				{
					// Serves a single client: once it disconnects the thread ends and no new
					// connection is accepted.
					while (namedPipeServerStream != null && pipe.IsConnected)
					{
						string message = reader.ReadLine();
						// Null means the client closed its end of the pipe.
						if (message == null)
							break;
						// Notify runs on the observing thread, not on the thread that created this
						// object.
						observer.Notify(message);
					}
				}
			}
			catch (ObjectDisposedException)
			{
			}
			catch (IOException)
			{
			}
		}

		#endregion

		#region Solver service metody

		/// <summary>
		/// Vlastni dispose
		/// </summary>
		/// <param name="disposing"></param>
		private void Dispose(bool disposing)
		{
			// The disposed flag turns repeated calls into no-ops.
			if (!disposed)
			{
				if (disposing)
				{
					// Observer
					if (namedPipeServerStream != null)
					{
						// Disconnect
						if (namedPipeServerStream.IsConnected)
							namedPipeServerStream.Disconnect();
						namedPipeServerStream.Close();
						namedPipeServerStream.Dispose();
						// The read loop checks this field being null to stop.
						namedPipeServerStream = null;

						observingThread.Abort();
						// Naposledy
						waitHandle.Close();
						waitHandle.Dispose();
					}
				}
				disposed = true;
			}
		}

		#endregion
	}
}
