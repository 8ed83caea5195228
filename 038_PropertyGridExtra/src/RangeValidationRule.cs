/*
 * Supports range checking of a thickness entry in a WPF binding. WithinRangeValidationRule parses
 * the entered text and checks it against the bounds held by a RangeValidationRuleProps, whose
 * values are dependency properties so they can be bound. BindingProxy is a Freezable that carries
 * any object through its Data dependency property.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace PropertyGrid.Extra
{
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        /// <summary>
        /// Freezable subclasses must override this method; it returns a blank proxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        #region Nested classes, enums, delegates

        #endregion

        #region Constants and static fields

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(null));

        #endregion

        #region Properties and indexers

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        #endregion

        #region  Construction

        #endregion

        #region Event handlers and event doers

        #endregion

        #region Explicit Interfaces

        #endregion


    }

    public class RangeValidationRuleProps : DependencyObject
    {
        #region Constants and static fields 

        /// <summary>
        /// Bounds default to negative and positive infinity, so an unset bound places no limit on
        /// its side.
        /// </summary>
        public static readonly DependencyProperty BeforeThicknessProperty =
            DependencyProperty.Register("BeforeThickness",
            typeof(double),
            typeof(RangeValidationRuleProps),
            new FrameworkPropertyMetadata(double.NegativeInfinity));


        public static readonly DependencyProperty NextItemMaxThicknessProperty =
            DependencyProperty.Register("NextItemMaxThickness",
           typeof(double),
           typeof(RangeValidationRuleProps),
           new FrameworkPropertyMetadata(double.PositiveInfinity));

        #endregion

        #region Properties
        public double BeforeThickness
        {
            get { return (double)GetValue(BeforeThicknessProperty); }
            set { SetValue(BeforeThicknessProperty, value); }
        }

        public double NextItemMaxThickness
        {
            get { return (double)GetValue(NextItemMaxThicknessProperty); }
            set { SetValue(NextItemMaxThicknessProperty, value); }
        }
        #endregion
    }

    public class WithinRangeValidationRule : ValidationRule
    {
        #region Properties
        public RangeValidationRuleProps RangeProperty { get; set; }
        #endregion

        #region Overrides of ValidationRule

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Commas become dots before an invariant parse, so "2,5" reads as 2.5.
            if (double.TryParse(value.ToString().Replace(',', '.'), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var elem))
            {
                var beforeItem = RangeProperty.BeforeThickness;
                var nextItemMaxThickness = RangeProperty.NextItemMaxThickness;

                // Only the lower bound is checked when the upper bound is negative infinity. The
                // default upper bound of positive infinity goes through the range check below,
                // which it never fails.
                if (double.IsNegativeInfinity(nextItemMaxThickness))
                {
                    return elem < beforeItem
                        ? new ValidationResult(false, $"{PrideZa.Translation.Resources.ValidationMsg_EnterGreaterThen}: {beforeItem}")
                        : ValidationResult.ValidResult;
                }

                // Both ends are inclusive: with bounds 16 and 40, the values 16 and 40 pass, while
                // 15.9 and 41 fail.
                if (elem < beforeItem || elem > nextItemMaxThickness)
                {
                    return new ValidationResult(false, $"{PrideZa.Translation.Resources.ValidationMsg_EnterInRange}: {beforeItem}-{nextItemMaxThickness}");
                }

                return ValidationResult.ValidResult;
            }
            // Text that does not parse as a number fails with its own message.
            return new ValidationResult(false, $"{PrideZa.Translation.Resources.ValidationMsg_NotNumber}");
        }
        #endregion
    }
}
