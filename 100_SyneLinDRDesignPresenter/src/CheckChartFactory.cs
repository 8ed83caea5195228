/*
 * Builds a cartesian chart model for a checklist diagram from a ResultChartData. The items from
 * copt1() are split by SubCaseType into Min, Mid and Max runs. Each run is drawn as a line plus a
 * step area at its last value, and each later run starts from the previous run's last point.
 * Annotation lines then mark the largest and possibly the smallest ResultValue. The axes get the
 * unit caption, and the horizontal axis position is picked from a sign test over all values.
 */
using SyneLin.Controls.CartesianChart;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace SyneLin.DRDesignPresenter
{
    /// <summary>
    /// 체크리스트용 차트
    /// </summary>
    public static class CheckChartFactory
    {
        public static CartesianChartModel CreateLoadDeformationCurvesDiagram(ResultChartData resultData)
        {
            var builder = new CartesianChartModelBuilder();
            IValueConverter converter = resultData.UnitDivision();
            // The unit shown in labels is whatever the converter returns for 1.0; without a
            // converter it stays null and formats as empty text.
            object unit = converter is null ? null : converter.Convert(1.0, typeof(double), null, null);
            builder.TitleFromResource(string.Format(nameof(RelayDesignProdomain.CalcResult_6Title), resultData.Title, unit), null);
            var defaultAnnotationSetting = LineAnnotationSetting.Init()
                .OrientationSetting(LineAnnotationSetting.OrientationEnum.Horizontal,0.75)
                .VerticalAlign(VerticalAlignment.Bottom)
                .HorizontalAlign(HorizontalAlignment.Center);

            var serieCountN = 0;
            var points = new List<IChartPoint>();
            if (resultData.copt1().Any(x => x.CaseType == SubCaseType.Min))
            {
                // Only the Min run starts at the origin, so its line rises from (0,0).
                points.Add(new ChartPoint(0, 0));
                foreach (var item in resultData.copt1().Where(x => x.CaseType == SubCaseType.Min))
                {
                    points.Add(new ChartPoint(item.DisplayResultValue, item.ResultValue));
                }
                // The step area sits at the run's final Y, and its label uses Y*100, so a final
                // 0.35 reads 35.
                builder.AddStepAreaSerie(string.Format(nameof(RelayDesignProdomain.CalcResult_11Title), points.Last().Y * 100), points.Last().Y, defaultAnnotationSetting);
                builder.AddLineSerie(points, LineSerieSetting.Init(2, PresenterResources.Chart_Color_BasicLine), null);
                serieCountN++;
            }
            var points2 = new List<IChartPoint>();
            if (resultData.copt1().Any(x=> x.CaseType == SubCaseType.Mid))
            {
                // Starting from the Min run's last point joins the two lines; with no Min run,
                // points is empty and the Mid line starts at its own first item.
                var lastPoint = points.LastOrDefault();
                if (lastPoint is not null)
                {
                    points2.Add(lastPoint);
                }
                foreach (var item in resultData.copt1().Where(x=> x.CaseType == SubCaseType.Mid))
                {
                    // X is shifted by the number of runs already drawn: with a Min run, an item
                    // with DisplayResultValue 0.5 is placed at 1.5.
                    points2.Add(new ChartPoint(item.DisplayResultValue+ serieCountN, item.ResultValue));
                }
                builder.AddStepAreaSerie(string.Format(nameof(RelayDesignProdomain.CalcResult_12Title), points2.Last().Y * 100), points2.Last().Y, defaultAnnotationSetting);
                builder.AddLineSerie(points2, LineSerieSetting.Init(2, PresenterResources.Chart_Color_BasicLine), string.Empty);
                serieCountN++;
            }
            var points3 = new List<IChartPoint>();
            if (resultData.copt1().Any(x => x.CaseType == SubCaseType.Max))
            {
                // Only the Mid run's last point is reused, so when Mid is absent the Max line does
                // not join the Min line.
                var lastPoint = points2.LastOrDefault();
                if (lastPoint is not null)
                {
                    points3.Add(lastPoint);
                }
                foreach (var item in resultData.copt1().Where(x => x.CaseType == SubCaseType.Max))
                {
                    // The shift is 2 when both Min and Mid were drawn, 1 when only one was, and 0
                    // when neither was.
                    points3.Add(new ChartPoint(item.DisplayResultValue + serieCountN, item.ResultValue));
                }
                builder.AddStepAreaSerie(string.Format(nameof(RelayDesignProdomain.CalcResult_13Title), points3.Last().Y * 100), points3.Last().Y, defaultAnnotationSetting);
                builder.AddLineSerie(points3, LineSerieSetting.Init(2, PresenterResources.Chart_Color_BasicLine), string.Empty);
            }        
           
            //축설정
            var horizontalAnnotationSetting = LineAnnotationSetting.Init()
                .OrientationSetting(LineAnnotationSetting.OrientationEnum.Vertical, 0.75)
                .HorizontalAlign(HorizontalAlignment.Right);
            // Max and Min throw on an empty sequence, so copt1() must return at least one item
            // here even if no run was drawn.
            var xMax = resultData.copt1().Max(x => x.ResultValue);
            var xMin = resultData.copt1().Min(x => x.ResultValue);
            builder.AddHorizontalAnnotation(string.Format(nameof(RelayDesignProdomain.CheckList_7Max), xMax, unit), xMax, horizontalAnnotationSetting);
            // The minimum gets its own annotation only when this DoubleCompare test passes.
            if (SivLibrary.Shared.DRLoadLib.DoubleCompare(xMin, 1e-8, 1e-10))
            {
                builder.AddHorizontalAnnotation(string.Format(nameof(RelayDesignProdomain.CalcResult_6Title), xMin, unit), xMin, horizontalAnnotationSetting);
            }
            // Both flags apply the same test against 0 with tolerance 1e-6, once over every item
            // and once over any item.
            bool allNegative = resultData.copt1().All(x => SivLibrary.Shared.DRLoadLib.DoubleCompare(x.ResultValue, 0, 1e-6));
            bool includesZero = resultData.copt1().Any(x => SivLibrary.Shared.DRLoadLib.DoubleCompare(x.ResultValue, 0, 1e-6));

            var unitConverter = resultData.UnitDivision();
            // The caption is the text after the last dot of the converter's ToString(), so
            // Ns.Sub.Name gives Name; it is null without a converter.
            var unitCap = unitConverter?.ToString().Split('.').LastOrDefault();

            var yAxisSet = AxisSetting.InitY();
            yAxisSet.AxisType = AxisSetting.AxisTypeEnum.Value;

            var yAxisSet2 = AxisSetting.InitY();
            yAxisSet2.AxisType = AxisSetting.AxisTypeEnum.Value;
            yAxisSet2.Title = unitCap;

            builder.AddVerticalAxis(string.Empty, yAxisSet2, HorizontalAlignment.Left, true);
            // The horizontal axis goes to the top when every value passes the test, to the centre
            // when only some do, and otherwise to the bottom.
            if (allNegative)
            {
                builder.AddHorizontalAxis(string.Empty, yAxisSet, VerticalAlignment.Top);
            }
            else if (includesZero)
            {
                builder.AddHorizontalAxis(string.Empty, yAxisSet, VerticalAlignment.Center);
            }
            else
            {
                builder.AddHorizontalAxis(string.Empty, yAxisSet, VerticalAlignment.Bottom);
            }
            return builder.Build();
        }
    }
}
