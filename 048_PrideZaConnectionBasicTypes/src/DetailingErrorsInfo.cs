using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// The detailing errors found for one connector or weld, numbered from 1 in the order they
	/// were found.
	/// </summary>
	public class DetailingErrorsInfo
	{
		public DetailingErrorsInfo()
		{
			DetailingErrors = new Dictionary<int, DetailingErrorInfo>();
		}

		public DetailingErrorsInfo(IConnector connector, bool isAnchor) : this()
		{
			SourceElementId = connector.UniqueId;
			IsAnchor = isAnchor;
		}

		/// <summary>
		/// The connector the errors belong to; 0 for a weld.
		/// </summary>
		public int SourceElementId { get; set; }

		public bool IsAnchor { get; set; }

		public Dictionary<int, DetailingErrorInfo> DetailingErrors { get; set; }

		public void AppendError(DetailingErrorInfo error)
		{
			DetailingErrors.Add(DetailingErrors.Count + 1, error);
		}
	}
}
