/*
 * Builds a map from key to name-conversion table using a plain-text index file. Each line holds a
 * key and a file name. Each named file is found relative to the index file's directory and read
 * with XmlSerializer. A missing index file gives an empty map.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace SyneLin.MprlService.ConversionTable
{
	public class MprlConversionTablesIndex : IMprlConversionTablesIndex
	{
		private IDictionary<string, IMprlNameConversionTable> index;

		public MprlConversionTablesIndex()
		{
			this.index = new Dictionary<string, IMprlNameConversionTable>();
		}

		public IDictionary<string, IMprlNameConversionTable> Index { get { return this.index; } }

		public static MprlConversionTablesIndex Load(string inxFilename)
		{
			MprlConversionTablesIndex retval = new MprlConversionTablesIndex();
			if (File.Exists(inxFilename))
			{
				string[] lines = File.ReadAllLines(inxFilename);
				foreach (string line in lines)
				{
					// For example, "  EN   tab/en.xml  extra" gives the key EN and the file
					// tab/en.xml, and the rest is ignored. Only spaces separate tokens, so a tab
					// stays inside a token.
					string[] parts = line.Split(' ');
					string key = null;
					string filename = null;
					bool keyFound = false;
					foreach (var part in parts)
					{
						if (!string.IsNullOrWhiteSpace(part))
						{
							if (!keyFound)
							{
								key = part.Trim();
								keyFound = true;
							}
							else
							{
								filename = part.Trim();
								break;
							}
						}
					}

					// Lines with fewer than two tokens are skipped, and so are named files that do
					// not exist.
					if (!string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(filename))
					{
						string convTableFullFileName = Path.Combine(Path.GetDirectoryName(inxFilename), filename);
						if (File.Exists(convTableFullFileName))
						{
							using (TextReader reader = new StreamReader(convTableFullFileName))
							{
								XmlSerializer serializer = new XmlSerializer(typeof(MprlNameConversionTable));
								var tab = serializer.Deserialize(reader) as MprlNameConversionTable;
								// A key repeated on a later line makes Dictionary.Add throw, which
								// aborts the whole Load.
								if (tab != null)
									retval.Index.Add(key, tab);
							}
						}
					}
				} // over all lines
			}
			return retval;
		}
	}
}
