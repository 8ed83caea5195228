/*
 * Imports a structural model from streams into a project file through a static import service,
 * then serves that file and report and archive files whose names are built from the file's path.
 * The static constructor runs once: it installs an assembly resolver that probes this assembly's
 * folder and, only when no shared dependency container exists yet, builds and fills one and
 * creates a temp working directory. Each instance keeps two pieces of state, the current project
 * path and the cached report text, and most getters first require that path to name an existing
 * file. When an output file is missing, a getter launches the viewer for the project and checks
 * again. Dispose deletes this project's temp files from the working directory.
 */
using Unity;

namespace PrideZa.BIMLink 
{
public class BIMLinkIDEA : System.IDisposable
{
/// <summary>
/// One logger shared by every instance and by the static assembly resolver.
/// </summary>
static PrideZa.Diagnostics.IIdeaLogger s_logger;
/// <summary>
/// Set only when the static constructor builds the container; if a container already existed it
/// stays null.
/// </summary>
internal static readonly string WorkingDirectory;
/// <summary>
/// Folder of the executing assembly, where the resolver looks for missing assemblies.
/// </summary>
static readonly string s_TEMP;
/// <summary>
/// Guards Dispose so cleanup runs at most once.
/// </summary>
bool m_disposed = false;
/// <summary>
/// Path of the current project file; report and archive names are derived from it, and
/// IsConnectionProject requires it to exist on disk.
/// </summary>
public string TempFileFullName{get; set;}
/// <summary>
/// Cached report text; a non-empty value is what IsProjectCalculated treats as calculated.
/// </summary>
public string TempConCheckResultsString{get; set;}
/// <summary>
/// An exception here is logged and rethrown, so the type fails to initialise and every later use of
/// it throws.
/// </summary>
static BIMLinkIDEA()
{
s_logger=PrideZa.Diagnostics.IdeaLogger.GetIdeaLogger("BIMLinkIDEA");
using (System.IDisposable scope=PrideZa.Diagnostics.IdeaLogger.NewTraceScope(string.Empty))
{
    try
    {
        s_logger.LogDebug("Setting resolve handler");
        s_TEMP=System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        s_logger.LogDebug("Assembly directory: " + s_TEMP);
        // Registered before the loads and resolves below, so assemblies they need that normal
        // probing misses are looked up in s_TEMP.
        System.AppDomain.CurrentDomain.AssemblyResolve+=new System.ResolveEventHandler(MyResolveAssembly);
        // Setup happens only once per process; if another component already set the container, all
        // of it is skipped, including creating WorkingDirectory.
        if(SyneLin.Common.ContainerHolder.Container==null)
        {
            // Loaded explicitly from the assembly folder before any type is resolved from the
            // container.
            System.Reflection.Assembly preloadedAssembly=System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),"Dependency.dll"));
            SyneLin.Common.ContainerHolder.Container=new Unity.UnityContainer();
            Unity.IUnityContainer container=SyneLin.Common.ContainerHolder.Container;
            SyneLin.Common.UnitsProvider unit=new SyneLin.Common.UnitsProvider();
            container.RegisterInstance<SyneLin.Common.IUnitsProvider>(unit);
// fastener lib
            SyneLin.WsLibCssService.FastenerLibFactory fastLibFact=container.Resolve<SyneLin.WsLibCssService.FastenerLibFactory>(new Unity.Resolution.ResolverOverride[]{});
            container.RegisterInstance<SyneLin.WsLibCssService.FastenerLibFactory>(fastLibFact);
            // The default storage type is set before the manager for that same type is requested.
            SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType=SyneLin.MprlModel.StorageManager.StorageType.CSM;
            SyneLin.MPRL.IMprlManager mprl=SyneLin.MprlService.IdeaMprlManager.GetManager(SyneLin.MprlModel.StorageManager.StorageType.CSM);
            container.RegisterInstance<SyneLin.MPRL.IMprlManager>(mprl);
            SyneLin.MprlModel.StorageManager.StorageManager.SetConnectionString(SyneLin.MprlModel.StorageManager.StorageType.CSM,null);
            // Becomes %TEMP%\BIMLink. CreateDirectory would also succeed if the folder already
            // existed.
            WorkingDirectory=System.IO.Path.Combine(System.IO.Path.GetTempPath(),"BIMLink");
            if(System.IO.Directory.Exists(WorkingDirectory) == false)
            {
                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(WorkingDirectory);
            }
        }
    }
    catch (System.Exception e)
    {
        s_logger.LogError("Error in static constructor of BIMLink",e);
        throw;
    }
}
}
public void CalculateIdeaConnection(string conProjFileName,SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings)
{
App.BimImportService.LaunchViewerForFile(conProjFileName,importSettings,string.Empty);
}
/// <summary>
/// Imports and saves a project, then caches its report text. Any earlier project's report is
/// deleted first, so the report of the previous run is not read again later.
/// </summary>
public void RunHiddenAnalysis(System.IO.Stream iomStream,System.IO.Stream resultsStream,System.IO.Stream existingConProjStream,System.IO.Stream requiredTemplateStream,System.IO.Stream importSettingsStream,bool closeInputStreams)
{
s_logger.LogDebug(string.Empty);
try
{
    string oldCchFile=string.Empty;
    if(System.String.IsNullOrEmpty(this.TempFileFullName)==false)
    {
        // Only builds the path from the old project name; for C:\w\a.ideaCon it gives
        // C:\w\aConCheckReport.xml.
        oldCchFile=copyTempConCheckResultFile();
        if(System.IO.File.Exists(oldCchFile))
        {
// delete old check results
            System.IO.File.Delete(oldCchFile);
        }
    }
    SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings=App.BimImportService.LoadImportSettings(importSettingsStream,closeInputStreams);
    // Cleared before importing, so a failed or empty import leaves no earlier results cached.
    this.TempConCheckResultsString=string.Empty;
    this.TempFileFullName=App.BimImportService.ImportStreamsAndSave(iomStream,resultsStream,existingConProjStream,requiredTemplateStream,importSettings,closeInputStreams);
    // An empty path means nothing was saved; the cache stays empty and the old path is replaced by
    // the empty value.
    if(System.String.IsNullOrEmpty(this.TempFileFullName))
    {
        return;
    }
    // Loads the new project's report, if the import produced one, into TempConCheckResultsString.
    cleanupDeleteLater();
}
catch (System.Exception ex)
{
    // Only the message is logged before the exception is passed on to the caller.
    s_logger.LogError(ex.Message,null);
    throw ex;
}
}
public void GenerateSourceConnectionData(System.Action<SyneLin.OpenModel.Message.IIOMSettings,SyneLin.OpenModel.Message.IDEAProgress> myCreateIOM,SyneLin.OpenModel.Connection.IdeaConImportSettings IdeaConImportSettings,SyneLin.OpenModel.Message.IDEAProgress IDEAProgress)
{
s_logger.LogDebug(string.Empty);
App.BimImportService.RunWizardImport(myCreateIOM,IdeaConImportSettings,IDEAProgress);
}
/// <summary>
/// nameOfFile is passed by reference so the service can hand a file name back through it.
/// </summary>
public void OpenIdeaConnectionWithName(System.Action<SyneLin.OpenModel.Message.IIOMSettings,SyneLin.OpenModel.Message.IDEAProgress> myCreateIOM,SyneLin.OpenModel.Connection.IdeaConImportSettings IdeaConImportSettings,SyneLin.OpenModel.Message.IDEAProgress IDEAProgress,SyneLin.IIdeaProject structureService,int selectedConnection,ref string nameOfFile)
{
s_logger.LogDebug(string.Empty);
App.BimImportService.ImportModelToProject(myCreateIOM,IdeaConImportSettings,IDEAProgress,structureService,selectedConnection,ref nameOfFile);
}
public void OpenIdeaConnectionInternal(SyneLin.OpenModel.Connection.IdeaConImportSettings IdeaConImportSettings,SyneLin.OpenModel.Message.IDEAProgress IDEAProgress,SyneLin.IIdeaProject structureService,int currentConn,ref string nameOfFile)
{
s_logger.LogDebug(string.Empty);
App.BimImportService.ImportModelPart(IdeaConImportSettings,IDEAProgress,structureService,currentConn,ref nameOfFile);
}
/// <summary>
/// Same import inputs as RunHiddenAnalysis, but it neither deletes an old report nor reads a new
/// one, so the cache stays empty until a report is produced through GetCheckResultsFilename.
/// </summary>
public void OpenIdeaConnectionIDEA(System.IO.Stream iomStream,System.IO.Stream resultsStream,System.IO.Stream existingConProjStream,System.IO.Stream requiredTemplateStream,System.IO.Stream importSettingsStream,bool closeInputStreams)
{
s_logger.LogDebug(string.Empty);
SyneLin.OpenModel.Connection.IdeaConImportSettings importSettings=App.BimImportService.LoadImportSettings(importSettingsStream,closeInputStreams);
this.TempConCheckResultsString=string.Empty;
this.TempFileFullName=App.BimImportService.ImportFromStreams(iomStream,resultsStream,existingConProjStream,requiredTemplateStream,importSettings,closeInputStreams);
}
public void OpenIdeaSMemberInternal(SyneLin.OpenModel.Connection.IdeaSMemberImportSettings IdeaSMemberImportSettings,SyneLin.OpenModel.Message.IDEAProgress IDEAProgress,SyneLin.IIdeaProject structureService,int currentMember,ref string nameOfFile)
{
s_logger.LogDebug(string.Empty);
App.BimImportService.ImportMemberPart(IdeaSMemberImportSettings,IDEAProgress,structureService,currentMember,ref nameOfFile);
}
/// <summary>
/// Copies the whole project file into outStream, starting at outStream's current position;
/// outStream is left open.
/// </summary>
public void WriteProjectData(System.IO.Stream outStream)
{
if(IsConnectionProject()==false)
{
    string msg="Project is not calculated yet";
    s_logger.LogError(msg,null);
    throw new System.InvalidOperationException(msg);
}
try
{
    System.IO.FileStream fs=new System.IO.FileStream(this.TempFileFullName,System.IO.FileMode.Open,System.IO.FileAccess.Read);
    try
    {
        fs.CopyTo(outStream);
        fs.Close();
    }
    finally
    {
        if(fs != null)
        {
            (fs as System.IDisposable).Dispose();
        }
    }
}
catch (System.Exception ex)
{
    s_logger.LogError(ex.Message,null);
    throw ex;
}
}
/// <summary>
/// Has no project check: an unset or missing path makes File.ReadAllBytes throw.
/// </summary>
public byte[] GetIdeaConnectionProject()
{
return System.IO.File.ReadAllBytes(this.TempFileFullName);
}
/// <summary>
/// Returns false when no report exists even after the viewer has run. It still throws
/// InvalidOperationException when there is no project.
/// </summary>
public bool WriteConCheckResults(System.IO.Stream outStream)
{
string cchFile=GetCheckResultsFilename();
if(System.String.IsNullOrEmpty(cchFile))
{
    return false;
}
try
{
    System.IO.FileStream fs=new System.IO.FileStream(cchFile,System.IO.FileMode.Open,System.IO.FileAccess.Read);
    try
    {
        fs.CopyTo(outStream);
        fs.Close();
    }
    finally
    {
        if(fs != null)
        {
            (fs as System.IDisposable).Dispose();
        }
    }
}
catch (System.Exception ex)
{
    s_logger.LogError(ex.Message,null);
    throw ex;
}
return true;
}
/// <summary>
/// Same pattern as WriteConCheckResults, applied to the protocol archive file.
/// </summary>
public bool WriteProtocolArchive(System.IO.Stream outStream)
{
string protocolArchive=GetProtocolArchive();
if(System.String.IsNullOrEmpty(protocolArchive))
{
    return false;
}
try
{
    System.IO.FileStream fs=new System.IO.FileStream(protocolArchive,System.IO.FileMode.Open,System.IO.FileAccess.Read);
    try
    {
        fs.CopyTo(outStream);
        fs.Close();
    }
    finally
    {
        if(fs != null)
        {
            (fs as System.IDisposable).Dispose();
        }
    }
}
catch (System.Exception ex)
{
    s_logger.LogError(ex.Message,null);
    throw ex;
}
return true;
}
/// <summary>
/// Same pattern, applied to the FEA results archive file.
/// </summary>
public bool WriteFEAResultsArchive(System.IO.Stream outStream)
{
string feaResultsArchive=GetFEAResultsArchive();
if(System.String.IsNullOrEmpty(feaResultsArchive))
{
    return false;
}
try
{
    System.IO.FileStream fs=new System.IO.FileStream(feaResultsArchive,System.IO.FileMode.Open,System.IO.FileAccess.Read);
    try
    {
        fs.CopyTo(outStream);
        fs.Close();
    }
    finally
    {
        if(fs != null)
        {
            (fs as System.IDisposable).Dispose();
        }
    }
}
catch (System.Exception ex)
{
    s_logger.LogError(ex.Message,null);
    throw ex;
}
return true;
}
/// <summary>
/// Returns the cached report text. When that text is empty, it first asks for the report file,
/// which can launch the viewer and fill the cache.
/// </summary>
public string GetResultsData()
{
if(IsConnectionProject()==false)
{
    string msg="Project is not calculated yet";
    s_logger.LogError(msg,null);
    throw new System.InvalidOperationException(msg);
}
if(IsProjectCalculated())
{
    return this.TempConCheckResultsString;
}
// Only called for its side effect. The cache is refreshed only when the report had to be produced
// here; if the report file already existed, the empty cache is returned as it is.
string cchFile=GetCheckResultsFilename();
return this.TempConCheckResultsString;
}
/// <summary>
/// Replaces the current project path with fileName and always launches the viewer. For fileName
/// C:\w\p.ideaCon and testedProjectFile D:\t\case.xml, it copies C:\w\pConnectionProject.IdeaCon
/// over D:\t\case.ideaCon and returns that path.
/// </summary>
public string GetConInputProjectTestFilename(string fileName,string testedProjectFile)
{
this.TempFileFullName=fileName;
if(IsConnectionProject()==false)
{
    string msg="Project is not calculated yet";
    s_logger.LogError(msg,null);
    throw new System.InvalidOperationException(msg);
}
string tempTestConInputFilePath=copyTempTestConInputFile();
App.BimImportService.LaunchViewerForFile(this.TempFileFullName,null,string.Empty);
if(System.IO.File.Exists(tempTestConInputFilePath))
{
    string result=System.IO.Path.ChangeExtension(testedProjectFile,".ideaCon");
    // This is a plain string comparison; it avoids copying a file onto itself, which File.Copy
    // rejects with an exception.
    if(tempTestConInputFilePath != result)
    {
        System.IO.File.Copy(tempTestConInputFilePath,result,true);
    }
    return result;
}
return null;
}
/// <summary>
/// Returns the path of the report file, or null. If the report is missing, the viewer is run and
/// the cache is reloaded before the second check.
/// </summary>
public string GetCheckResultsFilename()
{
if(IsConnectionProject()==false)
{
    string msg="Project is not calculated yet";
    s_logger.LogError(msg,null);
    throw new System.InvalidOperationException(msg);
}
string cchFile=copyTempConCheckResultFile();
if(System.IO.File.Exists(cchFile)==false)
{
    App.BimImportService.LaunchViewerForFile(this.TempFileFullName,null,string.Empty);
    cleanupDeleteLater();
}
if(System.IO.File.Exists(cchFile))
{
    return cchFile;
}
return null;
}
public string GetProtocolArchive()
{
if(IsConnectionProject()==false)
{
    string msg="Project is not calculated yet";
    s_logger.LogError(msg,null);
    throw new System.InvalidOperationException(msg);
}
// ChangeExtension inserts a dot, so C:\w\p.ideaCon becomes C:\w\p.ProtocolArchive.cmd.
string file=System.IO.Path.ChangeExtension(this.TempFileFullName,"ProtocolArchive.cmd");
if(System.IO.File.Exists(file)==false)
{
    App.BimImportService.LaunchViewerForFile(this.TempFileFullName,null,string.Empty);
}
if(System.IO.File.Exists(file))
{
    return file;
}
return null;
}
/// <summary>
/// Works like GetProtocolArchive, but first replaces the current project path; the cached report
/// text is left unchanged.
/// </summary>
public string GetProtocolArchiveForProject(string fileName)
{
this.TempFileFullName=fileName;
if(IsConnectionProject()==false)
{
    string msg="Project is not calculated yet";
    s_logger.LogError(msg,null);
    throw new System.InvalidOperationException(msg);
}
string file=System.IO.Path.ChangeExtension(this.TempFileFullName,"ProtocolArchive.cmd");
if(System.IO.File.Exists(file)==false)
{
    App.BimImportService.LaunchViewerForFile(this.TempFileFullName,null,string.Empty);
}
if(System.IO.File.Exists(file))
{
    return file;
}
return null;
}
public string GetFEAResultsArchive()
{
if(IsConnectionProject()==false)
{
    string msg="Project is not calculated yet";
    s_logger.LogError(msg,null);
    throw new System.InvalidOperationException(msg);
}
// This is plain concatenation, unlike the protocol archive name: C:\w\p.ideaCon becomes
// C:\w\p.ideaConFEAResultsArchive.cmd.
string file=this.TempFileFullName + "FEAResultsArchive.cmd";
if(System.IO.File.Exists(file)==false)
{
    App.BimImportService.LaunchViewerForFile(this.TempFileFullName,null,string.Empty);
    cleanupDeleteLater();
}
if(System.IO.File.Exists(file))
{
    return file;
}
return null;
}
public bool IsConnectionProject()
{
return ((System.String.IsNullOrEmpty(this.TempFileFullName)==false) && (System.IO.File.Exists(this.TempFileFullName)));
}
public bool IsProjectCalculated()
{
return (System.String.IsNullOrEmpty(this.TempConCheckResultsString)==false);
}
internal void OnFileChanged(System.IO.FileSystemEventArgs ev)
{
}
public void Dispose()
{
Dispose(true);
System.GC.SuppressFinalize(this);
}
/// <summary>
/// m_disposed is set even when cleanup fails, and exceptions are swallowed so that Dispose never
/// throws.
/// </summary>
private void Dispose(bool disposing)
{
if(! m_disposed)
{
    if(disposing)
    {
        try
        {
            if(this.IsConnectionProject())
            {
                // Only files in WorkingDirectory are matched, by project name plus "temp"; for
                // p.ideaCon the pattern is ptemp*.*. The project file itself is not deleted.
                foreach (string tempFile2Destroy2 in System.IO.Directory.GetFiles(WorkingDirectory,System.IO.Path.GetFileNameWithoutExtension(this.TempFileFullName) + "temp*.*"))
                {
                    System.IO.File.Delete(tempFile2Destroy2);
                }
                // Both fields are cleared only when a project existed, so that afterwards
                // IsConnectionProject and IsProjectCalculated return false.
                this.TempFileFullName=null;
                this.TempConCheckResultsString=null;
            }
        }
        catch (System.Exception)
        {
        }
    }
    m_disposed=true;
}
}
static System.Reflection.Assembly MyResolveAssembly(object sender,System.ResolveEventArgs args)
{
try
{
    s_logger.LogDebug("MyResolveAssembly: " + args.Name);
    System.Reflection.AssemblyName assName=new System.Reflection.AssemblyName(args.Name);
    string path=System.IO.Path.Combine(s_TEMP,assName.Name + ".dll");
    if(System.IO.File.Exists(path))
    {
        s_logger.LogDebug("MyResolveAssembly: " + args.Name + " loaded from " + path);
        return System.Reflection.Assembly.LoadFrom(path);
    }
    s_logger.LogWarning("MyResolveAssembly: " + args.Name + " failed to load from " + path);
}
catch (System.Exception e)
{
    s_logger.LogError("MyResolveAssembly: for " + args.Name,e);
}
return null;
}
/// <summary>
/// Only builds the path and touches no file: C:\w\p.ideaCon gives C:\w\pConnectionProject.IdeaCon.
/// </summary>
string copyTempTestConInputFile()
{
string tmpDir=System.IO.Path.GetDirectoryName(this.TempFileFullName);
string confile=System.IO.Path.GetFileNameWithoutExtension(this.TempFileFullName) + "ConnectionProject.IdeaCon";
return System.IO.Path.Combine(tmpDir,confile);
}
/// <summary>
/// Only builds the path of the report file next to the project.
/// </summary>
string copyTempConCheckResultFile()
{
string tmpDir=System.IO.Path.GetDirectoryName(this.TempFileFullName);
string cchFile=System.IO.Path.GetFileNameWithoutExtension(this.TempFileFullName) + "ConCheckReport.xml";
return System.IO.Path.Combine(tmpDir,cchFile);
}
/// <summary>
/// Reads the report as UTF-8 into the cache, or sets the cache to empty when no report file exists.
/// </summary>
void cleanupDeleteLater()
{
string cchFile=copyTempConCheckResultFile();
if(System.IO.File.Exists(cchFile))
{
    this.TempConCheckResultsString=System.IO.File.ReadAllText(cchFile,System.Text.Encoding.UTF8);
    return;
}
this.TempConCheckResultsString=string.Empty;
}
/// <summary>
/// Overload that takes node and beam selections as integer lists.
/// </summary>
public void TestConnection(System.Action<SyneLin.OpenModel.Message.IIOMSettings,SyneLin.OpenModel.Message.IDEAProgress> myCreateIOM,SyneLin.IIdeaProject ideaProject,string countryCode,System.Collections.Generic.List<int> selNodes,System.Collections.Generic.List<int> selBeams,System.Collections.Generic.List<int> mergBeams,string destnationtestFile,ref string testFile)
{
App.BimImportService.ImportByIndexLists(myCreateIOM,ideaProject,countryCode,selNodes,selBeams,mergBeams,destnationtestFile,ref testFile);
}
/// <summary>
/// Overload that takes the same selections as string lists and forwards to the same service method.
/// </summary>
public void TestConnection(System.Action<SyneLin.OpenModel.Message.IIOMSettings,SyneLin.OpenModel.Message.IDEAProgress> myCreateIOM,SyneLin.IIdeaProject ideaProject,string countryCode,System.Collections.Generic.List<string> selNodes,System.Collections.Generic.List<string> selBeams,System.Collections.Generic.List<string> mergBeams,string destnationtestFile,ref string testFile)
{
App.BimImportService.ImportByIndexLists(myCreateIOM,ideaProject,countryCode,selNodes,selBeams,mergBeams,destnationtestFile,ref testFile);
}
}
}
