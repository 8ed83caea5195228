/*
 * Custom pre-design parameters, holding the connection Category to design.
 */
namespace SyneLin.Connections.PDesign
{
  public interface IPDCustomParams
  {
    Category Category { get; set;}
  }
}
