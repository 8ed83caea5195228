/*
 * Holds the line functions and axis settings for one 2D plot and derives the plot's bounds and
 * vertical padding from them. MakeBoundary merges every function's bounding rectangle into the
 * settings' PlotBounds and, when the Y range stays on one side of zero, stretches it to a zero
 * level. CalcBottomTopSpaceY reads the bounds left by the last MakeBoundary call to set the Y
 * bottom, top, axis shift and spacing. GetOrCreateFunction lets callers fill the list by index,
 * growing it one entry at a time.
 */
namespace GALVENO.Graph2D
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using CI.Geometry2D;

    /// <summary>
    /// Объект, хранящий данные для построения одного графика.
    /// </summary>
    public class SingleDataGraph2D
    {
        /// <summary>
        /// Переменная, хранящая настройки осей.
        /// </summary>
        private SettingsSingleGraph2D graph2DAxeSettings;

        /// <summary>
        /// Переменная, хранящая список линий.
        /// </summary>
        private List<FunctionGraph2D> function;

        /// <summary>
        /// Объект, хранящий данные для построения одного графика.
        /// </summary>
        public SingleDataGraph2D()
        {
            // Both members start non-null so the methods below work on a fresh object; with an
            // empty list MakeBoundary returns without touching the bounds.
            this.Function = new List<FunctionGraph2D>();
            this.Graph2DAxeSettings = new SettingsSingleGraph2D();
        }

        #region Геттеры и сеттеры

        /// <summary>
        /// Свойство, позволяющее получить или установить значение, содержащее настройки осей
        /// </summary>
        public SettingsSingleGraph2D Graph2DAxeSettings
        {
            get
            {
                return this.graph2DAxeSettings;
            }

            set
            {
                this.graph2DAxeSettings = value;
            }
        }

        /// <summary>
        /// Свойство, позволяющее получить или установить значение, содержащее линии.
        /// </summary>
        public List<FunctionGraph2D> Function
        {
            get
            {
                return this.function;
            }

            // There is no null check here: a null list makes MakeBoundary and GetOrCreateFunction
            // throw on their Count() call.
            set
            {
                this.function = value;
            }
        }
        #endregion

        /// <summary>
        /// Расчет области графиков
        /// </summary>
        public void MakeBoundary()
        {
            if (this.Function.Count() < 1)
            {
                return;
            }

            // The first function's rectangle overwrites any earlier bounds, so each call
            // recomputes them from scratch; writing through out requires PlotBounds to be a field,
            // not a property.
            this.Function[0].GetBoundary(out this.Graph2DAxeSettings.PlotBounds);

            for (int i = 1; i < this.Function.Count(); i++)
            {
                Rect temp;
                this.Function[i].GetBoundary(out temp);
                // Rect is a struct and Union changes it in place; the change sticks because
                // PlotBounds is reached as a field of the settings object, so the rectangle grows
                // to cover every function.
                this.Graph2DAxeSettings.PlotBounds.Union(temp);
            }

            // Если область по оси Y не содержит нуля
            if (Math.Sign(this.Graph2DAxeSettings.PlotBounds.Top) * Math.Sign(this.Graph2DAxeSettings.PlotBounds.Bottom) > 0)
            {
                // Top is the smaller Y and Bottom the larger, so the product above is positive
                // only when the whole range is strictly on one side of zero; a bound exactly at
                // zero gives 0 and skips this step. For ZeroLevel values other than Left and
                // Relative the zero level stays 0.
                double boundaryWidth = 0;

                if (this.Graph2DAxeSettings.ZeroLevel == ZeroLevel.Left)
                {
                    // Left takes ScaleToRelativeValue directly as an absolute Y level, with no
                    // rounding.
                    boundaryWidth = this.Graph2DAxeSettings.ScaleToRelativeValue;
                }
                else if (this.Graph2DAxeSettings.ZeroLevel == ZeroLevel.Relative)
                {
                    // Relative steps from the bound nearest zero toward zero by that fraction of
                    // the height: a range 120..200 with value 0.5 gives 120 − 80·0.5 = 80.
                    boundaryWidth = this.Graph2DAxeSettings.PlotBounds.Height *
                                 this.Graph2DAxeSettings.ScaleToRelativeValue;
                    if (Math.Sign(this.Graph2DAxeSettings.PlotBounds.Top) > 0)
                    {
                        boundaryWidth = this.Graph2DAxeSettings.PlotBounds.Top - boundaryWidth;
                    }
                    else
                    {
                        boundaryWidth = this.Graph2DAxeSettings.PlotBounds.Bottom + boundaryWidth;
                    }

                    // The level is snapped to a power of ten one order below a third of its size:
                    // 80/3 ≈ 26.7 gives exponent 2, reduced to 1, so the step is 10.
                    int degree = SingleDataGraph2D.GetDecimalExponent(Math.Abs(boundaryWidth) / 3);

                    if (degree > 0)
                    {
                        degree--;
                    }

                    double degreeOfTen = Math.Pow(10, degree);

                    if (Math.Sign(this.Graph2DAxeSettings.PlotBounds.Top) > 0)
                    {
                        // Positive ranges round to the nearest step, so 83 becomes 80; negative
                        // ones use Floor, so −83 becomes −90, away from zero.
                        boundaryWidth = Math.Round(boundaryWidth / degreeOfTen) * degreeOfTen;
                    }
                    else
                    {
                        boundaryWidth = Math.Floor(boundaryWidth / degreeOfTen) * degreeOfTen;
                    }
                }

                // The point sits at the left edge's X, so the width is kept and the rectangle only
                // stretches vertically to the zero level.
                this.Graph2DAxeSettings.PlotBounds.Union(new Point(this.Graph2DAxeSettings.PlotBounds.Location.X, boundaryWidth));
                this.Graph2DAxeSettings.SetZeroLevelY(boundaryWidth);
            }
        }

        /// <summary>
        /// Метод рассчитывает отступ снизу и сверху графика
        /// </summary>
        /// <param name="coeffAxe">Коэффициент пространства</param>
        public void CalcBottomTopSpaceY(double coeffAxe)
        {
            // Padding is skipped only when both bounds lie within 1e-8 of zero.
            if (this.Graph2DAxeSettings.PlotBounds.Bottom > 1e-8
                || this.Graph2DAxeSettings.PlotBounds.Top < -1e-8)
            {
                this.Graph2DAxeSettings.SetBottomY(this.Graph2DAxeSettings.PlotBounds.Bottom);
                this.Graph2DAxeSettings.SetTopY(this.Graph2DAxeSettings.PlotBounds.Top);
                double uHeightAxe = 1;
                double bottomTopSpaceAxe = 0.5;
                double offsetAxe = -0.2;
                // axeY defaults to the width; when CommonFunctions.IsSignMatches reports false for
                // the height with tolerance 1e-9, it becomes the width-to-height ratio.
                double axeY = this.Graph2DAxeSettings.PlotBounds.Width;

                if (!CommonFunctions.IsSignMatches(this.Graph2DAxeSettings.PlotBounds.Height, 1e-9))
                {
                    axeY = this.Graph2DAxeSettings.PlotBounds.Width
                        / this.Graph2DAxeSettings.PlotBounds.Height;
                }

                // The shift is coeffAxe·axeY·0.5, e.g. 0.1·2·0.5 = 0.1; it runs before GetYBottom
                // and GetAxeYPosition are read below, so those reads see the shifted state.
                this.Graph2DAxeSettings.moveAllAxeBoundaryY(coeffAxe * axeY * (uHeightAxe - bottomTopSpaceAxe));

                // The branch swaps which bound pairs with the bottom and top space; each space is
                // coeffAxe·axeY·0.8 times that bound's distance from the axis position, e.g.
                // 0.1·2·0.8 = 0.16 per unit.
                if (this.Graph2DAxeSettings.GetYBottom() > 0d)
                {
                    this.Graph2DAxeSettings.SetBottomSpaceY(
                        coeffAxe * axeY
                        * (this.Graph2DAxeSettings.PlotBounds.Top - this.Graph2DAxeSettings.GetAxeYPosition())
                        * (uHeightAxe + offsetAxe));
                    this.Graph2DAxeSettings.SetTopSpaceY(
                         coeffAxe * axeY
                        * (this.Graph2DAxeSettings.PlotBounds.Bottom - this.Graph2DAxeSettings.GetAxeYPosition())
                        * (uHeightAxe + offsetAxe));
                }
                else
                {
                    this.Graph2DAxeSettings.SetBottomSpaceY(
                        coeffAxe * axeY
                        * (this.Graph2DAxeSettings.PlotBounds.Bottom - this.Graph2DAxeSettings.GetAxeYPosition())
                        * (uHeightAxe + offsetAxe));
                    this.Graph2DAxeSettings.SetTopSpaceY(
                        coeffAxe * axeY
                        * (this.Graph2DAxeSettings.PlotBounds.Top - this.Graph2DAxeSettings.GetAxeYPosition())
                        * (uHeightAxe + offsetAxe));
                }
            }
        }

        /// <summary>
        /// Получить разброс коэффициентов в формате int
        /// </summary>
        /// <param name="degree">Разброс не округленный</param>
        /// <returns> Количество порядков</returns>
        internal static int GetDecimalExponent(double degree)
        {
            // Divides by ten until the value is at most 1, so 250 gives 3, exactly 10 gives 1, 11
            // gives 2, and any value at most 1, including zero and negatives, gives 0.
            int numDeg = 0;
            while (degree > 1)
            {
                degree /= 10;
                numDeg++;
            }

            return numDeg;
        }

        /// <summary>
        /// Метод возвращает функцию по индексу
        /// </summary>
        /// <param name="numberFunction">Индекс функции</param>
        /// <returns>Функция по индексу</returns>
        internal FunctionGraph2D GetOrCreateFunction(int numberFunction)
        {
            // Any index at or past the end appends exactly one function and returns it, so index 5
            // on a two-item list creates item 2; a negative index goes to the list indexer, which
            // throws.
            if (numberFunction >= this.Function.Count())
            {
                FunctionGraph2D funcReal = new FunctionGraph2D();
                this.Function.Add(funcReal);
                return funcReal;
            }
            else
            {
                return this.Function[numberFunction];
            }
        }
    }
}
