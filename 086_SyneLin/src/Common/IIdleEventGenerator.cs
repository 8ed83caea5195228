namespace SyneLin.Common
{
	/// <summary>
	/// Switches the idle event on and off (it is off while a long operation shows its own progress) and
	/// raises it at once.
	/// </summary>
	public interface IIdleEventGenerator
	{
		void Start();

		void Stop();

		void RaiseIdle();
	}
}
