using System;
using System.Globalization;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// The other names under which the output maker's pieces write a cell: texts as
    /// <see cref="CellBinding.CellText"/>, numbers as <see cref="CellBinding.CellNumber"/>.
    /// </summary>
    internal static class CellBindingNames
    {
        extension(CellBinding cell)
        {
            public string Text { set => cell.CellText = value; }

            public double Number { set => cell.CellNumber = value; }

            public double NumberValue { set => cell.CellNumber = value; }

            public string CellValue { set => cell.CellText = value; }

            public string Content { set => cell.CellText = value; }

            public double NumericValue { set => cell.CellNumber = value; }

            /// <summary>A number (of any numeric type) is written as a number, anything else as its text.</summary>
            public object Value
            {
                set
                {
                    if (value is IConvertible convertible && !(value is string) && !(value is char) && !(value is bool) && !(value is DateTime))
                    {
                        cell.CellNumber = convertible.ToDouble(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        cell.CellText = value?.ToString();
                    }
                }
            }
        }
    }
}
