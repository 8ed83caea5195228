/*
 * Gives each opened connection its own Unity container. The container holds the IMprlManager, a
 * units provider and a private editor context, plus everything ConnectionRegistration adds. The
 * command factory, the owner and the persistence object all work against that one container.
 * GetModel builds a fresh builder and model, hands the model's connection operations to the
 * context, and regenerates the connection. Until GetModel has run, EditorContext.ConnectionModel
 * stays null.
 */
using Unity;
using CI.ApplicationSettings.PreDesign;
using CI.ServiceTypes;
using CI.WSTransmitter;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Service;
using SyneLin.ConnectionBuilder;
using SyneLin.MPRL;
using System;
using SyneLin.ConnectionService;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
  public class ConnectionInProject : IConnectionInProject
  {
    private IScriptExecutionContext sriptExecutionContext;

    private IConnectionCommandFactory connectionCommandFactory;

    private int connectionId;

    private readonly MyContext myContext;

    private readonly OwnerImpl owner;

    private IConItemModel ConItemModel { get; set; }
    private IConnItemPersitence Data { get; set; }

    public ConnectionInProject(IMprlManager mprlManager, ConnectionDataContract dataContract, int connectionId) 
    {
      this.connectionId = connectionId;
      IUnityContainer container = new UnityContainer();
      // Adds Unity's diagnostic extension so that resolution failures in this container report
      // more detail.
      container.AddExtension(new Unity.Diagnostic());
      container.RegisterInstance(mprlManager);

      container.RegisterInstance<IUnitsProvider>(new UnitsProvider());

      myContext = new MyContext();
      myContext.DataWs = dataContract;
      myContext.Rounding = CI.ApplicationSettings.PreDesign.PreferredRounding.Polska;
      // Registered as the instance for IConnectionEditorContextProvider, so anything the container
      // resolves against that interface shares this object, its DataWs and its Rounding.
      container.RegisterInstance<IConnectionEditorContextProvider>(myContext);

      ConnectionRegistration.RegisterAll(container);

      // The command factory and the owner both use the same container; OwnerImpl builds a second
      // ConnectionCommandFactory over it for its library command factory.
      connectionCommandFactory = new ConnectionCommandFactory(container);
      owner = new OwnerImpl(container);

      Data = new ConnItemPersitence(owner, dataContract);
      
      sriptExecutionContext = new ConnEditorScriptContext(Data, null);
    }

    public IConnectionEditorContext EditorContext
    {
      get
      {
        return myContext;
      }
    }

    public IConItemChecks GetConItemChecks()
    {
      throw new NotImplementedException();
    }

    public IConItemFEM GetConItemFEM()
    {
      throw new NotImplementedException();
    }

    public IConItemModel GetModel()
    {
      
      // Each call creates a new builder, script context and model and overwrites ConItemModel, so
      // repeated calls regenerate from Data rather than reuse the earlier model.
      IConnectionBuilder connectionBuilder = new ConnectionBuilder(new ScriptEngineFactory(), connectionCommandFactory);
      
      ConnEditorScriptContext context = new ConnEditorScriptContext(Data, null);
      ConItemModel = new ConItemModel(Data,
       connectionBuilder, context);

      // Has to come before anyone reads EditorContext.ConnectionModel; until Set is called, that
      // property is null through the ?. operator.
      myContext.Set(ConItemModel.ConnectionOperations);
      
      ConItemModel.FullRegenerateConnection();

      return ConItemModel;
    }

    /// <summary>
    /// Acts as both the context provider and the context itself: ActualContext returns this same
    /// object, so every consumer sees one shared state.
    /// </summary>
    private class MyContext : IConnectionEditorContextProvider, IConnectionEditorContext
    {
      private IConnectionOperations ConnectionOperations { get; set; }

      internal MyContext()
      {
      }

      internal void Set(IConnectionOperations connectionOperations)
      {
        ConnectionOperations = connectionOperations;
      }

      public IConnectionEditorContext ActualContext
      {
        get
        {
          return this;
        }
      }

      public ConnectionDataContract DataWs { get; set; }

      public IConnectionModel ConnectionModel => ConnectionOperations?.ConnectionModel;
      /// <summary>
      /// Represents units rounding rules
      /// </summary>
      public PreferredRounding Rounding { get; set; }
    }

    /// <summary>
    /// Owner handed to the persistence layer. It exposes the per-connection container, and its
    /// UnitsProvider getter creates a new provider on each read, separate from the instance
    /// registered in the container.
    /// </summary>
    private class OwnerImpl : IConnEditorItemOwner
    {
      internal OwnerImpl(IUnityContainer container)
      {
        this.Container = container;
        this.LibCmdFactory = new LibCommandFactory(this.Container, new ConnectionCommandFactory(this.Container));
      }

      public IUnityContainer Container { get; private set; }

      public IUnitsProvider UnitsProvider => new UnitsProvider();

      public LibCommandFactory LibCmdFactory { get; private set; }

      public IConnectionIO InputOutputManager => throw new NotImplementedException();

      public PaletteSettingData PaletteSettings => throw new NotImplementedException();
    }
  }
}
