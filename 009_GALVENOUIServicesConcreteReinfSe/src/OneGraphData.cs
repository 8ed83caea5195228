 using CI.Common;
 using CI.GiCL2D;
 using GALVENO.UI.Presentation2D;
 using System.Collections.Generic;
 using System.Linq;
 
 namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
 {
     /// <summary>
     /// Represents a diagram with rebar and concrete stress
     /// </summary>
     public class OneGraphData
     {
         /// <summary>
         /// Initializes a new instance of the <see cref="OneGraphData"/> class.
         /// </summary>
         public OneGraphData()
         {
         }
 
         /// <summary>
         /// Graphic lines for the diagram with rebars and concrete stresses
         /// </summary>
         public IList<Line2D> GraphLines { get; set; }
 
         /// <summary>
         /// Label points for texts showing the forces, placed on the diagram calculated in pixels (graphic)
         /// </summary>
         public IList<InterDiagramLabelPoints> LabelPoints { get; set; }
 
         /// <summary>
         /// Desing force related to this diagram
         /// </summary>
         public InternalForce InternalForces { get; set; }
 
         /// <summary>
         /// Name of the extreme (in case of check section as extreme used distance of concrete compression center from the design force application)
         /// </summary>
         public string ExtremeName { get; set; }
 
         /// <summary>
         /// Name of the type of combination
         /// </summary>
         public string TypeCombiName { get; set; }
 
         /// <summary>
         /// Flag signing that the reinforcemnt design is correct
         /// </summary>
         public bool CheckResult { get; set; }
     }
 }
