/*
 * Flattens a tendon span point into one row. The vertical distance is always copied, and the other
 * values depend on which span point interface the source implements, with a localized point type
 * text naming the kind.
 */
namespace GALVENO.UI.Services.Prestress
{
    using GALVENO.StructModel.Structure;
    using GALVENO.UI.Services.Prestress.Properties;

    public class TendonSpanPointData
    {
        public TendonSpanPointData(ITendonSourceGeometrySpanPointBase source)
        {
            this.VerticalDistance = source.VerticalDistance;
            this.VerticalDistanceValue = source.VerticalDistanceValue;

            // The checks run in this order and stop at the first match, so a source implementing
            // several interfaces is read as the horizontal length kind first, then as the radius
            // kind, then as a plain span point; a source matching none leaves PointType and the
            // optional values null.
            if (source is ITendonSourceGeometrySpanPointHorizontalLength)
            {                
                this.HorizontalDistance = (source as ITendonSourceGeometrySpanPointHorizontalLength).HorizontalDistance;
                this.HorizontalDistanceValue = (source as ITendonSourceGeometrySpanPointHorizontalLength).HorizontalDistanceValue;
                // The source's Length goes to Length when Relative is true and to StraightLength
                // otherwise, so this branch sets exactly one of the two.
                if ((source as ITendonSourceGeometrySpanPointHorizontalLength).Relative)                    
                    this.Length = (source as ITendonSourceGeometrySpanPointHorizontalLength).Length;
                else
                    this.StraightLength = (source as ITendonSourceGeometrySpanPointHorizontalLength).Length;
                this.PointType = Resources.SPPoint; 
            }
            else if (source is ITendonSourceGeometrySpanPointRadius)
            {
                this.MinRadius = (source as ITendonSourceGeometrySpanPointRadius).MinRadius;
                this.PointType = Resources.PPPoint;
            }
            else if (source is ITendonSourceGeometrySpanPoint)
            {
                this.StraightLength = (source as ITendonSourceGeometrySpanPoint).StraightLength;
                this.PointType = Resources.CPoint;
            }
        }

        /// <summary>
        /// Builds a row carrying only a point type: VerticalDistance and VerticalDistanceValue keep
        /// their default values, and every nullable value stays null.
        /// </summary>
        public TendonSpanPointData(string pointType)
        {
            this.PointType = pointType;
        }

        public VerticalDistanceFrom VerticalDistance { get; set; }

        public double VerticalDistanceValue { get; set; }

        public HorizontalDistanceFrom? HorizontalDistance { get; set; }

        public double? HorizontalDistanceValue { get; set; }

        public double? Length { get; set; }

        public double? MinRadius { get; set; }

        public string PointType { get; set; }

        public double? StraightLength { get; set; } 
    }
}
