using GALVENO.Services.Prestress;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// The design beam's document setting is the design member's setting that the tendon service's protocol reads.
	/// </summary>
	partial class DesignBeamDocumentSetting : IDesignMemberDocumentSetting
	{
		private IProtocolSettingsItem stressSet = new ProtocolSettingsItem(650, 450) { ResultExplanation = true };

		public IProtocolSettingsItem StressSet
		{
			get { return stressSet; }
			set
			{
				if (stressSet != value)
				{
					stressSet = value;
					Modify();
				}
			}
		}
	}
}
