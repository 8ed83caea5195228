using System.Windows;
using SyneLin.MprlModel;

namespace SyneLin.MPRL
{
	/// <summary>
	/// The library dialog as its callers open it: it shows the library's tables limited by the filter,
	/// opening on the given element, and afterwards holds the element picked (null when the dialog was
	/// closed without a choice).
	/// </summary>
	public interface IMprlClientCore
	{
		IMprlElementHeader SelectedItem { get; }

		void ShowMprl(IMprlFilter filter, IMprlElementHeader selected, bool readOnly, Window owner);
	}
}
