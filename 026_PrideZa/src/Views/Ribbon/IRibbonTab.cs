/*
 * Ribbon tab contract naming its content, data and navigator views, each given both as a string
 * and as a Type.
 */
namespace PrideZa.Views.Ribbon
{
	using System;

	public interface IRibbonTab
	{
		string ContentView { get; }

		Type ContentViewType { get; }

		string DataView { get; }

		Type DataViewType { get; }

		string NavigatorView { get; }

		Type NavigatorViewType {  get; }
	}
}
