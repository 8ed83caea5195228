namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// Which value of a result cut the 1D result drawing shows (the drawing setup's
	/// ConcreteUlsResultCutType, handed to DRResult1DPresenter.DrawCutValue). No caller names a
	/// kind; the editor sets the default.
	/// </summary>
	public enum TypeValueCut
	{
	}
}
