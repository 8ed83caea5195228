/*
 * Declares an internal row type that pairs a stirrup number and a vertex number with a 2D centre
 * point, and a presenter that keeps the shear reinforcement passed to its constructor.
 */
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common.HtmlProtocol;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    class HtmlTableStirrupsVertexesVM
    {
        internal int Stirrup { get; set; }
        internal int Vertex { get; set; }
        internal IdaComPoint2D CenterPoint { get; set; }
    }


    public class HtmlTableStirrupsVertexes : HtmlTable
    {
        IList<IOneStirrup> stirrups;
        ICssShearReinf shearReinf;
        /// <summary>
        /// The shear reinforcement is kept as passed, with no null check.
        /// </summary>
        public HtmlTableStirrupsVertexes(ICssShearReinf shearReinf, ResourceDictionary resources) : base(resources)
        {
            this.shearReinf = shearReinf;
        }
    }
}
