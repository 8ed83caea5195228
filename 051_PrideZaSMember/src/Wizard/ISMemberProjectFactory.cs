using PrideZa.SMember.Wizard.Settings;
using SyneLin.BimToConnections.Service;

namespace PrideZa.SMember.Wizard
{
	/// <summary>
	/// Makes the member project from the wizard's data and settings; see SMemberProjectFactory.
	/// A null location makes a temporary project.
	/// </summary>
	public interface ISMemberProjectFactory
	{
		SyneLin.IIdeaProject Create(WizardData data, WizardSettings settings, string sharedSettingsDirectory, ProjectLocationInfo projectLocationInfo = null);
	}
}
