/*
 * A dense matrix of doubles with a fixed number of rows and columns, stored as a jagged array that
 * starts filled with zeros. Both constructors set the dimensions first and then call Initialize,
 * which must run before any element is touched. Multiply scales the values in place. The Matrix
 * property and the row indexer hand out the internal arrays, so writes through them change this
 * matrix.
 */
using System;

namespace AnalysisModelCreator
{
    public class GenMatrix
    {
        public GenMatrix(int numRows, int numCols)
        {
            this.numRow_ = numRows;
            this.numCol_ = numCols;
            this.Initialize();
        }

        /// <summary>
        /// Deep copy: new arrays are allocated and each value is copied across, so later edits to
        /// src do not reach this matrix. src.Matrix must hold at least NumRows by NumColumns
        /// values.
        /// </summary>
        public GenMatrix(GenMatrix src)
        {
            this.numRow_ = src.NumRows;
            this.numCol_ = src.NumColumns;
            this.Initialize();
            for (int i = 0; i < this.numRow_; i++)
            {
                for (int j = 0; j < this.numCol_; j++)
                {
                    this.matrix_[i][j] = src.Matrix[i][j];
                }
            }
        }

        public int NumRows
        {
            get { return (this.numRow_); }
        }

        public int NumColumns
        {
            get { return (this.numCol_); }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy.
        /// </summary>
        public double[][] Matrix
        {
            get { return (this.matrix_); }
        }

        /// <summary>The live row array of the row (as Matrix gives it).</summary>
        public double[] this[int row]
        {
            get { return (this.matrix_[row]); }
        }

        /// <summary>
        /// Scales every element in place. For example, a 2x2 matrix of 3s times 0.5 becomes all
        /// 1.5, and m = 0 clears it.
        /// </summary>
        public void Multiply(double m)
        {
            for (int i = 0; i < this.numRow_; i++)
            {
                for (int j = 0; j < this.numCol_; j++)
                {
                    this.matrix_[i][j] *= m;
                }
            }
        }

        public void WriteLine()
        {
            for (int i = 0; i < this.numRow_; i++)
            {
                for (int j = 0; j < this.numCol_; j++)
                {
                    String text = String.Format("{0:E10} ", this.matrix_[i][j]);
                }
            }
        }

        /// <summary>
        /// Allocates fresh row arrays from the stored dimensions. Calling it again throws away any
        /// existing values. A zero row count gives an empty outer array, and a negative count makes
        /// the array creation throw.
        /// </summary>
        protected void Initialize()
        {
            this.matrix_ = new double[this.numRow_][];
            for (int i = 0; i < this.numRow_; ++i)
            {
                this.matrix_[i] = new double[this.numCol_];
            }

            for (int i = 0; i < this.numRow_; i++)
            {
                for (int j = 0; j < this.numCol_; j++)
                {
                    this.matrix_[i][j] = 0;
                }
            }
        }

        private double[][] matrix_;

        private int numRow_;

        private int numCol_;


    }
}
