/*
 * Parses semicolon-separated "name*date" entries into GroupFactory items, each tagged with one of
 * two type values, and answers date lookups by name and type. The constructor fills the list once,
 * and both lookups share one private search over it.
 */
namespace GALVENO.ConcServicePresentation
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	internal partial class PartitionLayout
	{
		private List<GroupFactory> versionHeader;

		internal PartitionLayout(string versionHeader)
		{
			// A null header gives an empty list instead of an exception.
			versionHeader = versionHeader ?? string.Empty;
			IFormatProvider culture = QueueService.Resolve(NodeStack.Resolve());
			this.versionHeader = new List<GroupFactory>();
			BuilderSerializer decoder = new BuilderSerializer();
			foreach (var entry in versionHeader.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
			{
				var parts = entry.Split(new[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
				// Entries without exactly one name and one date, such as "a*b*c" or "a", are
				// skipped silently.
				if (parts.Length == 2)
				{
					string name = parts[0];
					string type = Stream.Resolve(109);
					// A matching prefix marks the entry with the alternate type, and the first two
					// characters are dropped from the name.
					if (name.StartsWith(Stream.Resolve(121)))
					{
						name = name.Substring(2);
						type = Stream.Resolve(112);
					}

					DateTime date;

					// A date that matches neither format drops the whole entry.
					if (DateTime.TryParseExact(parts[1],
						new[] { decoder.NavigateIcon(PrimaryDateFormat, 6, '\0'), decoder.NavigateIcon(SecondaryDateFormat, 6, '\0') },
						culture,
						DateTimeStyles.AdjustToUniversal, out date))
					{
						var list = this.List;
						var item = new GroupFactory();
						DateTime shifted = FormOptions.Resolve(ref date, 1d);
						ProjectInfo.Resolve(item, ResourceConverter.Resolve(ref shifted, -1d));
						NodeLoader.Resolve(item, name);
						StoreDictionary.Resolve(item, type);

						list.Add(item);
					}
				}
			}
		}

		internal List<GroupFactory> List { get => versionHeader; set => versionHeader = value; }

		internal DateTime? NavigateIcon(string versionHeader)
		{
			return NavigateIcon(versionHeader, Stream.Resolve(109));
		}

		internal DateTime? Resolve(string versionHeader)
		{
			return NavigateIcon(versionHeader, Stream.Resolve(112));
		}

		private DateTime? NavigateIcon(string versionHeader, string currentOptions)
		{
			DateTime? fullVersionHistory = null;
			// Find returns the first item whose name and type both match, so later duplicate
			// entries are never returned.
			GroupFactory found = this.List.Find(item => BookmarkHelper.Resolve(item) == versionHeader && DialogInfo.Resolve(item) == currentOptions);
			if (found != null)
			{
				fullVersionHistory = new DateTime?(DomainToken.Resolve(found));
			}

			return fullVersionHistory;
		}
	}
}
