/*
 * Is the base table row: read-only, titled with the Imperfection resource, and carrying a load
 * case id and a list of values.
 */
using PrideZa.SMember.Properties;
using System.Collections.Generic;

namespace PrideZa.SMember.ViewModels.Results
{
	internal class ImperfectionRowViewModel
	{
		public ImperfectionRowViewModel()
		{
		}

        public virtual bool IsReadOnly => true;

        public int LoadCaseId { get; protected set; }

        public virtual string RowTitle => Resources.Imperfection;

        public IList<DoubleViewModel> Values { get; internal set; }
	}
}
