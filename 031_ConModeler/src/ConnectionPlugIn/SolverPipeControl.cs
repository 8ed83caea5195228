/*
 * Relays solver progress messages received over a named pipe to a progress callback. StartService
 * must be called first: it creates the communicator with this object as observer and stores the
 * load-case label, percentage and resource captions. Notify then updates the iteration or load
 * text from each XML message and forwards one combined line. DisconnectPipe disposes the
 * communicator.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using GALVENO.Solver.CommunicationSupport;
using System.Xml.Linq;
using System.Globalization;

namespace ConModeler.ConnectionPlugIn
{
    [Obsolete("Stejan trida ve WSBase - po spojeni smazat")]
    class SolverPipeControl :
        IServerProcessObserver, INotifyPropertyChanged
  {

    /// <summary>
    /// Null until StartService and again after DisconnectPipe.
    /// </summary>
    private SolverPipeCommunicator solverControlHost = null;

    private SyneLin.Common.IWsCallback wsCallBack;

    string stringConnectionName;
    string stringIteration;
    string stringForce;
    string stringLoad;
    int lcId;
    string lcname;
    double perct;
    bool silent;

    string resourcesIteration;
    string resourcesLoad;

    private string chanel = "K2fempipe";

    public SolverPipeControl()
    {
    }

    /// <summary>
    /// Resets the iteration, force and load texts, so a restarted service does not show the
    /// previous run's values.
    /// </summary>
    public void StartService(SyneLin.Common.IWsCallback wsCallBack, string stringConnectionName, int lcId, string lcname, double perct, bool silent , string resourcesIteration, string resourcesLoad)
    {
            this.wsCallBack = wsCallBack;

      solverControlHost = new SolverPipeCommunicator(this, chanel);

      stringIteration = string.Empty;
      stringForce = string.Empty;
      stringLoad = string.Empty;

      this.stringConnectionName = stringConnectionName;
      this.lcId = lcId;
      this.lcname = lcname;
      this.perct = perct;
      this.silent = silent;
      this.resourcesIteration = resourcesIteration;
      this.resourcesLoad = resourcesLoad;
    }

    /// <summary>
    /// Clears the field after disposing, so a second call does nothing.
    /// </summary>
    public void DisconnectPipe()
    {
      if (solverControlHost != null)
      {
        solverControlHost.Dispose();
        solverControlHost = null;
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    #region IServerProcessObserver

    /// <summary>
    /// Handles the message receipt from push server
    /// </summary>
    public void Notify(string messageXml)
    {
      // Any parse failure is swallowed, so a malformed message leaves the shown values unchanged.
      try
      {
        if (messageXml != null)
        {
          // Checked before "Fnorm" and "currentLoad", so a message containing several of these
          // keys is treated as an iteration.
          if (messageXml.Contains("iteration"))
          {
            XElement xml = XElement.Parse(messageXml);

            stringIteration = xml.Value.Trim();
            int iter = 0;

            if (int.TryParse(stringIteration, out iter))
            {
              // Example: "3" becomes " 3"; text that is not an integer is shown as received.
              stringIteration = string.Format("{0,2}", iter);
            }

            ShowMessages();            
          }
          else if (messageXml.Contains("Fnorm"))
          {
            XElement xml = XElement.Parse(messageXml);

            stringForce = xml.Value.Trim();
            ShowMessages();
          }
          else if (messageXml.Contains("currentLoad"))
          {
            XElement xml = XElement.Parse(messageXml);

            stringLoad = xml.Value.Trim();

            double load = 1.0;

            NumberStyles numberStyle = NumberStyles.Any;

            // Parsed with the invariant culture; a value that fails to parse is shown as raw text.
            if (double.TryParse(stringLoad, numberStyle , CultureInfo.InvariantCulture, out load))
            {
                // Example: 0.5 is shown as a percentage with two decimals, padded to eight
                // characters.
                stringLoad = String.Format("{0,8:P2}", load );
            }

            ShowMessages(); 
            
          }
        }
      }
        catch
      {   
      }
    }

    private void ShowMessages()
    {
      // In silent mode, values are still stored but no progress is raised.
      if (silent)
        return;

      // Example: "LC1 - Iteration  3, Load   50.00 %" if the captions are "Iteration" and "Load".
      string progressMessages = string.Format("{0} - {1} {2}, {3} {4}", lcname, resourcesIteration, stringIteration, resourcesLoad, stringLoad );

                  if (wsCallBack != null)
                      wsCallBack.RaiseProgress(perct, progressMessages);
    }

    #endregion IServerProcessObserver

    /// <summary>
    /// Notifies prop changed.
    /// </summary>
    /// <param name="propertyName"></param>
    private void NotifyPropertyChanged(String propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
  }
}
