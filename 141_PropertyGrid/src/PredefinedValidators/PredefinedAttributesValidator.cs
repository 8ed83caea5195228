/*
 * Supplies a fixed validator definition with no limits of its own, a four-placeholder error
 * format, a zero value and a new NumericAttributeLimitsValidator on each access.
 */
using System;
using PropertyGrid.Interfaces;
using PropertyGrid.Validators;

namespace PropertyGrid.PredefinedValidators
{
    public class PredefinedAttributesValidator : IPredefinedValidator
    {
        public string ErrorMessage => "{0} {1} {2} {3}";
        public IComparable MaxValue => null;
        public IComparable MinValue => null;

        public IValidationClass ValidationClass => new NumericAttributeLimitsValidator();

        public IComparable Value => 0;
    }
}
