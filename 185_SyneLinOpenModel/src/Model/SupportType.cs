namespace SyneLin.OpenModel.Model
{
	public enum SupportType
	{
		Continuous,
		LineSupportContinous,
		LineSupportDiscrete
	}
}
