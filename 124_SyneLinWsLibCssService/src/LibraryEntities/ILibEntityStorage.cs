/*
 * Declares the contract for a stored library entity repository: its data, file name, dirty flag
 * and save operations.
 */
using SyneLin.OpenModel;

namespace SyneLin.WsLibCssService.LibraryEntities
{
  public interface ILibEntityStorage
  {
    LibEntityRepositoryData Data { get; }
    string RepositoryFileName { get; set; }
    bool IsDirty { get; set; }

    void SaveAs(string fileName);
    void ExportToFile(string fileName);
    void Save();
  }
}
