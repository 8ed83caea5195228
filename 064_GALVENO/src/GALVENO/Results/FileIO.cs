using System.IO;

namespace GALVENO.Results
{
	/// <summary>
	/// Holder that opens and closes the block readers of result files; opening a file that is not there opens
	/// nothing and gives false.
	/// </summary>
	internal static class FileIO
	{
		internal static bool c_open_file(DoubleBlockReader reader, string fileName)
		{
			return reader.OpenFile(fileName);
		}

		internal static bool c_open_file(Int32BlockReader reader, string fileName)
		{
			if (!File.Exists(fileName))
			{
				return false;
			}
			reader.OpenFile(fileName);
			return true;
		}

		internal static void c_close_file(DoubleBlockReader reader)
		{
			reader.CloseFile();
		}

		internal static void c_close_file(Int32BlockReader reader)
		{
			reader.CloseFile();
		}
	}
}
