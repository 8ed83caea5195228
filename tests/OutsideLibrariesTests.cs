using Microsoft.Extensions.DependencyInjection;
using PrideZa.Common.Tools;
using PrideZa.WindowsTools;
using Xunit;

namespace Tests
{
	public class OutsideLibrariesTests
	{
		// The licence path keeps a user's sign-in in the credential store through the manager that
		// AddWindowsToolsServices registers; saving no credentials deletes the entry.
		[Fact]
		public void SavedCredentialLoadsBackAndSavingNoneDeletesIt()
		{
			IWindowsCredentialManager manager = new ServiceCollection().AddWindowsToolsServices().BuildServiceProvider().GetRequiredService<IWindowsCredentialManager>();
			string target = "tests-" + System.Guid.NewGuid();

			manager.SaveCredential(target, "tests", new WindowsCredentialManagerUserCredentials { Username = "engineer", Password = "s3cret" });
			WindowsCredentialManagerUserCredentials loaded = manager.LoadCredential(target);
			manager.SaveCredential(target, "tests", null);

			Assert.Equal("engineer", loaded.Username);
			Assert.Equal("s3cret", loaded.Password);
			Assert.Null(manager.LoadCredential(target));
		}
	}
}
