namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// The structural model's setting of EN 1990's combination expressions for the open model's one.
		/// </summary>
		private CI.ProjectData.ActionsSettingEc GetActionsSetting(SyneLin.OpenModel.ActionSettingEc iomSetting)
		{
			switch (iomSetting)
			{
				case SyneLin.OpenModel.ActionSettingEc.Eq6_10ab: return CI.ProjectData.ActionsSettingEc.Eq6_10ab;
				default: return CI.ProjectData.ActionsSettingEc.Eq6_10;
			}
		}
	}
}
