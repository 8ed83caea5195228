namespace GALVENO.Results
{
	/// <summary>
	/// Where along a result item a section of results lies: its distance from the item's start
	/// (or its point) and the elements it belongs to.
	/// </summary>
	public interface IIdentSection
	{
		int ElemId { get; set; }

		int FemElemId { get; set; }

		float FemElemPosX { get; set; }

		double GetDx();

		void SetDx(double dx);

		void SetDx(double x, double y, double z);

		void PlusDx(double dx);

		IIdentSection Clone();
	}
}
