namespace GALVENO.UI.Services.Nonconformities
{
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using GALVENO.ServiceTypes;
  using Microsoft.Win32;
  using Properties;
  using GALVENO.UI.Services.Properties;

  /// <summary>
  /// ViewModel for the inconsistent combinations check UI.
  /// </summary>
  public class CombinationCheckVM
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CombinationCheckVM"/> class.
    /// </summary>
    /// <param name="infos">The list of infos about inconsistent combis.</param>
    public CombinationCheckVM(IList<CombiInconsistenceLcInfo> infos)
    {
      this.Lines = new List<CombiCheckLine>();
      // A null infos list is not checked and fails here; each info yields exactly one row.
      foreach (var info in infos)
      {
        // The row name takes the form "Name [Stage]", e.g. "C1 [Stage 2]".
        string combi = string.Format("{0} [{1}]", info.CombiName, info.StageName);
        string missing = string.Empty;
        // Load case names are joined with ", "; an empty list leaves an empty string, which
        // SaveToFile writes as " - ".
        foreach (string m in info.MissingLcs)
        {
          if (string.IsNullOrEmpty(missing))
          {
            missing = m;
          }
          else
          {
            missing = string.Format("{0}, {1}", missing, m);
          }
        }

        string moreover = string.Empty;
        foreach (string m in info.MoreoverLcs)
        {
          if (string.IsNullOrEmpty(moreover))
          {
            moreover = m;
          }
          else
          {
            moreover = string.Format("{0}, {1}", moreover, m);
          }
        }

        CombiCheckLine line = new CombiCheckLine(combi, missing, moreover);
        Lines.Add(line);
      }
    }

    /// <summary>
    /// Gets or sets the list of lines.
    /// </summary>
    public IList<CombiCheckLine> Lines { get; set; }

    /// <summary>
    /// Saves the problem list to file.
    /// </summary>
    public void SaveToFile()
    {
      if (this.Lines.Count < 1)
      {
        return;
      }

      SaveFileDialog sfd = new SaveFileDialog();
      sfd.Filter = Resources.ImportNonconformitiesFilter;
      sfd.Title = Resources.ImportNonconformities;
      string content;
      if (sfd.ShowDialog() != true)
      {
        return;
      }

      content = string.Empty;
      foreach (CombiCheckLine line in this.Lines)
      {
        // Fields are separated by "|", and an empty missing or extra list is written as " - " so
        // every row keeps three columns.
        content += line.Name + "|" + (string.IsNullOrEmpty(line.Missing) ? " - " : line.Missing) + "|" + (string.IsNullOrEmpty(line.Moreover) ? " - " : line.Moreover) + "\r\n";
      }

      System.IO.File.WriteAllText(sfd.FileName, content);
    }
  }
}
