namespace SyneLin.ConnectionPresenter.Presenters
{
    using GALVENO.Presenter.Point;
    using GALVENO.StructModel.Structure;
    using System;
 
    /// <summary>
    /// Special presenter of <see cref="ISupportGeneral"/>.
    /// </summary>
    public class PointSupportPresenter : GALVENO.Presenter.Point.PointSupportPresenter
    {
        /// <summary>
        /// Initializes a new instance of the PointSupportPresenter class.
        /// </summary>
        /// <param name="pointSupport">Respective point support.</param>
        /// <param name="connectionPresentSetup">The setup of connection presenter.</param>
        public PointSupportPresenter(ISupportGeneral pointSupport, IConnectionPresenterSetup connectionPresentSetup)
            : base(pointSupport)
        {
            // Scale grows with the main element size but is clamped to at least 0.1. A size of 10
            // gives (1 - 0.1) * 0.5 = 0.45, and a size at or below about 1.25 hits the floor. A
            // size of 0 gives negative infinity, which the clamp also turns into 0.1.
            this.ViewSetup.ScaleXYZ = Math.Max((1 - 1/connectionPresentSetup.SizeOfMainElement) * 0.5, 0.1);         
        }
    }
}
