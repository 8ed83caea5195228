/*
 * Reports whether a file can't be opened for exclusive read-write access, retrying before
 * concluding it is locked.
 */
using System.IO;

namespace PrideZa.WebBrowser.Html
{
	public static class FileTool
	{
		public static bool IsFileLocked(FileInfo file)
		{
			//check that problem is not in destination file
			FileStream stream = null;
			bool success = false;
			int counter = 3;
			// Four attempts (counter 3 down to 0), pausing 100 ms after the first two; an
			// IOException on the last returns true.
			while (counter >= 0 && !success)
			{
				try
				{
					stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
					success = true;
                }
				catch (IOException)
				{
					if (counter == 0)
					{
						return true;
					}
				}
				finally
				{
					if (stream != null)
						stream.Close();
				}
				counter--;
				if (counter > 0)
				{
					System.Threading.Thread.Sleep(100);
				}
			}
			return false;
		}
	}
}
