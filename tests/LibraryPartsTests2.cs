using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using PrideZa.Common.HttpClientDelegatingHandler;
using CI.DataModel;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Setup.Steel.SIA;
using GALVENO.Services.SteelSetup.SetupEC;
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

		// The Eurocode steel setup starts with its deflection limits (L/250 beams, L/400
		// cantilevers); a copy of the limits keeps values of its own, and a changed limit is told
		// by the set it belongs to.
		[Fact]
		public void SteelSetupDeflectionLimitsCopyAndTellChanges()
		{
			var limits = new SteelSetupECEN().LimitsForDeflectionCheck;
			Assert.Equal(new[] { 250, 400, 250, 250 }, limits.Items.Select(i => i.Limit));

			var copy = (IDeflectionLimits)((ICopyable)limits).GetShallowCopy();
			bool told = false;
			((INotifyPropertyChanged)limits).PropertyChanged += (s, e) => told = true;
			copy.Items[0].Limit = 300;
			Assert.Equal(250, limits.Items[0].Limit);
			Assert.False(told);

			limits.Items[1].Limit = 500;
			Assert.True(told);
		}

		// The SIA 263 steel setup keeps plain values (no national annex): its defaults (gamma M1
		// 1.05, span/500 for beams), a value set and read back, and a copy that keeps its own.
		[Fact]
		public void SiaSteelSetupKeepsItsValuesAndCopiesThem()
		{
			var setup = new SteelSetupSIA();
			Assert.Equal(1.05, setup.GammaM1);
			Assert.Equal(new[] { 500, 350, 350, 350, 300, 350 }, setup.LimitsForDeflectionCheck.Items.Select(i => i.Limit));

			var copy = (SteelSetupSIA)setup.Clone();
			copy.GammaM1 = 1.1;
			copy.SwayYY = true;
			Assert.Equal(1.1, copy.GammaM1);
			Assert.True(copy.SwayYY);
			Assert.Equal(1.05, setup.GammaM1);
			Assert.False(setup.SwayYY);
		}

		// A SIA setup stored before the slenderness limit and lambda D were put in after SwayZZ
		// (ver2: 19 values) is read with each stored value at its own setting again, and the two new
		// settings at their defaults.
		[Fact]
		public void SiaSteelSetupOfAnOlderVersionKeepsItsValuesWhenLoaded()
		{
			var old = new SteelSetupSIA { GammaM1 = 1.1, SuppressPlasticCheck = true, SupressBucklingInvestigation = true };
			var stored = old.ValuesArray.Where((v, i) => i < (int)SteelSetupSIA.SetupValue.SlendernessLimit || (i > (int)SteelSetupSIA.SetupValue.LambdaD && i < (int)SteelSetupSIA.SetupValue.ExecuteFireDesignCheck)).ToArray();
			var setup = new SteelSetupSIA();
			var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			typeof(GALVENO.Services.Setup.CalculationSetup).GetField("values", flags).SetValue(setup, stored);
			typeof(SteelSetupSIA).GetField("version", flags).SetValue(setup, 2);

			setup.OnLoad();
			Assert.Equal(1.1, setup.GammaM1);
			Assert.True(setup.SuppressPlasticCheck);
			Assert.True(setup.SupressBucklingInvestigation);
			Assert.Equal(200, setup.SlendernessLimit);
			Assert.Equal(0.4, setup.LambdaD);
		}
	}
}
