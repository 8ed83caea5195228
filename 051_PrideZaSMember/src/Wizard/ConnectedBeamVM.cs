/*
 * Wraps one ConnectedBeam model so a view can bind to its name and its Beta and Gamma angles. Each
 * setter writes straight into the wrapped model and then raises a change notification.
 */
using PrideZa.SMember.Wizard.WizardModel;
using CI.Common;

namespace PrideZa.SMember.Wizard
{
	/// <summary>
	/// ViewModel of <see cref="ConnectedBeam"/>
	/// </summary>
	public class ConnectedBeamVM : NotifyPropertyChangedImpl
	{
		private ConnectedBeam myMember;
		public ConnectedBeamVM(ConnectedBeam member)
		{
			myMember = member;
		}

		/// <summary>
		/// ConnectedBeam model
		/// </summary>
		public ConnectedBeam Beam => myMember;

		public string Name
		{
			get => myMember.Name;
			// Notifies even when the new value equals the old one.
			set
			{
				myMember.Name = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4134));
			}
		}

		public double Beta
		{
			get => myMember.Beta;
			set
			{
				myMember.Beta = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4143));
			}
		}

		public double Gamma
		{
			get => myMember.Gamma;
			set
			{
				myMember.Gamma = value;
				NotifyPropertyChanged(Page.UpdateDirectory(4152));
			}
		}
	}
}
