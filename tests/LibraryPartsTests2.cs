using System;
using System.IO;
using System.Text;
using PrideZa.Common.HttpClientDelegatingHandler;
using Xunit;

namespace Tests
{
	public class LibraryPartsTests2
	{
		static string Base64Url(string json)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
		}

		// The web clients' authentication handler reads the user's token file under its lock file:
		// the lock is let go after each read (a second read would wait for it otherwise), and a
		// file that holds no JWT is refused.
		[Fact]
		public void AuthTokenIsReadUnderItsLockFile()
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN");
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "AuthenticationToken.txt");
			string token = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url("{\"sub\":\"acct-7\"}") + ".";
			try
			{
				File.WriteAllText(path, token);
				Assert.Equal(token, AuthHandler.RetrieveToken());
				Assert.Equal(token, AuthHandler.RetrieveToken());
				Assert.False(File.Exists(path + ".lock"));

				File.WriteAllText(path, "no token");
				Assert.ThrowsAny<Exception>(() => AuthHandler.RetrieveToken());
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
