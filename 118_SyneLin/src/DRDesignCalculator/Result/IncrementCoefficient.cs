/*
 * Holds an immutable pairing of a float coefficient with a SubCaseType; the constructor fixes both
 * values and only getters expose them.
 */
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
    public class IncrementCoefficient
    {
        float coefficient;
        SubCaseType subCase;
        public IncrementCoefficient(float coefficient, SubCaseType subCase)
        {
            this.coefficient = coefficient;
            this.subCase = subCase;
        }
        public float Coefficient { get => coefficient; }
        public SubCaseType SubCase { get => subCase; }
    }
}
