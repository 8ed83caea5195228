namespace GALVENO.UI.Services.Prestress
{
    using CI.DataModel;
    using PresenterSetup;
    using GALVENO.StructModel.Structure;

    /// <Summary>
    /// Represents Input polygon points for tendon for application.
    /// </Summary>
    public class TendonPolygonPointsVM
    {
        #region Constructor

        public TendonPolygonPointsVM() : base()
        {
        }
        #endregion

        #region Properties


        public string Direction { get; set; }
        #endregion
    }
}
