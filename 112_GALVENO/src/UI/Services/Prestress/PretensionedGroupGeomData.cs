/*
 * Three plain row types describe pretensioned tendon groups: a group placed along a component edge
 * with its covers, a group laid in a line between two cross-section components with begin and end
 * offsets, and a single drape point. The in-line and drape types add read-only text getters. These
 * getters format the stored numbers for the current UI culture through the unit converters and
 * localized resource strings, so callers set the raw values and read the strings back. Beyond
 * these getters the types hold no logic, and each formatting getter creates a new converter on
 * every read.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System;
    using System.Windows;
    using CI.Common.UnitConverters;
    using GALVENO.UI.Services.Prestress.Properties;
    using CI.DataModel;
    using PresenterSetup;
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// Group laid along one edge of a cross-section component; it holds only settable values, with
    /// no checks between them.
    /// </summary>
    public class PretensionedGroupGeomDataOnEdge
    {
        #region Constructor

        public PretensionedGroupGeomDataOnEdge() : base()
        {
        }
        #endregion

        #region Properties

        public int InxCssComponent { get; set; }

        public int InxCompEdge { get; set; }

        public string CompEdge { get; set; }

        public int NumberOfTendonInGroup { get; set; }

        public double EdgeCover { get; set; }

        public double LeftEdgeCover { get; set; }

        public double RightEdgeCover { get; set; }

        public string EndBarPosition { get; set; }

        #endregion
    }

    /// <summary>
    /// Group laid in a straight line from one cross-section component to another, with its begin
    /// and end points held as text.
    /// </summary>
    public class PretensionedGroupGeomDataInLine
    {
        #region Constructor

        public PretensionedGroupGeomDataInLine() : base()
        {
        }
        #endregion

        #region Properties

        public int InxCssComponentBegin { get; set; }

        public int InxCssComponentEnd { get; set; }

        public int NumberOfTendonInGroup { get; set; }
         public string BeginPoint {get; set; }

        public string EndPoint {get; set; }

        /// <summary>
        /// Vector is a value type, so an unset offset reads as (0, 0); its X holds the Y offset and
        /// its Y holds the Z offset, as the string getters below show.
        /// </summary>
        public Vector BeginOffset { get; set; }

        public Vector EndOffset { get; set; }

        /// <summary>
        /// Formats X and Y separately with PLConverter and joins them with a comma and no space; a
        /// converter result that is not a string becomes null and concatenates as empty, leaving
        /// only the comma and the other part.
        /// </summary>
        public string BeginOffsetString
        {
            get
            {
                var valueY = new PLConverter().Convert(BeginOffset.X, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
                var valueZ = new PLConverter().Convert(BeginOffset.Y, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
                return valueY + "," + valueZ;
            }
        }

        /// <summary>
        /// Same formatting as BeginOffsetString, applied to EndOffset.
        /// </summary>
        public string EndOffsetString
        {
            get
            {
                var valueY = new PLConverter().Convert(EndOffset.X, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
                var valueZ = new PLConverter().Convert(EndOffset.Y, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
                return valueY + "," + valueZ;
            }
        }
        #endregion
    }

    /// <summary>
    /// One drape point of a group: where it lies, whether that position is relative, which end it
    /// is measured from and its offset.
    /// </summary>
    public class PretensionedGroupGeomDataDrape
    {
        #region Constructor

        public PretensionedGroupGeomDataDrape() : base()
        {
        }
        #endregion

        #region Properties
        public double Position { get; set; }

        public bool Relative { get; set; }

        public DrapePositionDirection Direction { get; set; }

        public Vector Offset { get; set; }

        /// <summary>
        /// Relative positions go through CoeffConverter and absolute ones through GLConverter, so
        /// the same number, say 0.5, is formatted by two different converters depending on
        /// Relative.
        /// </summary>
        public string PositionText
        {
            get
            {
                return Relative ?
                    new CoeffConverter().Convert(Position, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string
                    : new GLConverter().Convert(Position, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture) as string;
            }
        }

        public string RelativeText
        {
            get
            {
                return Relative ? Resources.Yes : Resources.No;
            }
        }

        /// <summary>
        /// Maps the three known directions to localized texts; any other enum value gives an empty
        /// string instead of throwing.
        /// </summary>
        public string DirectionText
        {
            get
            {
                switch (Direction)
                {
                    case DrapePositionDirection.FromBegin:
                        return Resources.FromBegin;
                    case DrapePositionDirection.FromEnd:
                        return Resources.FromEnd;
                    case DrapePositionDirection.FromBoth:
                        return Resources.FromBoth;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Exposes Offset.X as the Y offset, and OffsetZ below exposes Offset.Y, the same pairing
        /// the in-line group uses.
        /// </summary>
        public double OffsetY
        {
            get
            {
                return Offset.X;
            }
        }

        public double OffsetZ
        {
            get
            {
                return Offset.Y;
            }
        }
        #endregion
    }
}
