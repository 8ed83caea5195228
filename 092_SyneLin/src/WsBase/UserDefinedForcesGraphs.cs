/*
 * Describes a set of six graphs, each a UserDefinedForcesOneGraph with a type, start and end
 * positions and values at start, end and middle. For parabolic graphs SpanPos is derived from
 * these values, and CheckGraphData rejects parabolic data that cannot define a curve.
 */
using System.Runtime.Serialization;
namespace SyneLin.WsBase
{
    [DataContract]
    public class UserDefinedForcesGraphs
    {
        public UserDefinedForcesGraphs()
        {
            N = new UserDefinedForcesOneGraph();
            Vy = new UserDefinedForcesOneGraph();
            Vz = new UserDefinedForcesOneGraph();
            Mx = new UserDefinedForcesOneGraph();
            My = new UserDefinedForcesOneGraph();
            Mz = new UserDefinedForcesOneGraph();
        }

        /// <summary>
        /// Each graph spans from 0 to beamLength, as BegPos keeps its default.
        /// </summary>
        public UserDefinedForcesGraphs(double beamLength)
        {
            N = new UserDefinedForcesOneGraph(beamLength);
            Vy = new UserDefinedForcesOneGraph(beamLength);
            Vz = new UserDefinedForcesOneGraph(beamLength);
            Mx = new UserDefinedForcesOneGraph(beamLength);
            My = new UserDefinedForcesOneGraph(beamLength);
            Mz = new UserDefinedForcesOneGraph(beamLength);
        }

        /// <summary>
        /// Deep copy: each graph is copied, and a null one becomes a new default graph, so the copy
        /// never holds null graphs.
        /// </summary>
        public UserDefinedForcesGraphs(UserDefinedForcesGraphs source)
        {
            N = source.N != null ? new UserDefinedForcesOneGraph(source.N) : new UserDefinedForcesOneGraph();
            Vy = source.Vy != null ? new UserDefinedForcesOneGraph(source.Vy) : new UserDefinedForcesOneGraph();
            Vz = source.Vz != null ? new UserDefinedForcesOneGraph(source.Vz) : new UserDefinedForcesOneGraph();
            Mx = source.Mx != null ? new UserDefinedForcesOneGraph(source.Mx) : new UserDefinedForcesOneGraph();
            My = source.My != null ? new UserDefinedForcesOneGraph(source.My) : new UserDefinedForcesOneGraph();
            Mz = source.Mz != null ? new UserDefinedForcesOneGraph(source.Mz) : new UserDefinedForcesOneGraph();
        }

        [DataMember]
        public UserDefinedForcesOneGraph N { get; set; }

        [DataMember]
        public UserDefinedForcesOneGraph Vy { get; set; }

        [DataMember]
        public UserDefinedForcesOneGraph Vz { get; set; }

        [DataMember]
        public UserDefinedForcesOneGraph Mx { get; set; }

        [DataMember]
        public UserDefinedForcesOneGraph My { get; set; }

        [DataMember]
        public UserDefinedForcesOneGraph Mz { get; set; }
    }

    [DataContract]
    public class UserDefinedForcesOneGraph
    {
        public UserDefinedForcesOneGraph()
        {
        }

        public UserDefinedForcesOneGraph(double beamLength)
        {
            EndPos = beamLength;
        }

        /// <summary>
        /// Id is not copied, and the SpanPos assignment is ignored by its setter.
        /// </summary>
        public UserDefinedForcesOneGraph(UserDefinedForcesOneGraph source)
        {
            Type = source.Type;
            BegPos = source.BegPos;
            EndPos = source.EndPos;
            SpanPos = source.SpanPos;
            Beg = source.Beg;
            End = source.End;
            Middle = source.Middle;
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public UserDefinedForcesGraphType Type { get; set; }

        [DataMember]
        public double BegPos { get; set; }

        [DataMember]
        public double EndPos { get; set; }

        [DataMember]
        public double SpanPos
        {
            // Always recomputed from the other fields; the empty setter discards any value that is
            // assigned or deserialized.
            get { return GetSpanPos(); }
            set {  }
        }

        [DataMember]
        public double Beg { get; set; }

        [DataMember]
        public double End { get; set; }

        [DataMember]
        public double Middle { get; set; }

        private double GetSpanPos()
        {
            if (Type == UserDefinedForcesGraphType.Parabolic)
            {
                // A zero-length span returns BegPos; a middle value within 0.001 of the start or
                // end value returns that end's position.
                if (System.Math.Abs(BegPos - EndPos) < 0.00001)
                    return BegPos;
                if (System.Math.Abs(Beg - Middle) < 0.001)
                    return BegPos;
                if (System.Math.Abs(End - Middle) < 0.001)
                    return EndPos;
                // Middle is below both ends or above both, so it is the extreme: with a =
                // |Beg-Middle| and b = |End-Middle|, the result lies at √a/(√a+√b) of the span.
                // Example: BegPos 0, EndPos 10, Beg 4, End 1, Middle 0 gives 2·10/3 = 6.667.
                if ((Beg > Middle && End > Middle) || (Beg < Middle && End < Middle))
                {
                    var a = System.Math.Abs(Beg - Middle);
                    var b = System.Math.Abs(End - Middle);
                    return System.Math.Round(System.Math.Sqrt(a) * (EndPos - BegPos) / (System.Math.Sqrt(a) + System.Math.Sqrt(b)), 3) + BegPos;//round to numerical tolerance
                }
                else
                {
                    // Middle lies between Beg and End, so the span fraction is
                    // √(|Beg-Middle|/|Beg-End|), the point where a parabola with its vertex at
                    // BegPos reaches Middle. Example: BegPos 0, EndPos 10, Beg 0, Middle 1, End 4
                    // gives 1·10/2 = 5. Ly is nonzero here, because equal ends fall into the
                    // branch above or the tolerance checks.
                    var a = System.Math.Abs(Beg - Middle);
                    var Ly = System.Math.Abs(Beg - End);
                    return System.Math.Round(System.Math.Sqrt(a) * (EndPos - BegPos) / System.Math.Sqrt(Ly), 3) + BegPos;//round to numerical tolerance
                }
            }

            // Every non-parabolic type returns BegPos.
            return BegPos;
        }

        /// <summary>
        /// Check if Graphs are not unbelivable
        /// </summary>
        /// <returns> true if data are Ok otherwise false</returns>
        public bool CheckGraphData()
        {
            // Only parabolic graphs can fail this check; every other type returns true.
            if (Type == UserDefinedForcesGraphType.Parabolic)
            {
                // check if Y is on the parrabola,
                // dX->0 and Event exists dY!!!
                if (System.Math.Abs(BegPos - EndPos) < 0.00001)
                    return false;
                // Y == middle , then data are not matched to the parrabola
                if (System.Math.Abs(Beg - Middle) < 0.001 && System.Math.Abs(End - Middle) < 0.001)
                    return false;
            }
            return true;
        }
    }
}
