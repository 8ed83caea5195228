using System.Collections.Generic;
using Prism.Commands;
using Prism.Events;
using Prism.Modularity;
using Prism.Unity;
using SyneLin.Common;
using SyneLin.WsBase.PlugIn.Framework;
using Unity;
using Xunit;

namespace Tests
{
	public class PrismTests
	{
		// The application's Save reaches every plug-in's save command, and only while all of them
		// can save; a plug-in that refreshes its command refreshes the application's Save too.
		[Fact]
		public void ApplicationSaveRunsEveryRegisteredSaveWhileAllCanRun()
		{
			IApplicationCommands commands = new ApplicationCommands();
			var saved = new List<string>();
			bool memberCanSave = false;
			var connectionSave = new DelegateCommand(() => saved.Add("connection"));
			var memberSave = new DelegateCommand(() => saved.Add("member"), () => memberCanSave);
			commands.SaveCommand.RegisterCommand(connectionSave);
			commands.SaveCommand.RegisterCommand(memberSave);
			int refreshed = 0;
			commands.SaveCommand.CanExecuteChanged += (s, e) => refreshed++;

			Assert.False(commands.SaveCommand.CanExecute(null));
			memberCanSave = true;
			memberSave.RaiseCanExecuteChanged();
			Assert.Equal(1, refreshed);
			Assert.True(commands.SaveCommand.CanExecute(null));

			commands.SaveCommand.Execute(null);
			Assert.Equal(new[] { "connection", "member" }, saved);
			Assert.False(commands.OpenCommand.CanExecute(null));
		}

		// A view model built on the bootstrapped container reaches the application's one event
		// aggregator: subscribers get the payloads that pass their filter until they unsubscribe.
		[Fact]
		public void ViewModelEventsReachFilteredSubscribersUntilUnsubscribed()
		{
			var bootstrapper = new ServiceBootstrapper();
			bootstrapper.Run();
			var viewModel = new DiViewModelBase(bootstrapper.Container);
			var received = new List<string>();

			Assert.Same(bootstrapper.Container.Resolve<IEventAggregator>(), viewModel.EventAggregator);
			PubSubEvent<string> projectRenamed = viewModel.EventAggregator.GetEvent<PubSubEvent<string>>();
			SubscriptionToken token = projectRenamed.Subscribe(received.Add, ThreadOption.UIThread, false, name => name.Length > 0);
			bootstrapper.Container.Resolve<IEventAggregator>().GetEvent<PubSubEvent<string>>().Publish("Frame");
			projectRenamed.Publish(string.Empty);
			projectRenamed.Unsubscribe(token);
			projectRenamed.Publish("Truss");

			Assert.Equal(new[] { "Frame" }, received);
			Assert.Empty(bootstrapper.Container.Resolve<IModuleCatalog>().Modules);
		}

		private sealed class ServiceBootstrapper : UnityBootstrapper
		{
			protected override System.Windows.DependencyObject CreateShell()
			{
				return null;
			}
		}
	}
}
