/*
 * Holds one ValidateAttribute and checks doubles against its MinValue and MaxValue;
 * InsertValidationDefinition must run before any check, because all three checks read the stored
 * attribute.
 */
using System;
using PropertyGrid.Atributes;
using PropertyGrid.Interfaces;

namespace PropertyGrid.Validators
{
    public class NumericAttributeLimitsValidator : IValidationClass
    {
        private ValidateAttribute attr;
        public ValidateAttribute GetValidateAttribute()
        {
            return attr;
        }
        public void InsertValidationDefinition(ValidateAttribute validateAttribute)
        {
            attr = validateAttribute;
        }
        public bool Validate(double currentValue)
        {
            // Both bounds are exclusive: with limits 0 and 10, 5 passes but 0 and 10 fail.
            return currentValue.CompareTo(attr.MinValue) > 0 && currentValue.CompareTo(attr.MaxValue) < 0;
        }
        public bool ValidateMaxValue(double currentValue)
        {
            return currentValue.CompareTo(attr.MaxValue) < 0;
        }
        public bool ValidateMinValue(double currentValue)
        {
            return currentValue.CompareTo(attr.MinValue) > 0;
        }
    }
}
