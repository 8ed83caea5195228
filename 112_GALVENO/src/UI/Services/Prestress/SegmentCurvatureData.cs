/*
 * Holds one curvature segment row: a required begin position plus an optional end, length, type
 * text, radius and angle, where null marks a value not set.
 */
namespace GALVENO.UI.Services.Prestress
{
    public class SegmentCurvatureData
    {
        public SegmentCurvatureData()
        {            
        }

        public double XBegin { get; set; }

        public double? XEnd { get; set; }

        public double? Length { get; set; }

        public string Type { get; set; }

        public double? Radius { get; set; }

        public double? Angle { get; set;} 
    }
}
