using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// Node holding a value defined as string expression.
    /// </summary>
    public class ExpressionNode
    {

     
        #region Members
        /// <summary>
        /// Expression of value.
        /// </summary>
        public string expression;
      

        /// <summary>
        /// Cached value. 
        /// </summary>
        private IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> valuesDependetList = null;


        /// <summary>
        /// Cached value. 
        /// </summary> 
        private IEnumerable<string> valuesMatConcrete = null;

        /// <summary>
        /// Cached value. 
        /// </summary>
        private IEnumerable<string> valuesPart = null;

        #endregion Members

        /// <summary>
        /// Constructor of node.
        /// </summary>
        /// <param name="expression">Value expression.</param>
        public ExpressionNode(string expression)
        {
            

            this.expression = expression;
        }

        #region Properties

        /// <summary>
        /// Expression of node.
        /// </summary>
        public string Expression
        {
            get
            {
                return expression;
            }
        }


        /// <summary>
        /// All defined readers for this expression. 
        /// </summary>
        public IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> GetValueReaders()
        {
            // The readers are resolved on first call and then cached. Later changes to the
            // expression field are not reflected.
            if (valuesDependetList == null)
            {
                IEnumerable<string> unresolvedValues;
                // Identifiers that cannot be resolved are returned through the out parameter and
                // discarded here.
                valuesDependetList = ExpressionDecoder.GetAtomicExpressionValues(Expression, out unresolvedValues);
            }

            return valuesDependetList;
        }


        /// <summary>
        /// List of value identifiers of this node.
        /// </summary>
        /// <returns>Collection of value identifiers.</returns>
        public IEnumerable<string> Values()
        {

            // This is not cached here and goes through ExpressionNodeManager instead of the local
            // reader cache, so each call may resolve again.
            var values = ExpressionNodeManager.GetAtomicExpressionValues(this);
            return values.Select(p => p.Key);
        }


        /// <summary>
        /// List of concrete material value identifiers of this node.
        /// </summary>
        /// <returns>Collection of value identifiers.</returns>
        public IEnumerable<string> ValuesMatConcrete()
        {
            // A null result from the decoder leaves the cache empty, so decoding is repeated on
            // the next call.
            if (valuesMatConcrete == null)
            { valuesMatConcrete = ExpressionDecoder.GetMatConcreteValues(Expression); }

            return valuesMatConcrete;
        }

        /// <summary>
        /// List of part value identifiers of this node.
        /// </summary>
        /// <returns>Collection of value identifiers.</returns>
        public IEnumerable<string> ValuesPart()
        {
            // Same lazy caching as ValuesMatConcrete. The cached sequence is stored as returned
            // and not copied into a list.
            if (valuesPart == null)
            { valuesPart = ExpressionDecoder.GetPartValues(Expression); }

            return valuesPart;
        }

        #endregion
    }
}
