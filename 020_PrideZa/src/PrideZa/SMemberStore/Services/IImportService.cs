/*
 * Declares one operation that builds a project from a given project file name.
 */
using SyneLin;

namespace PrideZa.SMemberStore.Services;

public interface IImportService 
{
    public IIdeaProject Import(string projectFileName);
}
