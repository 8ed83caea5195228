/*
 * Holds one feed entry for display; the tooltip properties are filled only when NewsControl
 * shortened the matching title or summary.
 */
using System;

namespace SyneLin.Controls
{
  public class NewsViewModel
  {
    public Uri BaseUri
    {
      get;
      set;
    }

    public string Id
    {
      get;
      set;
    }

    public DateTime PublishDate
    {
      get;
      set;
    }

    public string Summary
    {
      get;
      set;
    }

    public string SummaryTooltip
    {
      get;
      set;
    }

    public string Title
    {
      get;
      set;
    }

    public string TitleTooltip
    {
      get;
      set;
    }
  }
}
