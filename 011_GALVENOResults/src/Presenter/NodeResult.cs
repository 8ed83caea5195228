/*
 * A value at one node; the parameterless constructor leaves both Idnode and Value at zero.
 */
using GALVENO.Results.Presenter;

namespace GALVENO.Results.Presenter {
    public class NodeResult : INodeResult {
        public NodeResult() {
            this.Value = 0;
        }

        public NodeResult(int idnode, double value) {
            Idnode = idnode;
            Value = value;
        }
        public int Idnode { get; set; }

        public double Value { get; set; }
    }
} 
