/*
 * Gives a command one read-write data object of reference type.
 */
namespace SyneLin.Connections
{
  public interface ICommandData<T> where T : class
  {
    /// <summary>
    /// Can hold null, since T must be a reference type.
    /// </summary>
    T MyData { get; set; }
  }
}
