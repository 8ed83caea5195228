/*
 * Builds and changes connection models by replaying a connection's manufacturing sequence. For
 * each operation, the command factory turns the operation's stored command data into a parameter
 * object. It then creates a command from the operation's command Guid, executes that command on
 * the model and stores the parameter in model.Parameters. The template methods map template member
 * indices to the connection's member ids, read the JSON template into a ConnectionTemplate and
 * replace the connection's command set with it. They then replay the whole sequence. A failing
 * operation is recorded as a nonconformity on the script context, and the remaining operations
 * still run. Plate and bolt grid editor data is applied after a command executes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.Connections.SeismicModel;
using SyneLin.Connections.Topology;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;

namespace SyneLin.ConnectionBuilder
{
    /// <summary>
    /// Keeps the two factories given to the constructor. Each public build or apply call creates
    /// its own script engine and disposes it before returning.
    /// </summary>
    public class ConnectionBuilder : IConnectionBuilder, IDisposable
    {
        /// <summary>
        /// Regex pattern used in ApplySimpleTemplate. Its match in a clashing operation name is
        /// removed to form the base name. If the match parses as an integer, that value sets where
        /// the numeric suffix search starts.
        /// </summary>
        private const string OperationNameNumberPattern = "OPERATION_NAME_NUMBER_PATTERN";

        /// <summary>
        /// Compared for equality with the integer value of a grid part's plate PartType. A match
        /// makes a timber connecting plate's grid take its editor data from Fastening1.
        /// </summary>
        private const int FirstFasteningPlateType = 16384;

        /// <summary>
        /// Same equality test as the first constant. A match selects Fastening2, but only when the
        /// first test did not pick Fastening1.
        /// </summary>
        private const int SecondFasteningPlateType = 1048576;

        /// <summary>
        /// Set by the first Dispose(bool) call, so later calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Static, so it is shared by every instance of the builder.
        /// </summary>
        private static readonly IIdeaLogger logger = PrideZa.Diagnostics.LogFactory.GetLogger("SyneLin.ConnectionBuilder.ConnectionBuilder.cs", PrideZa.Diagnostics.LoggerCreationOptions.None);

        /// <summary>
        /// Stores both factories exactly as given. Every build and apply method depends on them.
        /// </summary>
        public ConnectionBuilder(IScriptEngineFactory scriptEngineFactory, IConnectionCommandFactory commandFactory)
        {
            ScriptEngineFactory = scriptEngineFactory;
            CommandFactory = commandFactory;
        }

        /// <summary>
        /// Creates parameter objects from ConnectionCmdData and command instances from command
        /// Guids.
        /// </summary>
        protected IConnectionCommandFactory CommandFactory { get; private set; }

        /// <summary>
        /// Dispose sets this to null. After that, any method that creates a script engine fails
        /// when it dereferences the factory.
        /// </summary>
        public IScriptEngineFactory ScriptEngineFactory { get; private set; }

        /// <summary>
        /// Creates a new model from the connection data's node and runs the manufacturing sequence
        /// in its own loop. It then calls ExecuteModifyConnectionStep, which walks the same
        /// sequence over the same model and overwrites the stored parameters. If
        /// ManufacturingSequence is null, neither pass runs an operation and an empty node model is
        /// returned.
        /// </summary>
        public IConnectionModel BuildConnectionModel(IScriptExecutionContext scriptContext, ConnectionData connectionData)
        {
            logger.LogInformation("BuildConnectionModel method start");

            var model = new ConnectionModel(ModelConvert.ConvertConnectionData(connectionData));

            // The engine is bound to this context and model, and is disposed before the model is
            // returned.
            using (var scriptEngine = ScriptEngineFactory.CreateScriptEngine(scriptContext, model))
            {
                ConnectionPropData connectionProp = connectionData.ConnectionProp;

                // apply manufacturing operation script
                if (connectionData.ManufacturingSequence != null)
                {
                    foreach (var op in connectionData.ManufacturingSequence.Operations)
                    {
                        // Set before the try so that HandleException tags the nonconformity with
                        // this operation's id.
                        scriptContext.LastExecutedCommand = op.ID;

                        try
                        {
                            // Commands are keyed by operation ID. A missing key throws
                            // KeyNotFoundException, which the catch below records as this
                            // operation's error.
                            var cmdData = connectionProp.Commands[op.ID];
                            var result = this.CommandFactory.CreateCommandParameter(scriptEngine, cmdData);
                            // The command type comes from the operation's CommandId, not from the
                            // type of the command data.
                            this.CommandFactory.CreateCommand(op.CommandId).ExecuteCommand(scriptContext, result, model);
                            // Stored only after a successful execution. A throwing command leaves
                            // any earlier entry for this id unchanged.
                            model.Parameters[op.ID] = result;
                        }
                        catch (Exception ex)
                        {
                            // The error is recorded and the loop moves on, so one bad operation
                            // does not stop the replay.
                            HandleException(scriptContext, ex);
                        }
                    }
                }

                ExecuteModifyConnectionStep(scriptEngine, connectionData, model);
            }

            return model;
        }

        /// <summary>
        /// Executes a single command on an existing model and returns the manufacturing operation
        /// that connectionData creates for it. It returns null when any step throws outside the
        /// segment branch. Segments, added members and all other commands are handled differently.
        /// After any branch, the command's editor data is applied.
        /// </summary>
        public ManufacturingOperationData ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, ConnectionData connectionData, IConnectionModel model)
        {
            try
            {
                // Tags nonconformities from this step with the command data's id.
                scriptEngine.Context.LastExecutedCommand = cmdParamData.Id;
                var connectionCommand = CommandFactory.CreateCommand(commandId);
                // Any failure to create the command or its parameter goes to the outer catch,
                // which returns null.
                object result = CommandFactory.CreateCommandParameter(scriptEngine, cmdParamData);

                ManufacturingOperationData manufacturingOperation = null;
                // The segment branch has its own try, so a failing segment is reported through
                // HandleSegmentException with a negated operation id. The method then still stores
                // the parameter, applies editor data and returns null.
                if (commandId == ConnectionCmdTypes.CreateSegmentCommandGuid)
                {
                    try
                    {
                        connectionCommand.ExecuteCommand(scriptEngine.Context, result, model);

                        // create manufacturing operation
                        manufacturingOperation = connectionData.CreateManufacturingOperation(cmdParamData.Id, commandId, cmdParamData);
                    }
                    catch (Exception ex)
                    {
                        HandleSegmentException(scriptEngine.Context, ex);
                    }

                    // Runs even when the segment command failed, so the parameter is present
                    // either way.
                    model.Parameters[cmdParamData.Id] = result;
                }
                else if (commandId == ConnectionCmdTypes.AddedMemberCommandGuid)
                {
                    // The command's return value is cast to IConnectedBeam, and its Id with bit
                    // 0x40000000 cleared becomes the operation id. For example, 0x40000007 gives
                    // 7. A non-beam result makes the cast null, and the Id access then throws into
                    // the outer catch.
                    int addedMemberId = (connectionCommand.ExecuteCommand(scriptEngine.Context, result, model) as IConnectedBeam).Id & ~0x40000000;

                    // create manufacturing operation
                    manufacturingOperation = connectionData.CreateManufacturingOperation(addedMemberId, commandId, cmdParamData);
                    // Keyed by the derived member id rather than by cmdParamData.Id.
                    model.Parameters[addedMemberId] = result;
                }
                else
                {
                    connectionCommand.ExecuteCommand(scriptEngine.Context, result, model);
                    manufacturingOperation = connectionData.CreateManufacturingOperation(cmdParamData.Id, commandId, cmdParamData);
                    model.Parameters[cmdParamData.Id] = result;
                }

                // Runs after the parameter is stored, so the connector grid lookup in
                // ApplyEditorData can find this step's parameter.
                ApplyEditorData(scriptEngine, model, commandId, connectionData, cmdParamData);

                return manufacturingOperation;
            }
            catch (Exception ex)
            {
                // Recorded through HandleException. Changes the command already made to the model
                // stay in place.
                HandleException(scriptEngine.Context, ex);
                return null;
            }
        }

        /// <summary>
        /// Executes a single command without creating a manufacturing operation or storing its
        /// parameter. Returns true when parameter creation and execution both succeed. Otherwise it
        /// records the error and returns false.
        /// </summary>
        public bool ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, SeismicModelData seismicData, IConnectionModel model)
        {
            try
            {
                scriptEngine.Context.LastExecutedCommand = cmdParamData.Id;
                var seismicCommand = CommandFactory.CreateCommand(commandId);
                object result = CommandFactory.CreateCommandParameter(scriptEngine, cmdParamData);

                seismicCommand.ExecuteCommand(scriptEngine.Context, result, model);

                return true;
            }
            catch (Exception ex)
            {
                HandleException(scriptEngine.Context, ex);
                return false;
            }
        }

        /// <summary>
        /// Runs a raw action script on a new empty model, then updates ids from that same script
        /// text. Exceptions from the script are not caught here and reach the caller.
        /// </summary>
        public IConnectionModel Execute(IScriptExecutionContext scriptContext, string actionScript, IDictionary<int, object> scriptParams)
        {
            var model = new ConnectionModel();

            using (var scriptEngine = ScriptEngineFactory.CreateScriptEngine(scriptContext, model))
            {
                // The script must run before UpdateIdsFromScript, which works on the model the
                // script filled.
                scriptEngine.Execute(scriptContext, actionScript);

                model.UpdateIdsFromScript(actionScript);
            }

            return model;
        }

        /// <summary>
        /// Reads the whole stream as UTF-8. Disposing the StreamReader also closes templateStream.
        /// </summary>
        public bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs)
        {
            using (var reader = new StreamReader(templateStream, System.Text.Encoding.UTF8))
            {
                return ApplySimpleTemplate(scriptContext, reader.ReadToEnd(), connectionData, model, settings, mainMember, AttachedMembers, actualOperationWs);
            }
        }

        /// <summary>
        /// Applies a template without checking topology. Template member 1 maps to mainMember and
        /// template member 2 maps to the first attached member. Any further attached members are
        /// ignored. Template operation names that clash with actualOperationWs are renamed. The
        /// method then replaces the connection's commands and replays the sequence, returning true
        /// or throwing.
        /// </summary>
        public bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs)
        {
            ConnectionTopologyFactory.Instance.CreateConnectionTopology(model);
            Dictionary<int, int> mapping = new Dictionary<int, int>();

            // Added even when mainMember is 1. ApplyTemplate, by contrast, only maps ids that
            // differ from their index.
            mapping.Add(1, mainMember);
            if (AttachedMembers != null)
            {
                if (AttachedMembers.Count > 0)
                {
                    mapping.Add(2, AttachedMembers[0]);
                }
            }

            // The highest operation id among actualOperationWs and the current sequence, passed to
            // CreateTemplateFromString. For example, ids {3, 5} in the list and {2, 7} in the
            // sequence give 7.
            int maxOpId = 0;
            if (actualOperationWs.Count > 0)
            {
                // The Count check is needed because Max throws InvalidOperationException on an
                // empty sequence.
                maxOpId = actualOperationWs.Max(c => c.Item1);
            }

            foreach (ManufacturingOperationData item in connectionData.ManufacturingSequence.Operations)
            {
                if (item.ID > maxOpId)
                {
                    maxOpId = item.ID;
                }
            }

            var template = TemplatesUtils.CreateTemplateFromString(templateString, mapping, maxOpId);

            if (settings != null)
            {
                if (!string.IsNullOrEmpty(settings.GeneralScript))
                {
                    template = template.Append(settings.GeneralScript);
                }
            }

            // Either BeamSegmentScript or a line break is appended. GeneralScript is appended
            // first when it is set, whichever branch runs.
            if (settings != null && !string.IsNullOrEmpty(settings.BeamSegmentScript))
            {
                template = template.Append(settings.BeamSegmentScript);
            }
            else
            {
                template = template.AppendLine();
            }

            // Runs after the scripts are appended, so the appended text also goes through stub
            // replacement.
            template = TemplatesUtils.ReplaceStubsInConnectionTemplate(template.ToString(), mapping, model);
            ConnectionTemplate templateObj = ModelConvert.JsonToObject<ConnectionTemplate>(template.ToString());

            // give operations of the template names not used in the connection yet
            if (actualOperationWs.Count > 0)
            {
                // A clashing name has the pattern match removed to form the base. With no match,
                // the whole name is the base and suffixes start at 1, so "Plate" tries "Plate1",
                // "Plate2" and so on. A match that parses, such as "2", starts at 3. A match that
                // does not parse leaves index at 0, because TryParse sets its out value to 0 on
                // failure.
                foreach (KeyValuePair<int, ConnectionCmdData> entry in templateObj.ConnectionProp.Commands)
                {
                    if (actualOperationWs.Any(op => op.Item2 == entry.Value.Name))
                    {
                        string name = entry.Value.Name;
                        string number = Regex.Match(name, OperationNameNumberPattern).Value;
                        string baseName = name;
                        int index = 1;
                        if (number != "")
                        {
                            baseName = name.Replace(number, string.Empty);
                            if (int.TryParse(number, out index))
                            {
                                index++;
                            }
                        }

                        name = baseName + index.ToString();
                        while (actualOperationWs.Any(op => op.Item2 == name))
                        {
                            index++;
                            name = baseName + index.ToString();
                        }

                        entry.Value.Name = name;
                        // Added with id 0 so that later template commands also avoid the new name.
                        // maxOpId was computed earlier, so this id does not affect it.
                        actualOperationWs.Add(new Tuple<int, string>(0, name));
                    }
                }
            }

            // update data of connection
            connectionData.SetConnectionProp(templateObj.ConnectionProp);

            // clear connection prop dictionary
            connectionData.ConnectionProp.Commands.Clear();

            // update commands - two phases
            // first create commands from templates
            foreach (KeyValuePair<int, ConnectionCmdData> t in templateObj.ConnectionProp.Commands)
            {
                // Rekeyed by each command's own Id, not by its key in the template dictionary. Two
                // commands with the same Id throw ArgumentException.
                connectionData.ConnectionProp.Commands.Add(t.Value.Id, t.Value);
            }

            if (settings != null)
            {
                // Every operation must have a command under its ID. Otherwise the indexer throws
                // KeyNotFoundException, which nothing here catches, and no replay happens.
                foreach (ManufacturingOperationData item in connectionData?.ManufacturingSequence?.Operations)
                {
                    var cmdData = connectionData.ConnectionProp?.Commands[item.ID];
                    if (cmdData is AddedMemberData addedMember)
                    {
                        // update member
                        if (!string.IsNullOrEmpty(settings.AddedMemberScript))
                        {
                            // The template's script is kept unless the setting is non-empty.
                            addedMember.SetActionScript(settings.AddedMemberScript);
                        }
                    }
                    else if (cmdData is CleatData cleatCmd)
                    {
                        if (!string.IsNullOrEmpty(settings.BoltReinforcementScript))
                        {
                            // set script
                            cleatCmd.ActionScript = settings.BoltReinforcementScript;
                        }
                    }
                }
            }

            using (var scriptEngine = ScriptEngineFactory.CreateScriptEngine(scriptContext, model))
            {
                // The cast requires model to be a ConnectionModel; any other IConnectionModel
                // throws InvalidCastException.
                ExecuteModifyConnectionStep(scriptEngine, connectionData, (ConnectionModel)model);
            }

            return true;
        }

        /// <summary>
        /// Reads the whole stream as UTF-8. Disposing the reader also closes templateStream.
        /// </summary>
        public bool ApplyTemplate(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings)
        {
            using (var reader = new StreamReader(templateStream, System.Text.Encoding.UTF8))
            {
                return ApplyTemplate(scriptContext, reader.ReadToEnd(), connectionData, model, settings);
            }
        }

        /// <summary>
        /// Applies a template after checking that it matches the connection. The old format is
        /// compared by typology string and the newer format by topology signature. A mismatch
        /// throws ConnectionCoreException before connectionData is written, so the connection data
        /// keeps its previous commands. Unless KeepOriginalScripts is set, script settings then
        /// replace member and cleat scripts before the full sequence is replayed.
        /// </summary>
        public bool ApplyTemplate(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings)
        {
            ulong signatureId = 0;
            string typology = string.Empty;

            // A plain substring test anywhere in the template text decides the format.
            bool oldFormat = templateString.Contains("CONNECTION_TOPOLOGY_SIGNATURE_INT");

            Dictionary<int, int> mapping = new Dictionary<int, int>();
            logger.LogInformation($"TemplateType = IDEACONNECTIONTEMPLATE-JOINT:{oldFormat}");

            // The bearing member is mapped from template index 1 only when its id is not 1. A
            // connected member at Index i is mapped from i + 1. For example, Index 2 with MemberId
            // 5 adds 3→5, while Index 2 with MemberId 3 adds nothing.
            if (oldFormat)
            {
                var typologyFactory = ConTypologyFactory.Create();
                var typologyInt = typologyFactory.CreateTemplateTypology(model);
                typology = typologyFactory.ConvertTypologyToString();

                logger.LogDebug($"TEMPLATETOPOLOGY-JOINT:{typologyInt.BearingMember.Id}");

                if (typologyInt.BearingMember.Id != 1)
                {
                    mapping.Add(1, typologyInt.BearingMember.Id);
                }

                foreach (var item in typologyInt.ConnectedMembers)
                {
                    logger.LogDebug($"check member index {item.Index + 1}:{item.MemberId}");
                    if (item.Index + 1 != item.MemberId)
                    {
                        mapping.Add(item.Index + 1, item.MemberId);
                    }
                }
            }
            else
            {
                // The signature is kept for the match check after the template is parsed. Each
                // member whose id differs from its topology index gets a mapping entry.
                var connectionTopology = ConnectionTopologyFactory.Instance.CreateConnectionTopology(model);
                signatureId = ConnectionTopologyUtils.CalculateSignature(connectionTopology);

                foreach (ITopologicalMember member in connectionTopology.AllMembers(false))
                {
                    logger.LogDebug($"check member index {member.TopologyIndex}:{member.Member.Id}");

                    if (member.Member.Id != member.TopologyIndex)
                    {
                        // new index will be assigned
                        mapping.Add(member.TopologyIndex, member.Member.Id);
                    }
                }
            }

            // find max operation id in connection commands
            int operationId = ModelConvert.GetMaxOperationId(connectionData.ManufacturingSequence.Operations);

            var template = TemplatesUtils.CreateTemplateFromString(templateString, mapping, operationId);

            // Unlike ApplySimpleTemplate, this path converts script placeholders using the highest
            // operation id.
            template = TemplatesUtils.ConvertScriptPlaceholdersInConnectionTemplate(template.ToString(), operationId);

            if (settings != null)
            {
                if (!string.IsNullOrEmpty(settings.GeneralScript))
                {
                    template = template.Append(settings.GeneralScript);
                }
            }

            if (settings != null && !string.IsNullOrEmpty(settings.BeamSegmentScript))
            {
                template = template.Append(settings.BeamSegmentScript);
            }
            else
            {
                template = template.AppendLine();
            }

            template = TemplatesUtils.ReplaceStubsInConnectionTemplate(template.ToString(), mapping, model);
            ConnectionTemplate templateObj = ModelConvert.JsonToObject<ConnectionTemplate>(template.ToString());

            if (oldFormat)
            {
                logger.LogInformation($"TEMPLATETOPOLOGY-JOINT:{templateObj.Typology}, DESTINATIONTOPOLOGY-JOINT:{typology}");

                // Compared with invariant culture, ignoring case.
                if (!string.Equals(templateObj.Typology, typology, StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ConnectionCoreException($"{templateObj.Typology} != {typology}");
                }
            }
            else
            {
                logger.LogInformation($"Template signature {templateObj.TopologySignature}, connection signature {signatureId}");

                if (signatureId != templateObj.TopologySignature)
                {
                    throw new ConnectionCoreException("Connection topology doesn't match the template topology.");
                }
            }

            // update data of connection
            connectionData.SetConnectionProp(templateObj.ConnectionProp);

            // clear connection prop dictionary
            connectionData.ConnectionProp.Commands.Clear();

            // update commands - two phases
            // first create commands from templates
            foreach (KeyValuePair<int, ConnectionCmdData> t in templateObj.ConnectionProp.Commands)
            {
                // Rekeyed by each command's own Id. Duplicate Ids throw ArgumentException.
                connectionData.ConnectionProp.Commands.Add(t.Value.Id, t.Value);
            }

            if (settings != null)
            {
                foreach (ManufacturingOperationData item in connectionData?.ManufacturingSequence?.Operations)
                {
                    // An operation without a command under its ID throws KeyNotFoundException
                    // here, uncaught, before any replay.
                    var cmdData = connectionData.ConnectionProp?.Commands[item.ID];
                    // With KeepOriginalScripts set, the template's own scripts stay and the loop
                    // changes nothing.
                    if (settings != null && !settings.KeepOriginalScripts)
                    {
                        if (cmdData is AddedMemberData addedMember)
                        {
                            // update member
                            if (!string.IsNullOrEmpty(settings.AddedMemberScript))
                            {
                                addedMember.SetActionScript(settings.AddedMemberScript);
                            }
                        }
                        else if (cmdData is CleatData cleatCmd)
                        {
                            if (!string.IsNullOrEmpty(settings.BoltReinforcementScript))
                            {
                                // set script
                                cleatCmd.ActionScript = settings.BoltReinforcementScript;
                            }
                        }
                    }
                }
            }

            using (var scriptEngine = ScriptEngineFactory.CreateScriptEngine(scriptContext, model))
            {
                // Requires model to be a ConnectionModel. Operation errors during the replay are
                // recorded, not thrown.
                ExecuteModifyConnectionStep(scriptEngine, connectionData, (ConnectionModel)model);
            }

            return true;
        }

        /// <summary>
        /// Reads the stream as UTF-8 and closes it, then forwards to the private string overload.
        /// </summary>
        [Obsolete]
        public bool ApplyTemplateByTopologyCode(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings)
        {
            using (var reader = new StreamReader(templateStream, System.Text.Encoding.UTF8))
            {
                return ApplyTemplateByTopologyCode(scriptContext, reader.ReadToEnd(), connectionData, model, settings);
            }
        }

        /// <summary>
        /// Follows the signature path of ApplyTemplate with no old-format branch. The script
        /// settings are applied whenever settings is non-null, because KeepOriginalScripts is not
        /// checked here.
        /// </summary>
        [Obsolete]
        private bool ApplyTemplateByTopologyCode(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings)
        {
            logger.LogInformation("ApplyTemplateByTopologyCode method start");

            Dictionary<int, int> mapping = new Dictionary<int, int>();

            // The topology gives both the signature checked after parsing and the index-to-id
            // mapping.
            var connectionTopology = ConnectionTopologyFactory.Instance.CreateConnectionTopology(model);
            var signatureId = ConnectionTopologyUtils.CalculateSignature(connectionTopology);

            foreach (ITopologicalMember member in connectionTopology.AllMembers(false))
            {
                logger.LogDebug($"check member index {member.TopologyIndex}:{member.Member.Id}");

                if (member.Member.Id != member.TopologyIndex)
                {
                    // new index will be assigned
                    mapping.Add(member.TopologyIndex, member.Member.Id);
                }
            }

            // find max operation id in connection commands
            int operationId = ModelConvert.GetMaxOperationId(connectionData.ManufacturingSequence.Operations);

            var template = TemplatesUtils.CreateTemplateFromString(templateString, mapping, operationId);

            template = TemplatesUtils.ConvertScriptPlaceholdersInConnectionTemplate(template.ToString(), operationId);

            if (settings != null)
            {
                if (!string.IsNullOrEmpty(settings.GeneralScript))
                {
                    template = template.Append(settings.GeneralScript);
                }
            }

            if (settings != null && !string.IsNullOrEmpty(settings.BeamSegmentScript))
            {
                template = template.Append(settings.BeamSegmentScript);
            }
            else
            {
                template = template.AppendLine();
            }

            template = TemplatesUtils.ReplaceStubsInConnectionTemplate(template.ToString(), mapping, model);
            ConnectionTemplate templateObj = ModelConvert.JsonToObject<ConnectionTemplate>(template.ToString());

            logger.LogInformation($"Template signature {templateObj.TopologySignature}, connection signature {signatureId}");

            // Thrown before connectionData is written, so a mismatch leaves the connection's
            // commands unchanged.
            if (signatureId != templateObj.TopologySignature)
            {
                throw new ConnectionCoreException("Connection topology doesn't match the template topology.");
            }

            // update data of connection
            connectionData.SetConnectionProp(templateObj.ConnectionProp);

            // clear connection prop dictionary
            connectionData.ConnectionProp.Commands.Clear();

            // update commands - two phases
            // first create commands from templates
            foreach (KeyValuePair<int, ConnectionCmdData> t in templateObj.ConnectionProp.Commands)
            {
                // Rekeyed by each command's own Id.
                connectionData.ConnectionProp.Commands.Add(t.Value.Id, t.Value);
            }

            if (settings != null)
            {
                logger.LogInformation("Apply template settings to commands");

                foreach (ManufacturingOperationData item in connectionData?.ManufacturingSequence?.Operations)
                {
                    // Every operation needs a command under its ID, or KeyNotFoundException
                    // escapes before the replay.
                    var cmdData = connectionData.ConnectionProp?.Commands[item.ID];
                    if (cmdData is AddedMemberData addedMember)
                    {
                        // update member
                        if (!string.IsNullOrEmpty(settings.AddedMemberScript))
                        {
                            addedMember.SetActionScript(settings.AddedMemberScript);
                        }
                    }
                    else if (cmdData is CleatData cleatCmd)
                    {
                        if (!string.IsNullOrEmpty(settings.BoltReinforcementScript))
                        {
                            // set script
                            cleatCmd.ActionScript = settings.BoltReinforcementScript;
                        }
                    }
                }
            }

            using (var scriptEngine = ScriptEngineFactory.CreateScriptEngine(scriptContext, model))
            {
                logger.LogInformation("Execute operations of the connection");
                // Requires a ConnectionModel. Replays every operation of the sequence.
                ExecuteModifyConnectionStep(scriptEngine, connectionData, (ConnectionModel)model);
            }

            return true;
        }

        /// <summary>
        /// Builds the mapping by position: the bearing member and then each connected member at
        /// index i. Each pair maps the template member id to the connection member id. No topology
        /// check is made. The template text goes through ReplaceTemplateMarksByValues instead of
        /// CreateTemplateFromString, and it has no stub replacement. Script settings are applied to
        /// each command as it is added, and the replay with editor data runs only when settings is
        /// non-null.
        /// </summary>
        public bool ApplyConnectionDesign(IScriptExecutionContext scriptContext,
                                string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology,
                                ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int maxOperationID)
        {
            // update mapping
            Dictionary<int, int> mapping = new Dictionary<int, int>();

            // update mapping of the bearing member
            if (connectionTypology.BearingMember.Id != templateTypology.BearingMember.Id)
            {
                mapping.Add(templateTypology.BearingMember.Id, connectionTypology.BearingMember.Id);
            }

            // The loop runs over the connection's connected members, so the template typology
            // needs at least as many or indexing throws.
            for (int i = 0, n = connectionTypology.ConnectedMembers.Count; i < n; i++)
            {
                if (connectionTypology.ConnectedMembers[i].MemberId != templateTypology.ConnectedMembers[i].MemberId)
                {
                    mapping.Add(templateTypology.ConnectedMembers[i].MemberId, connectionTypology.ConnectedMembers[i].MemberId);
                }
            }

            // Starts from the caller's id and takes any higher sequence id. For example, 10 with
            // sequence ids up to 12 gives 12.
            int operationId = maxOperationID;
            // check if operations have larger id than the max operation id
            foreach (ManufacturingOperationData item in connectionData.ManufacturingSequence.Operations)
            {
                if (item.ID > operationId)
                {
                    operationId = item.ID;
                }
            }

            // StringBuilder.Append(null) appends nothing, so missing settings or scripts add no
            // text. Unlike the other apply methods, no line break is appended here.
            var template = TemplatesUtils.ConvertScriptPlaceholdersInConnectionTemplate(TemplatesUtils.ReplaceTemplateMarksByValues(new StringBuilder(designItemTemplate), mapping, operationId).ToString(), operationId)
                                            .Append(settings?.GeneralScript)
                                            .Append(settings?.BeamSegmentScript).ToString();

            // update data of connection
            ConnectionTemplate templateObj = ModelConvert.JsonToObject<ConnectionTemplate>(template);
            connectionData.SetConnectionProp(templateObj.ConnectionProp);

            // clear connection prop dictionary
            connectionData.ConnectionProp.Commands.Clear();

            // create commands from templates
            foreach (KeyValuePair<int, ConnectionCmdData> t in templateObj.ConnectionProp.Commands)
            {
                // Scripts are replaced before each command is stored.
                UpdateCommandData(t.Value, settings);
                connectionData.ConnectionProp.Commands.Add(t.Value.Id, t.Value);
            }

            if (settings != null)
            {
                using (var scriptEngine = ScriptEngineFactory.CreateScriptEngine(scriptContext, model))
                {
                    // Passing true makes each operation apply its plate and bolt grid editor data
                    // during the replay.
                    ExecuteModifyConnectionStep(scriptEngine, connectionData, (ConnectionModel)model, true);
                }
            }
            // Returns true even when settings is null and nothing was executed.
            return true;
        }

        /// <summary>
        /// Replaces an added member's script through SetActionScript, or a cleat's ActionScript,
        /// with the matching non-empty setting. Null settings or empty scripts leave the command as
        /// it is.
        /// </summary>
        private void UpdateCommandData(ConnectionCmdData command, IApplyTemplateSettings settings)
        {
            if (settings == null)
                return;

            if (command is AddedMemberData addedMember)
            {
                // update member
                if (!String.IsNullOrEmpty(settings.AddedMemberScript))
                {
                    addedMember.SetActionScript(settings.AddedMemberScript);
                }
            }
            else if (command is CleatData cleatCmd)
            {
                if (!String.IsNullOrEmpty(settings.BoltReinforcementScript))
                {
                    // set script
                    cleatCmd.ActionScript = settings.BoltReinforcementScript;
                }
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            this.Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing only clears the script engine factory reference and then sets the flag.
        /// CommandFactory is kept. With disposing false, only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        this.ScriptEngineFactory=null;
                    }
                    catch
                    {
                    }
                }
                disposedValue=true;
            }
        }

        /// <summary>
        /// Records the exception as an error nonconformity with a new Guid, the last executed
        /// command id and the exception message. A NotActiveBeamException is lowered to a warning.
        /// </summary>
        private void HandleException(IScriptExecutionContext scriptContext, Exception ex)
        {
            GALVENO.Services.NonConformity.NonConformitySeverity severity = GALVENO.Services.NonConformity.NonConformitySeverity.Error;

            if (ex is SyneLin.Connections.NotActiveBeamException)
            {
                severity = GALVENO.Services.NonConformity.NonConformitySeverity.Warning;
            }

            OperationError error = new OperationError(Guid.NewGuid());

            error.SetSeverity(severity);
            error.SetOperationId(scriptContext.LastExecutedCommand);
            error.SetMessage(ex.Message);

            scriptContext.NonConformities.Add(error);
        }

        /// <summary>
        /// Records a segment failure under the negated last command id; for example, command 4 is
        /// reported as -4. ColdFormCssNotWeldableException becomes a warning that carries the
        /// exception's item Guid. Any other exception becomes an error with a new Guid.
        /// </summary>
        private void HandleSegmentException(IScriptExecutionContext scriptContext, Exception ex)
        {
            ConNonconformityBase error;

            if (ex is SyneLin.Connections.ColdFormCssNotWeldableException coldFormException)
            {
                error = new OperationError(coldFormException.ItemGuid);
                error.SetSeverity(GALVENO.Services.NonConformity.NonConformitySeverity.Warning);
                error.SetOperationId(-scriptContext.LastExecutedCommand);
                error.SetMessage(coldFormException.Message);
            }
            else
            {
                error = new OperationError(Guid.NewGuid());
                error.SetSeverity(GALVENO.Services.NonConformity.NonConformitySeverity.Error);
                error.SetOperationId(-scriptContext.LastExecutedCommand);
                error.SetMessage(ex.Message);
            }

            scriptContext.NonConformities.Add(error);
        }

        /// <summary>
        /// Replays every operation of the sequence in order on the model. Each operation's command
        /// is looked up by ID, its parameter is created and its command executed. When
        /// applyEditorData is set, the command's editor data is applied next, and then the
        /// parameter is stored. Any failure in one operation is recorded and the loop continues. A
        /// null sequence does nothing.
        /// </summary>
        private void ExecuteModifyConnectionStep(IConnectionScriptEngine scriptEngine, ConnectionData connectionData, ConnectionModel model, bool applyEditorData = false)
        {
            ConnectionPropData connectionProp = connectionData.ConnectionProp;

            if (connectionData.ManufacturingSequence != null)
            {
                foreach (ManufacturingOperationData op in connectionData.ManufacturingSequence.Operations)
                {
                    // Set before the try so that a failure is tagged with this operation's id.
                    scriptEngine.Context.LastExecutedCommand = op.ID;

                    try
                    {
                        SyneLin.Connections.Data.ConnectionCmdData connectionCmd = connectionProp.Commands[op.ID];
                        object result = this.CommandFactory.CreateCommandParameter(scriptEngine, connectionCmd);
                        this.CommandFactory.CreateCommand(op.CommandId).ExecuteCommand(scriptEngine.Context, result, model);

                        // ApplyEditorData runs before the new parameter is stored below, so its
                        // connector grid lookup in model.Parameters does not yet see this run's
                        // result.
                        if (applyEditorData)
                        {
                            ApplyEditorData(scriptEngine, model, op.CommandId, connectionData, connectionCmd);
                        }
                        model.Parameters[op.ID] = result;
                    }
                    catch (Exception ex)
                    {
                        HandleException(scriptEngine.Context, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the plate editor and bolt grid editor data of the command to the parts created by it.
        /// </summary>
        private void ApplyEditorData(IConnectionScriptEngine scriptEngine, IConnectionModel model, Guid commandId, ConnectionData connectionData, ConnectionCmdData cmd)
        {
            // get plate
            PlateDataBase plateData;

            // A segment stub is turned into plate data first. Other commands are used directly
            // when they are PlateDataBase, and otherwise plateData is null and the plate branch is
            // skipped.
            if (cmd is BeamSegmentStubData segStub)
                plateData = segStub.CreatePlateFromStub();
            else
                plateData = cmd as PlateDataBase;

            // Filled lazily by the first branch that needs parts and reused by the later branches,
            // so the operation's parts are fetched at most once.
            IEnumerable<IConnectionPart> connectionParts = null;

            if (plateData?.PlateEditor != null)
            {
                if (plateData.PlateEditor.Count > 0)
                {
                    connectionParts = connectionData.GetPartsFromOperation(model, cmd.Id);

                    foreach (var part in connectionParts)
                    {
                        if (part is IPlate modelPlate)
                        {
                            //get the right editor data with id from stub
                            PlateEditorData editorData = plateData.PlateEditor.FirstOrDefault(plateEditorData => plateEditorData.PlateId == modelPlate.Id);

                            // With no editor entry for this plate id, the first entry is used as a
                            // fallback. This happens only when the plate's PartType or the first
                            // entry's PartType is the default value.
                            if (editorData == null)
                            {
                                if (modelPlate.PartType == default(ConnectionPartType) || plateData.PlateEditor[0].PartType == default(SyneLin.Connections.Data.PlateEditor.PartType))
                                    editorData = plateData.PlateEditor[0];
                            }

                            if (editorData != null)
                            {
                                // Plate geometry is only edited when the matched editor entry has
                                // bolt grid editors.
                                if (editorData.BoltGridEditors.Any())
                                {
                                    var plateEditorSource = modelPlate.GetPlateEditorSource();
                                    if (plateEditorSource != null)
                                    {
                                        // The model's used beam ids are extended with those from
                                        // the plate editor source, skipping ids already present.
                                        List<int> usedBeamIds = modelPlate.GetUsedBeamIds(model);
                                        foreach (var beamId in plateEditorSource.UsedBeamIDs)
                                        {
                                            if (!usedBeamIds.Contains(beamId))
                                                usedBeamIds.Add(beamId);
                                        }

                                        // The whole PlateEditor list is passed, not only the
                                        // matched entry. A null result skips applying.
                                        var polygons = GeometryCreation.GetConDesignPolygonOrig(GeometryCreation.CreatePlateRegion(modelPlate.Geometry, modelPlate.LCS), modelPlate.PartType, usedBeamIds, plateData.PlateEditor, 0d, null);

                                        if (polygons != null)
                                        {
                                            // Fetched again from the model, so the extra ids from
                                            // the editor source are used only to build the
                                            // polygons.
                                            usedBeamIds = modelPlate.GetUsedBeamIds(model);
                                            modelPlate.ApplyPlateEditorData(scriptEngine.Context, model, polygons.Item1, polygons.Item2, usedBeamIds);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            IBoltableData boltableData = cmd as IBoltableData;
            if (boltableData?.Fastening?.EditorData != null)
            {
                // For a connector grid command, the grid with Id equal to the command id must
                // exist, or First throws InvalidOperationException. Only the first bolt grid
                // editor is applied, and gridParam may be null.
                if (commandId == ConnectionCmdTypes.ConnectorGridCommandGuid)
                {
                    IFastenerGrid fastenerGrid = model.ConnectorGrids.Values.First(grid => grid.Id == cmd.Id);
                    IConnectorGridParam gridParam = model.Parameters.Values.FirstOrDefault(item => (item as IConnectorGridParam)?.OperationId == cmd.Id) as IConnectorGridParam;
                    model.PlateEditorService.ApplyBoltGridEditor(fastenerGrid, boltableData.Fastening.EditorData.BoltGrids.FirstOrDefault(), gridParam);
                }
                else
                {
                    if (connectionParts == null)
                    {
                        connectionParts = connectionData.GetPartsFromOperation(model, cmd.Id);
                    }

                    // For other boltable commands, the editor data is spread over the grids of
                    // every plate part of the operation.
                    ApplyBoltGridEditors(model, connectionParts, boltableData.Fastening.EditorData);
                }
            }

            // For each plate, index counts that plate's non-null grids. A grid joined to a
            // first-type plate takes Fastening1's BoltGrids[index] if one exists, and otherwise a
            // second-type grid takes Fastening2's. For example, grids A and B on a first-type
            // plate take entries 0 and 1.
            if (cmd is TimberConnectingPlateData timberPlate)
            {
                FasteningData firstFastening = timberPlate.Fastening1;
                FasteningData secondFastening = timberPlate.Fastening2;

                if (connectionParts == null)
                {
                    connectionParts = connectionData.GetPartsFromOperation(model, cmd.Id);
                }

                foreach (var part in connectionParts)
                {
                    if (part is IPlate plate)
                    {
                        var fastenerGrids = model.GetConnectorGridByPlate(plate);
                        if (fastenerGrids != null)
                        {
                            int index = 0;
                            foreach (var fastenerGrid in fastenerGrids)
                            {
                                if (fastenerGrid != null)
                                {
                                    bool onFirstPlate = fastenerGrid.ConnectedParts.Any(gridPart => gridPart.Plate != null && (int)gridPart.Plate.PartType == FirstFasteningPlateType);
                                    bool onSecondPlate = fastenerGrid.ConnectedParts.Any(gridPart => gridPart.Plate != null && (int)gridPart.Plate.PartType == SecondFasteningPlateType);

                                    if (onFirstPlate && firstFastening.EditorData.BoltGrids.Count > index)
                                    {
                                        model.PlateEditorService.ApplyBoltGridEditor(fastenerGrid, firstFastening.EditorData.BoltGrids[index], null);
                                    }
                                    else if (onSecondPlate && secondFastening.EditorData.BoltGrids.Count > index)
                                    {
                                        model.PlateEditorService.ApplyBoltGridEditor(fastenerGrid, secondFastening.EditorData.BoltGrids[index], null);
                                    }

                                    // Advances for each non-null grid even when no editor was
                                    // applied, so entries stay aligned with grid positions.
                                    index++;
                                }
                            }
                        }
                    }
                }
            }

            // Each gusset member with editor data runs over the same parts and grids, each
            // starting from its own first bolt grid entry.
            if (cmd is TimberGussetPlateData gussetPlate)
            {
                if (connectionParts == null)
                {
                    connectionParts = connectionData.GetPartsFromOperation(model, cmd.Id);
                }

                foreach (IBoltableData memberData in gussetPlate.TimberGussetMembers)
                {
                    if (memberData?.Fastening?.EditorData != null)
                    {
                        ApplyBoltGridEditors(model, connectionParts, memberData.Fastening.EditorData);
                    }
                }
            }
        }

        /// <summary>
        /// On each plate part, the n-th non-null grid takes BoltGrids[n]. Extra grids get nothing
        /// and extra entries go unused. For example, grids [g0, null, g1] with two entries give g0
        /// entry 0 and g1 entry 1.
        /// </summary>
        private static void ApplyBoltGridEditors(IConnectionModel model, IEnumerable<IConnectionPart> connectionParts, AnchoringEditorData2 anchoringEditor)
        {
            foreach (var part in connectionParts)
            {
                if (part is IPlate plate)
                {
                    var fastenerGrids = model.GetConnectorGridByPlate(plate);
                    if (fastenerGrids != null)
                    {
                        int index = 0;
                        foreach (var fastenerGrid in fastenerGrids)
                        {
                            if (fastenerGrid != null)
                            {
                                if (anchoringEditor.BoltGrids.Count > index)
                                {
                                    model.PlateEditorService.ApplyBoltGridEditor(fastenerGrid, anchoringEditor.BoltGrids[index], null);
                                }

                                index++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A model of the connection's members alone: the beam segments of the manufacturing
        /// sequence replayed on a new model of the given model's node, without the operations on them.
        /// </summary>
        public IConnectionModel BuildConnectionModelBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData, IConnectionModel model)
        {
            // Uses the given model's node id when model is non-null. Otherwise it converts the
            // node from the connection data. ManufacturingSequence must be non-null here.
            var beams = new ConnectionModel(model?.NodeId ?? ModelConvert.ConvertConnectionData(connectionData));
            using (var scriptEngine = ScriptEngineFactory.CreateScriptEngine(scriptContext, beams))
            {
                foreach (var op in connectionData.ManufacturingSequence.Operations.Where(o => o.CommandId == ConnectionCmdTypes.CreateSegmentCommandGuid))
                {
                    scriptContext.LastExecutedCommand = op.ID;
                    try
                    {
                        // Segment failures go through HandleSegmentException, so they are recorded
                        // under negated ids and the remaining segments still run.
                        var result = CommandFactory.CreateCommandParameter(scriptEngine, connectionData.ConnectionProp.Commands[op.ID]);
                        CommandFactory.CreateCommand(op.CommandId).ExecuteCommand(scriptContext, result, beams);
                        beams.Parameters[op.ID] = result;
                    }
                    catch (Exception ex)
                    {
                        HandleSegmentException(scriptContext, ex);
                    }
                }
            }

            return beams;
        }
    }
}
