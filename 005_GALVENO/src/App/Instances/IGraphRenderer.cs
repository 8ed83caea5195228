/*
 * Contract for plotting one point at a graph and point index, and for fetching a graph by that
 * same index.
 */
using GALVENO.Graph2D;

namespace App.Instances {
    internal interface IGraphRenderer {
        void DrawPoint(int graphIndex, int pointIndex, IPointGraph2D point);
        SingleDataGraph2D10000 GetGraph(int graphIndex);
    }
}
