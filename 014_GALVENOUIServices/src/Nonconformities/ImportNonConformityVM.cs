namespace GALVENO.UI.Services.Nonconformities
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using GALVENO.Services.NonConformity;
  using Microsoft.Win32;
  using Properties;
  using GALVENO.UI.Services.Properties;

  /// <summary>
  /// ViewModel for the import nonconformities UI.
  /// </summary>
  public class ImportNonConformityVM
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImportNonConformityVM"/> class.
    /// </summary>
    /// <param name="issues">All nonconformity problems for the current item assembly.</param>
    /// <param name="ignoreList">The import issues which shouldn't be shown - are imported.</param>
    public ImportNonConformityVM(IList<INonConformityIssue> issues, IList<System.Guid> ignoreList)
    {
      // The list is created before filling so it is never null, even when issues is null and
      // nothing is added.
      this.Nonconformities = new List<ImportNonconformityLine>();
      FillList(issues, ignoreList);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportNonConformityVM"/> class.
    /// </summary>
    /// <param name="issuesList">The list of IssueDefinitions for all stages.</param>
    /// <param name="ignoreList">The import issues which shouldn't be shown - are imported.</param>
    public ImportNonConformityVM(IList<INonConformityIssues> issuesList, IList<System.Guid> ignoreList)
    {
      this.Nonconformities = new List<ImportNonconformityLine>();
      // A null stage list leaves the list empty; a null issue list inside one stage is skipped by
      // FillList, while a null stage entry is not checked.
      if (issuesList != null)
      {
        foreach (INonConformityIssues issueDefiniton in issuesList)
        {
          FillList(issueDefiniton.NonConformity, ignoreList);
        }
      }
    }

    /// <summary>
    /// Gets or sets the list of nonconformities.
    /// </summary>
    public IList<ImportNonconformityLine> Nonconformities { get; set; }

    /// <summary>
    /// Saves the problem list to file.
    /// </summary>
    public void SaveToFile()
    {
      // With no rows there is nothing to write, so no dialog is shown and no file is created.
      if (this.Nonconformities.Count < 1)
      {
        return;
      }

      SaveFileDialog sfd = new SaveFileDialog();
      sfd.Filter = Resources.ImportNonconformitiesFilter;
      sfd.Title = Resources.ImportNonconformities;
      string content;
      // ShowDialog returns a nullable bool, so cancel and a closed dialog (false or null) both
      // leave without writing.
      if (sfd.ShowDialog() != true)
      {
        return;
      }

      content = string.Empty;
      foreach (ImportNonconformityLine line in this.Nonconformities)
      {
        // One row per line: description, a tab, then the entity text, which may itself contain
        // line breaks from FillList.
        content += line.Description + "\t" + line.Entities + "\r\n";
      }

      System.IO.File.WriteAllText(sfd.FileName, content);
    }

    /// <summary>
    /// Fills the list from the issues.
    /// </summary>
    /// <param name="issues">The issues.</param>
    /// <param name="ignoreList">The import issues which shouldn't be shown - are imported.</param>
    private void FillList(IList<INonConformityIssue> issues, IList<System.Guid> ignoreList)
    {
      if (issues == null)
      {
        return;
      }

      foreach (INonConformityIssue issue in issues)
      {
        // Issues whose purpose is in the ignore list are skipped entirely, before any row is built
        // for them.
        if (ignoreList != null && ignoreList.Contains(issue.GetNonConformity().Purpose))
        {
          continue;
        }

        var impIssue = issue as INonConformityImportIssue;
        if (impIssue != null)
        {
          int currLength = 0;
          string entities = string.Empty;
          // Null names are dropped so the length count and joining never see a null.
          foreach (string name in impIssue.ItemNames.Where(i => i != null))
          {
            // A line break goes in before a name once the names since the last break would pass
            // 100 characters; e.g. 60 counted plus a 50-character name gives 110, so that name
            // starts a new line and the count restarts from it.
            if ((currLength + name.Length) > 100)
            {
              entities = entities.Equals(string.Empty) ? name : entities + ", \r\n" + name;
              currLength = 0;
            }
            else
            {
              entities = entities.Equals(string.Empty) ? name : entities + ", " + name;
            }

            currLength += name.Length;
          }

          this.Nonconformities.Add(new ImportNonconformityLine(entities, issue.Description));
        }

        // This is a separate check, not an else, so an issue implementing both interfaces yields
        // two rows.
        var joinedItemsIssue = issue as INonConformityIssueItems;
        if (joinedItemsIssue != null)
        {
          string entities = string.Empty;
          // Names within each group and the groups themselves are joined with the same ", ", so
          // group boundaries are not visible in the text.
          foreach (IList<CI.DataModel.IModelItem> items in joinedItemsIssue.Items)
          {
            string currItems = string.Empty;
            foreach (CI.DataModel.IModelItem item in items)
            {
              currItems = currItems.Equals(string.Empty) ? item.Name : currItems + ", " + item.Name;
            }

            entities = entities.Equals(string.Empty) ? currItems : entities + ", " + currItems;
          }

          this.Nonconformities.Add(new ImportNonconformityLine(entities, issue.Description));
        }
      }
    }
  }
}
