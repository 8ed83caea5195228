/*
 * Picks the WPF data template for a reinforcement layer item from three templates and a
 * bent-up-bar flag, all set as properties on the selector. An item of type CssReinfLayerVMDataBase
 * gets the uniform template at once. A CssLongReinfLayerVMData item is routed by its layer Type to
 * the single-bar, uniform or uniform-with-bent-up template. Every other item falls back to the
 * base selector.
 */
using System;
using CI.ConcreteService.Layouts;
using System.Windows.Controls;
using System.Windows;
using GALVENO.UI.ControlLibrary;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    public class CssLongReinfLayerTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// UniformTemplate
        /// </summary>
        public DataTemplate UniformTemplate { get; set; }

        /// <summary>
        /// UniformTemplateInclBentUp
        /// </summary>
        public DataTemplate UniformTemplateInclBentUp { get; set; }
        
        /// <summary>
        /// SingleTemplate
        /// </summary>
        public DataTemplate SingleTemplate { get; set; }

        /// <summary>
        /// Bent up bars available;
        /// </summary>
        public bool? BentUpBarsAvailable { get; set; }

        /// <summary>
        /// SelectTemplate
        /// </summary>
        /// <param name="item">item</param>
        /// <param name="container">container</param>
        /// <returns>template</returns>
        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            // This test runs before the CssLongReinfLayerVMData check, so any item matching
            // CssReinfLayerVMDataBase gets UniformTemplate whatever its Type or the
            // BentUpBarsAvailable value.
            CssReinfLayerVMDataBase reinfLayer = item as CssReinfLayerVMDataBase;
            if (reinfLayer != null)
                return UniformTemplate;
            CssLongReinfLayerVMData uniform = item as CssLongReinfLayerVMData;

            if (uniform != null)
            {
                // Layers on edges, in corners or on a circle edge all share the uniform editor,
                // and BentUpBarsAvailable decides whether it includes bent-up bars.
                if (uniform.Type == ReinfLayerType.Uniform || uniform.Type == ReinfLayerType.UniformBetween2
                    || uniform.Type == ReinfLayerType.LayerOnEdgeInclCover
                    || uniform.Type == ReinfLayerType.BarsInCorners
                    || uniform.Type == ReinfLayerType.NoCornersDistBars
                    || uniform.Type == ReinfLayerType.NoCornerBarsOnDist
                    || uniform.Type == ReinfLayerType.UniformOnCircleEdge
                    )
                {
                    // Null and false both select the plain template, so only an explicit true
                    // shows bent-up editing. For example, a Type of Uniform with
                    // BentUpBarsAvailable never set yields UniformTemplate.
                    if (this.BentUpBarsAvailable == null || this.BentUpBarsAvailable == false)
                        return UniformTemplate;
                    else
                        return this.UniformTemplateInclBentUp;
                }
                else if (uniform.Type == ReinfLayerType.SingleBar || uniform.Type == ReinfLayerType.SingleBarInStirrupCorner)
                    return this.SingleTemplate;
                else if (uniform.Type == ReinfLayerType.UniformSlab || uniform.Type == ReinfLayerType.UniformSlabInclCover
                          || uniform.Type == ReinfLayerType.TwoWaySlab)
                {
                    // Slab layer types follow the same bent-up rule as the edge and corner types.
                    if (this.BentUpBarsAvailable == null || this.BentUpBarsAvailable == false)
                        return UniformTemplate;
                    else
                        return this.UniformTemplateInclBentUp;

                }
                else if (uniform.Type == ReinfLayerType.NonUniformLayer)
                {
                    // Non-uniform layers also use the uniform editor under the same bent-up rule.
                    if (this.BentUpBarsAvailable == null || this.BentUpBarsAvailable == false)
                        return UniformTemplate;
                    else
                        return this.UniformTemplateInclBentUp;
                }
                else if (uniform.Type == ReinfLayerType.LayerOnTrapezoidSheet)
                {
                    // Trapezoid-sheet layers get the plain template even when BentUpBarsAvailable
                    // is true.
                    return UniformTemplate;
                }
            }

            // Items of neither type, and CssLongReinfLayerVMData items whose Type is not listed
            // above, are passed to the base DataTemplateSelector.
            return base.SelectTemplate(item, container);
        }
    }
}
