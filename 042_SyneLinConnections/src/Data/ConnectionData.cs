using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored definition of a connection: the parameters of its operations and the sequence in
  /// which the connection builder replays them to build the model.
  /// </summary>
  [DataContract]
  public class ConnectionData
  {
    [DataMember]
    public ConnectionPropData ConnectionProp { get; set; } = new ConnectionPropData();

    [DataMember]
    public ManufacturingSequenceData ManufacturingSequence { get; set; } = new ManufacturingSequenceData();

    /// <summary>The id of the node that the connection stands at (the model's NodeId).</summary>
    public int NodeId { get; set; }

    /// <summary>
    /// Takes the operations' parameters of a template over into a dictionary of this connection's
    /// own, so that clearing or filling it leaves the template's untouched.
    /// </summary>
    public void SetConnectionProp(ConnectionPropData connectionProp)
    {
      this.ConnectionProp = new ConnectionPropData { Commands = new Dictionary<int, ConnectionCmdData>(connectionProp.Commands) };
    }

    /// <summary>
    /// Stores the parameters of an executed command under the operation id and appends the
    /// operation to the manufacturing sequence.
    /// </summary>
    public ManufacturingOperationData CreateManufacturingOperation(int operationId, Guid commandId, ConnectionCmdData cmdData)
    {
      this.ConnectionProp.Commands[operationId] = cmdData;
      var operation = new ManufacturingOperationData { ID = operationId, CommandId = commandId };
      this.ManufacturingSequence.Operations.Add(operation);
      return operation;
    }

    // The names under which the connection editor reads the sequence and the parameters.
    public ManufacturingSequenceData Sequence { get => ManufacturingSequence; set => ManufacturingSequence = value; }

    public ConnectionPropData Properties { get => ConnectionProp; set => ConnectionProp = value; }

    /// <summary>The parts of the model that the operation made.</summary>
    public IEnumerable<Model.IConnectionPart> GetPartsFromOperation(Model.IConnectionModel model, int operationId)
    {
      return model.PartsByOperationId(operationId);
    }
  }
}
