namespace PrideZa.SMember.Views.Ribbon
{
	using System;

	/// <summary>
	/// A tab of the member app's ribbon: the views it shows in the content and data regions
	/// (by name and type) and which floating windows it lets the user show.
	/// </summary>
	public interface IRibbonTab
	{
		string ContentView { get; }

		Type ContentViewType { get; }

		string DataView { get; }

		Type DataViewType { get; }

		bool IsModelItemsVisible { get; }

		bool IsProjectInfoVisible { get; }

		bool IsResultsColorSpectrumVisible { get; }
	}
}
