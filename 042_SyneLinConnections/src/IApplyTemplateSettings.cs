namespace SyneLin.Connections
{
  /// <summary>
  /// Scripts that the connection builder adds when it applies a template: a general script and a
  /// beam segment script appended to the template, and the scripts given to its added members and
  /// bolt reinforcements unless the template's own scripts are kept.
  /// </summary>
  public interface IApplyTemplateSettings
  {
    string GeneralScript { get; }

    string BeamSegmentScript { get; }

    string AddedMemberScript { get; }

    string BoltReinforcementScript { get; }

    bool KeepOriginalScripts { get; }
  }
}
