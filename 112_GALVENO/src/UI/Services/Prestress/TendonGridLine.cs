/*
 * One row of a tendon grid table: the tendon name, positions along the beam and along the tendon,
 * and nullable Y and Z values for the axis and the section edges, where null means no value.
 */
namespace GALVENO.UI.Services.Prestress
{
    using CI.DataModel;
    using PresenterSetup;
    using GALVENO.StructModel.Structure;

    public class TendonGridLine
    {
        #region Construtor

        public TendonGridLine()
        {
        }

        /// <summary>
        /// Copies all nine properties one by one, and a null source throws NullReferenceException;
        /// the grid chapter uses it to copy a row and then overwrite Xbeam.
        /// </summary>
        public TendonGridLine(TendonGridLine source)
        {
            this.TendonName = source.TendonName;
            this.Xbeam = source.Xbeam;
            this.Xtendon = source.Xtendon;
            this.Yaxis = source.Yaxis;
            this.Yleft = source.Yleft;
            this.Yright = source.Yright;
            this.Zaxis = source.Zaxis;
            this.Zbottom = source.Zbottom;
            this.Ztop = source.Ztop;
        }


        #endregion
        #region Properties

        public string TendonName { get; set; }

        public double? Xbeam { get; set; }

        public double? Xtendon { get; set; }

        public double? Yaxis { get; set; }

        public double? Yleft { get; set; }

        public double? Yright { get; set; }

        public double? Zaxis { get; set; }

        public double? Zbottom { get; set; }

        public double? Ztop { get; set; }

        #endregion

    }
}
