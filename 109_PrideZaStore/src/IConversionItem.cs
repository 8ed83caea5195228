/*
 * Describes one entry of the report that IConversionService returns: an original value and its
 * replacement, with group and code, flags for whether and how it was converted, and its source.
 */
using SyneLin.OpenModel;
using PrideZa.Store.States;
using System;

namespace PrideZa.Store
{
	public interface IConversionItem
	{
		string GroupId { get; set; }

		string Group { get; set; }

		string Original { get; set; }

		string New { get; set; }

		string Code { get; set; }

		bool IsConverted { get; set; }
		bool ConvertedByRegex { get; set; }
		bool LoadByName { get; set; }
		object OriginalItem { get; set; }
		DateTime Date { get; set; }
		string Link { get; set; }
		string SourceProject { get; set; }
	}
}
