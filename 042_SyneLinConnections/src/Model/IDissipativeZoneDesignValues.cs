namespace SyneLin.Connections.Model
{
  public interface IDissipativeZoneDesignValues
  {
  }
}
