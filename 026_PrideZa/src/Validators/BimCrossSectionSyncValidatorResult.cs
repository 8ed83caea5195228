/*
 * Holds the outcome of the cross-section sync check and renders it as an HTML message listing
 * changed cross sections and affected items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using ValroTra.Properties;
using PrideZa.Store.Validators;

namespace PrideZa.Validators
{
	public class BimCrossSectionSyncValidatorResult : IBimEntitySyncValidatorResult
	{
		public List<ICrossSection> ChangedCss { get; set; }

		public List<string> ChangedItems { get; set; }

		public bool Result
		{
			get
			{
				// A null ChangedCss counts as not passed; only an empty list passes.
				if (ChangedCss is not null && ChangedCss.Count == 0)
				{
					return true;
				}

				return false;
			}
		}

		public BimCrossSectionSyncValidatorResult()
		{
		}

		public string GetMessage()
		{
			if (ChangedCss is not null && ChangedCss.Count > 0)
			{
				// Each name becomes one list item inside an unordered HTML list, first for cross
				// sections, then for affected items, each list after its resource heading.
				string[] array = new string[9]
				{
					Resources.ChangedCrossSections,
					"<ul><li>",
					string.Join("</li><li>", ChangedCss.Select(x => x.Name)),
					"</li></ul>",
					Environment.NewLine,
					Resources.AffectedItems,
					"<ul><li>",
					string.Join("</li><li>", ChangedItems),
					"</li></ul>"
				};
				return string.Concat(array);
			}
			return string.Empty;
		}
	}
}
