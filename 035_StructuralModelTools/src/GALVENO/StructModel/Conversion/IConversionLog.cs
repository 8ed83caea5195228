using System;
using System.Collections.Generic;

namespace GALVENO.StructModel.Conversion
{
	/// <summary>
	/// A part of a conversion's log (075's ConversionReportBuilder writes it into the report): how
	/// serious, when, what was said, in which task, and its details (XHTML fragments whose divs name
	/// their text's resource key by a data-key attribute).
	/// </summary>
	public interface IConversionLog
	{
		object Severity { get; }

		DateTime Time { get; }

		string Message { get; }

		string Task { get; }

		IEnumerable<string> Details { get; }
	}
}
