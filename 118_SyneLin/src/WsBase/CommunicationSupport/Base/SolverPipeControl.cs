using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Linq;
using GALVENO.Solver.CommunicationSupport;
using SyneLin.Common;

namespace SyneLin.WsBase.CommunicationSupport
{
    /// <summary>
    /// Relays the FE solver's progress messages, read from its named pipe, to the plug-in's
    /// callback (WsBase's class; 031's ConModeler.ConnectionPlugIn.SolverPipeControl is the older
    /// copy, marked to be deleted once joined with this one). The DRD calculator's linear,
    /// nonlinear, topology and area-optimization runs derive from it.
    /// </summary>
    public class SolverPipeControl : IServerProcessObserver, INotifyPropertyChanged
    {
        private SolverPipeCommunicator solverControlHost;

        /// <summary>The pipe's name given when created; a run may name another.</summary>
        protected string channel;

        protected IWsCallback wsCallBack;

        protected string stringName;
        protected string stringIteration;
        protected string stringForce;
        protected string stringLoad;
        protected string stringLoadLastConverged;

        /// <summary>The last load level read (1 until the solver sends one).</summary>
        protected double load = 1.0;

        protected int lcId;
        protected string lcname;
        protected double perct;
        protected bool silent;
        protected string resourcesIteration;
        protected string resourcesLoad;

        /// <summary>When set, the reported progress is scaled by the load level.</summary>
        protected bool addLoadToProgress;

        public SolverPipeControl(string channel, IWsCallback wsCallBack)
        {
            this.channel = channel;
            this.wsCallBack = wsCallBack;
            stringIteration = string.Empty;
            stringForce = string.Empty;
            stringLoad = string.Empty;
            stringLoadLastConverged = string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Opens the pipe (the channel given here, else the one given when created) and keeps
        /// what the status text shows: the run's name, the load case and its share of the progress.
        /// </summary>
        public void StartService(IWsCallback wsCallBack, string stringName, int lcId, string lcname, double perct, bool silent, string resourcesIteration, string resourcesLoad, string chanel = null, bool addLoadToProgress = false)
        {
            this.wsCallBack = wsCallBack;
            if (!string.IsNullOrEmpty(chanel))
            {
                channel = chanel;
            }

            stringIteration = string.Empty;
            stringForce = string.Empty;
            stringLoad = string.Empty;
            stringLoadLastConverged = string.Empty;
            load = 1.0;

            this.stringName = stringName;
            this.lcId = lcId;
            this.lcname = lcname;
            this.perct = perct;
            this.silent = silent;
            this.resourcesIteration = resourcesIteration;
            this.resourcesLoad = resourcesLoad;
            this.addLoadToProgress = addLoadToProgress;

            DisconnectPipe();
            solverControlHost = new SolverPipeCommunicator(this, channel);
        }

        /// <summary>Closes the pipe.</summary>
        public void DisconnectPipe()
        {
            if (solverControlHost != null)
            {
                solverControlHost.Dispose();
                solverControlHost = null;
            }
        }

        /// <summary>
        /// A message from the solver: the iteration, the force norm and the current load level.
        /// </summary>
        public virtual void Notify(string messageXml)
        {
            try
            {
                if (messageXml == null)
                {
                    return;
                }

                if (messageXml.Contains("iteration"))
                {
                    stringIteration = XElement.Parse(messageXml).Value.Trim();
                    if (int.TryParse(stringIteration, out int iteration))
                    {
                        stringIteration = string.Format("{0,2}", iteration);
                    }

                    UpdateMessages();
                }
                else if (messageXml.Contains("Fnorm"))
                {
                    stringForce = XElement.Parse(messageXml).Value.Trim();
                    UpdateMessages();
                }
                else if (messageXml.Contains("currentLoad"))
                {
                    stringLoad = XElement.Parse(messageXml).Value.Trim();
                    if (double.TryParse(stringLoad, NumberStyles.Any, CultureInfo.InvariantCulture, out double level))
                    {
                        load = level;
                        stringLoad = string.Format("{0,8:P2}", level);
                    }

                    UpdateMessages();
                }
            }
            catch
            {
            }
        }

        /// <summary>Shows the status again and tells the listeners it changed.</summary>
        protected void UpdateMessages()
        {
            ShowMessages();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(stringIteration)));
        }

        /// <summary>The status: load case, iteration and load level, unless the run is silent.</summary>
        protected virtual void ShowMessages()
        {
            if (silent || wsCallBack == null)
            {
                return;
            }

            string message = string.Format("{0} - {1} {2}, {3} {4}", lcname, resourcesIteration, stringIteration, resourcesLoad, stringLoad);
            wsCallBack.PluginMessages(addLoadToProgress ? perct * load : perct, message);
        }
    }
}
