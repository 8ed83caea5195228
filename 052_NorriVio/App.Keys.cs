namespace NorriVio
{
	public partial class App
	{
		// The texts of the licence refusals (the trial, the licence server and the restricted licence)
		// are hidden bytes in no file: each source gives none.
		private static byte[] TrialKeyFactory()
		{
			return null;
		}

		private static byte[] ServerKeyFactory()
		{
			return null;
		}

		private static byte[] FallbackKeyFactory()
		{
			return null;
		}
	}
}
