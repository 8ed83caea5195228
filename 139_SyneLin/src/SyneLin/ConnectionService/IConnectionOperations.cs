namespace SyneLin.ConnectionService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using CI.BasicTypes;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using PrideZa.ConDesignProposer.Common;

    /// <summary>
    /// Represents connection operations.
    /// </summary>
    /// <exclude/>
    public interface IConnectionOperations
    {
        /// <summary>
        /// Gets or sets connection data.
        /// </summary>
        /// <exclude/>
        ConnectionData ConnectionData { get; set; }

        /// <summary>
        /// Gets or sets connection model.
        /// </summary>
        /// <exclude/>
        IConnectionModel ConnectionModel { get; set; }

        /// <summary>
        /// Creates an <see cref="IConnectionModel"/> that contains only beams.
        /// </summary>
        /// <param name="scriptContext">Context of the script executron.</param>
        /// <param name="connectionData">Connection definition for which <see cref="IConnectionModel"/> will be created.</param>
        /// <returns>An instanec of <see cref="IConnectionModel"/> containing only beams.</returns>
        /// <exclude/>
        IConnectionModel CreateConModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData);

        /// <summary>
        /// Executes an operation using script.
        /// </summary>
        /// <param name="scriptEngine"><see cref="IConnectionScriptEngine"/> that will execute an operation.</param>
        /// <param name="commandId"><see cref="Guid"/> of the operation.</param>
        /// <param name="commandData">Data of the operation.</param>
        /// <returns>
        /// <see cref="ConnectionData"/> after execution.
        /// </returns>
        /// <exception cref="System.Exception">Thrown when operation fails.</exception>
        /// <exception cref="System.ArgumentException">Thrown when some argument is invalid.</exception>
        ConnectionData ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData commandData);

        /// <summary>
        /// Applies connection based on template.
        /// </summary>
        /// <param name="scriptContext">Context of the script executron.</param>
        /// <param name="templateStream">Stream containing the template.</param>
        /// <param name="settings">Template settings defining which template to apply.</param>
        /// <returns>An instance of <see cref="ConnectionData"/> that contains connection definiotion with the template applied.</returns>
        /// <exception cref="System.Exception">Thrown when operation fails.</exception>
        /// <exception cref="System.ArgumentException">Thrown when some argument is invalid.</exception>
        ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings);

        /// <summary>
        /// Applies connection based on template.
        /// </summary>
        /// <param name="scriptContext">Context of the script executron.</param>
        /// <param name="templateStream">Stream containing the template.</param>
        /// <param name="settings">Template settings defining which template to apply.</param>
        /// <returns>An instance of <see cref="ConnectionData"/> that contains connection definiotion with the template applied.</returns>
        /// <exception cref="System.Exception">Thrown when operation fails.</exception>
        /// <exception cref="System.ArgumentException">Thrown when some argument is invalid.</exception>
        [Obsolete]
        ConnectionData ApplyTemplateByTopologyCode(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings);

        /// <summary>
        /// Applies connection design.
        /// </summary>
        /// <param name="scriptContext">Context of the script executron.</param>
        /// <param name="designItemTemplate">Path containing the template.</param>
        /// <param name="templateTypology">Template of connection typology.</param>
        /// <param name="connectionTypology">Connection typology.</param>
        /// <param name="settings">Template settings defining which template to apply.</param>
        /// <param name="maxOperationID"><see cref="int"/> of the highest operation.</param>
        /// <returns>An instance of <see cref="ConnectionData"/> that contains connection definition with the template applied.</returns>
        /// <exception cref="System.Exception">Thrown when operation fails.</exception>
        /// <exception cref="System.ArgumentException">Thrown when some argument is invalid.</exception>
        ConnectionData ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, IApplyTemplateSettings settings, int maxOperationID);

        /// <summary>
        /// Applies connection based on template.
        /// </summary>
        /// <param name="scriptContext">Context of the script executron.</param>
        /// <param name="templateStream">Stream containing the template.</param>
        /// <param name="settings">Template settings defining which template to apply.</param>
        /// <param name="mainMember"><see cref="int"/> of main member of connection here.</param>
        /// <param name="AttachedMembers">List of attached members <see cref="int"/>.</param>
        /// <param name="actualOperationWs">List of <see cref="Tuple"/> containing operations to be done.</param>
        /// <returns>An instance of <see cref="ConnectionData"/> that contains connection definiotion with the template applied.</returns>
        /// <exception cref="System.Exception">Thrown when operation fails.</exception>
        /// <exception cref="System.ArgumentException">Thrown when some argument is invalid.</exception>
        /// <exception cref="System.FormatException">Thrown when some argument invalid format.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when some argument is null.</exception>
        ConnectionData ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs);

        /// <summary>
        /// Finalizes connection model based on a script.
        /// </summary>
        /// <param name="scriptContext">Context of the script executron.</param>
        /// <remarks><see cref="IScriptExecutionContext.HasErrorOccured"/> can be changed by the finalization.</remarks>
        /// <exception cref="System.Exception">Thrown when any error occurs.</exception>
        void FinishConnectionModel(IScriptExecutionContext scriptContext);

        /// <summary>
        /// Executes seismic joint command.
        /// </summary>
        /// <param name="scriptEngine">Script engine for command execution.</param>
        /// <param name="dissipativeZoneCommandGuid">Command guid used to declare dissipative zone.</param>
        /// <param name="operation">Added operation.</param>
        /// <exception cref="System.ArgumentException">Thrown when no element to add operation to.</exception>
        void ExecuteSeismicModelCommand(IConnectionScriptEngine scriptEngine, Guid dissipativeZoneCommandGuid, ConnectionCmdData operation);
    }
}
