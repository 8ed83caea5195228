using System;
using System.Collections.Generic;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// <see cref="IDRDEditorDAL.AvailableCssForHaunch"/> under the name that the multi-choice editor
	/// view model calls it by.
	/// </summary>
	public static class DRDEditorDALExtensions
	{
		public static void GetAvailableCssForHaunches(this IDRDEditorDAL dal, int actualCssId, Action<List<IntParam>> callback)
		{
			dal.AvailableCssForHaunch(actualCssId, callback);
		}
	}
}
