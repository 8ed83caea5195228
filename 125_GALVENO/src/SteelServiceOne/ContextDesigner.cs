/*
 * Builds a plugin context: the constructor passes the plugin name, this assembly's version and a
 * folder path under local application data to XmlFileTable.DoInitialize, and keeps the result in
 * initate. Enable reads an argument collection through reflection into commandLineArguments,
 * derives strings from it, and passes them to a fixed sequence of XmlFileTable calls. Dispose
 * calls PcitureLayout.ClonePane at most once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

using SyneLin.WsBasicTypes;
using PrideZa.Diagnostics;

namespace GALVENO.SteelServiceOne
{
  internal sealed class ContextDesigner : IDisposable
  {
    private bool disposed=false;
    /// <summary>
    /// Enable does its work only when DoInitialize has returned a value other than 1.
    /// </summary>
    private int initate = 1;
    private string obj = null;
    private object commandLineArguments = null;

    /// <summary>
    /// Creates a new context instance.
    /// </summary>
    /// <param name="appName">Name of the plugin</param>
    public ContextDesigner(string appName)
    {
      // TraitsMetadata later takes the first two characters, so a shorter string makes Substring
      // throw there.
      obj = ReferenceOptions.ClonePane(168);
      string planeName = ReferenceOptions.ClonePane(179);
      string activationPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + 
        ReferenceOptions.ClonePane(194) + planeName + ReferenceOptions.ClonePane(207);
      string applicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      initate = XmlFileTable.DoInitialize(appName, applicationVersion, activationPath);
    }

    /// <summary>
    /// Enables the context(registers service method and properties, etc.).
    /// </summary>
    public void Enable()
    {
      // m_isEnabled is set only after every step succeeds, so a call that throws part way leaves
      // it false and the next call repeats all steps.
      if (m_isEnabled)
        return;
      if (initate != 1)
      {
        // Must come first, because GetCommandLineValues and GetRegistrationFeature read
        // commandLineArguments, which stays null until this sets it.
        TraitsMetadata();
        XmlFileTable.DoPhdl_RAIW(GetApplicationInfo(), true);
        XmlFileTable.DoPhdl_RVLIW(GetCommandLineValues(), true);
        XmlFileTable.DoPhdl_RPLIW(GetRegistrationName(), GetRegistrationFeature(), true);
        XmlFileTable.DoPhdl_SDOTFA();
        XmlFileTable.DoPhdl_SAC(1);
        XmlFileTable.DoPhdl_StaCS();
        this.m_isEnabled = true;
      }
    }

    /// <summary>
    /// Type.GetType returns null for an unresolved name, and a missing property also yields null,
    /// so either case ends in a NullReferenceException.
    /// </summary>
    private void TraitsMetadata()
    {
      string typeStart = ReferenceOptions.ClonePane(214);
      string typeSeparator = ReferenceOptions.ClonePane(227);
      List<string> plainRows = new List<string>();
      plainRows.Add(typeSeparator);
      plainRows.Add(typeStart);
      plainRows.Add(obj.Substring(0, 2));
      plainRows.Add(ReferenceOptions.ClonePane(163));
      plainRows.Add(typeSeparator);
      plainRows.Add(ReferenceOptions.ClonePane(236));
      Type sourceType = Type.GetType(string.Concat(plainRows));
      object result = sourceType.GetProperty(
        ReferenceOptions.ClonePane(247), BindingFlags.Public | BindingFlags.Static).GetValue(null);

      PropertyInfo prop = result.GetType().GetProperty(
        ReferenceOptions.ClonePane(264), BindingFlags.Public | BindingFlags.Instance);
      commandLineArguments = prop.GetValue(result);
    }

    private string GetApplicationInfo()
    {
      return string.Empty;
    }

    private string GetCommandLineValues()
    {
      StringBuilder values = new StringBuilder();
      // If the `as` cast yields null, foreach throws.
      foreach (KeyValuePair<int, object> pair in commandLineArguments as ICollection<KeyValuePair<int, object>>)
      {
        // Keeps only keys 860 through 2999. For example, 860 is formatted, while 859 and 3000 are
        // skipped.
        if (pair.Key > 859 && pair.Key < 3000)
          values.Append(string.Format(ReferenceOptions.ClonePane(273), pair.Key, pair.Value));
      }
      return values.ToString();
    }

    private string GetRegistrationName()
    {
      return string.Empty;
    }

    private string GetRegistrationFeature()
    {
      IDictionary<int, object> arguments = commandLineArguments as IDictionary<int, object>;
      object restricted;
      // The cast unboxes, so the stored value must be a boxed uint or it throws. This check runs
      // before the key 860 check, so a nonzero value here decides the result.
      if (arguments.TryGetValue(1040, out restricted) && restricted != null && (uint)restricted != 0)
        return ReferenceOptions.ClonePane(292);

      object importInfo;
      arguments.TryGetValue(868, out importInfo);
      object action;
      arguments.TryGetValue(860, out action);
      // The second result requires key 860 to hold a boxed int 1 and key 868 to be absent or null.
      if (action != null && (int)action == 1 && importInfo == null)
        return ReferenceOptions.ClonePane(297);

      return string.Empty;
    }

    public void Dispose() {
       Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      // The disposed flag stops PcitureLayout.ClonePane from running again on repeated Dispose
      // calls.
      if (disposed) return;
      if (disposing) {
        PcitureLayout.ClonePane();
      }
      disposed = true;
    }

    bool m_isEnabled=false;
  }
}
