using AnalysisModel;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using SyneLin.Common;
using PrideZa.Structure.Services.CalculationSettings;
using System.Collections.Generic;
using CI.ProjectData;

namespace PrideZa.Structure.Services
{
  public class CalculationParameters : ICalculationParameters
  {
    /// <summary>
    /// Every model starts as null, and CalculationService creates a fallback model under WorkingDir
    /// for each one that is still null.
    /// </summary>
    public CalculationParameters()
    {
    }

         
    /// <summary>
    /// Used for connection-level CBFEM runs. The frame models hold the linear and NLA frame results
    /// separately.
    /// </summary>
    public IAnalysisModel AnalysisModel { get; set; }
    public IAnalysisModel AnalysisModelFrame { get; set; }
    public IAnalysisModel AnalysisModelFrameNLA { get; set; }
    public IAnalysisModel AnalysisModelImported { get; set; }
    public SolverAnalysisType AnalysisType { get; set; }
    public ICalculationSettings CalculationSettings { get; set; }
    public object Model { get; set; }
    /// <summary>
    /// The root directory for solver output. The Imported, Linear and Nla subfolders are created
    /// beneath it.
    /// </summary>
    public string WorkingDir { get; set; }
            
    public IWsCallback Progress { get; set; }
    public IAppSettings AppSettings { get; set; }

    /// <summary>
    /// The member input's fatigue loads, which 020's calculation creator hands on: no built line
    /// sets or reads them, and what they hold is in no file.
    /// </summary>
    public object FatigueLoads { get; set; }

    /// <summary>
    /// What 020's external check creator hands the check beside the models: the member app's
    /// material (steel or concrete), the program's version, the check's reporter and the
    /// connection the connection app shows. No built line reads them.
    /// </summary>
    public SyneLin.WsLibCssService.MaterialType TypeOfSMemberApplication { get; set; }
    public string Version { get; set; }
    public object Reporter { get; set; }
    public int ConnectionId { get; set; }
  }

  public class RcsCalculationParameters : CalculationParameters, IRcsCalculationParameters
  {
    public RcsCalculationParameters() : base()
    {
    }

    public SyneLin.IIdeaProject IdeaProject { get; set; }
    public GALVENO.Services.Common.IServiceInputParam ServiceInputParam { get; set; }
    
    public GALVENO.Services.Common.ServiceOne.ISystemLengthProvider SystemLengthProvider { get; set; }
    public Results.FemResults FemResults { get; set; }
    public IList<IReinforcedDesignMember> DesignMembers { get; set; }
    public ISubStructure Substructure { get; set; }
    public IContainerStorage Storage { get; set; }
  }
}
