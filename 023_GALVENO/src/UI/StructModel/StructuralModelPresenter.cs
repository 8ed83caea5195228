/*
 * Offers a static Present method for a structural model; its body is empty, so calling it has no
 * effect.
 */
using System.Windows;
using GALVENO.StructModel;
using GALVENO.Services;
using CI.Common;
using GALVENO.Services.Common;

namespace GALVENO.UI.StructModel
{
	public class StructuralModelPresenter
	{
		#region Present Candidate App Model

		public static void Present(IStructuralModel structModel)
		{
		}

		#endregion Present Candidate App Model
	}
}
