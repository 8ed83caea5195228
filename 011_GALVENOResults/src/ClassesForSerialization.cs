/*
 * Plain data holders of double values: eight 2D force and moment components, six deformation
 * components and six node reaction components, with no logic of their own.
 */
namespace GALVENO.Results
{
  using System.Xml.Serialization;


  /// <summary>
  /// XmlSerializer reads and writes this class under the root element named here. The other two
  /// classes fall back to their class names.
  /// </summary>
  [System.Xml.Serialization.XmlRootAttribute(ElementName = "Macro2DInternalForces", IsNullable = false)]
  public class Macro2DInternalForces
  {

    public double Nx { get; set; }


    public double Ny { get; set; }


    public double Nxy { get; set; }


    public double Mx { get; set; }

    public double My { get; set; }

    public double Mxy { get; set; }

    public double Vxz { get; set; }

    public double Vyz { get; set; }
  
  }


  public class Member2DDeformation
  {

    public double Ux { get; set; }

    public double Uy { get; set; }

    public double Uz { get; set; }

    public double Fix { get; set; }

    public double Fiy { get; set; }

    public double Fiz { get; set; }
  }

  public class NodeReactionData
  {
    public double Rx { get; set; }

    public double Ry { get; set; }

    public double Rz { get; set; }

    public double Rmx { get; set; }

    public double Rmy { get; set; }

    public double Rmz { get; set; }
  }
}
