using System;
using Prism.Unity;
using SyneLin.Common;
using Unity;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// The bootstrapper of the Ws programs: Prism's, with the program's idle event (<see cref="IIdleEvent"/>)
	/// in the container, started once the modules are loaded and stopped when the program ends.
	/// </summary>
	public abstract class BootstrapperIdle : UnityBootstrapper, IDisposable
	{
		private readonly IdleEventGenerator idleEvent = new IdleEventGenerator();

		protected override void ConfigureContainer()
		{
			base.ConfigureContainer();
			Container.RegisterInstance<IIdleEvent>(this.idleEvent);
		}

		protected override void InitializeModules()
		{
			base.InitializeModules();
			this.idleEvent.Start();
		}

		public virtual void Dispose()
		{
			this.idleEvent.Stop();
		}
	}
}
