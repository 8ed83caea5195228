using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
  /// <summary>
  /// A results package descriptors changed event args.
  /// </summary>
  public class ResultsDescriptorsChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Constructor with an action param.
    /// </summary>
    /// <param name="action"></param>
    public ResultsDescriptorsChangedEventArgs(ResultsDescriptorsChangedAction action)
    {
      // Action is fixed at construction. Document and Descriptors stay unset until assigned.
      Action = action;
    }

    /// <summary>
    /// The document that contains the results.
    /// </summary>
    public Document Document
    {
      get;
      set;
    }

    /// <summary>
    /// The modified descriptor action, remove, added, etc.
    /// </summary>
    public ResultsDescriptorsChangedAction Action
    {
      get;
      private set;
    }

    /// <summary>
    /// The descriptors that has been modified.
    /// </summary>
    /// <remarks>
    /// If the <see cref="Action"/> is <see cref="ResultsDescriptorsChangedAction.Clear"/> this property should be null.
    /// </remarks>
    public List<ResultsPackageDescriptor> Descriptors
    {
      // No constructor sets this, so it is null until assigned.
      get;
      set;
    }
  }
}
