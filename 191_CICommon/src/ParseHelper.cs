using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CI.Common
{
	/// <summary>Reads and writes the lists of item ids ("1-3, 5") and names ("B1, B2") that the user types to select members or tendons.</summary>
	public static class ParseHelper
	{
		private static readonly char[] Separators = { ',', ';', ' ' };

		/// <summary>Reads the ids of <paramref name="text"/>, where "a-b" stands for a to b; sets <paramref name="noError"/> to false at a part that is no id or range.</summary>
		public static IList<int> ParseID(string text, ref bool noError)
		{
			var ids = new List<int>();
			foreach (string part in (text ?? string.Empty).Split(Separators, System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] range = part.Split('-');
				int from, to;
				if (range.Length == 1 && int.TryParse(range[0], out from))
				{
					ids.Add(from);
				}
				else if (range.Length == 2 && int.TryParse(range[0], out from) && int.TryParse(range[1], out to) && from <= to)
				{
					ids.AddRange(Enumerable.Range(from, to - from + 1));
				}
				else
				{
					noError = false;
				}
			}

			return ids;
		}

		/// <summary>Writes the ids in the form that <see cref="ParseID"/> reads, runs of following ids as ranges: 1, 2, 3, 5 gives "1-3, 5".</summary>
		public static string UnParseID(IList<int> ids)
		{
			var text = new StringBuilder();
			var sorted = ids.Distinct().OrderBy(i => i).ToList();
			for (int i = 0; i < sorted.Count; i++)
			{
				int first = sorted[i];
				while (i + 1 < sorted.Count && sorted[i + 1] == sorted[i] + 1)
				{
					i++;
				}

				text.Append(text.Length > 0 ? ", " : string.Empty).Append(first == sorted[i] ? first.ToString() : first + "-" + sorted[i]);
			}

			return text.ToString();
		}

		/// <summary>Writes the names separated by commas.</summary>
		public static string CreateNamesString(IList<string> names)
		{
			return string.Join(", ", names);
		}

		/// <summary>Reads the names that <see cref="CreateNamesString"/> writes.</summary>
		public static IList<string> ParseMembersAsString(string text)
		{
			return (text ?? string.Empty).Split(new[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0).ToList();
		}
	}
}
