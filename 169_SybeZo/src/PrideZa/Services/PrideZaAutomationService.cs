/*
 * Answers automation queries from library helpers, the current Redux state and the connection
 * calculation service. Library queries pass a country code to MprlQueryHelper and map each
 * returned tuple to a LibraryItem, with the first item as the name, the second as the designation
 * and the third as the source. Project queries read the cross-section or material container from
 * the state's data container storage and return each item's Guid as text along with its numeric
 * id. The connection query finds a connection by id, converts its numbered path through the model
 * path and blocks until the calculation service returns. Each public query logs its entry, then
 * catches any exception, logs it and returns null instead of throwing.
 */
using CI.Common;
using CI.DataModel;
using CI.ServicesCommon.Notifications;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using SyneLin.IdeaProject;
using SyneLin.IdeaProject.Stucture;
using SyneLin.MPRL;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.Services
{
   public class PrideZaAutomationService : IPrideZaApp
   {
      private readonly IIdeaLogger _logger = Log.Tracer(Abc.LoggerNames.PrideZa);
      private readonly Redux.IStore<State> _store;
      private IMprlManager Mprl { get; set; }
      private IConnHiddenCalcService ConnectionCalcService { get; set; }
      private IApplicationBIM _bim;
      private bool _disposed;

      public PrideZaAutomationService(Redux.IStore<State> param, IMprlManager mprl, IConnHiddenCalcService connCalcService)
      {
         _logger = Log.Tracer(Abc.LoggerNames.PrideZa);
         Mprl = mprl;
         _store = param;
         ConnectionCalcService = connCalcService;
      }

      public IApplicationBIM BIM
      {
         get { return _bim; }
         set { _bim = value; }
      }

      public List<LibraryItem> GetCssInMPRL(CountryCode countryCode)
      {
         _logger.Info($"{nameof(GetCssInMPRL)} countrycode: {countryCode}");
         try
         {
            // An empty library result gives an empty list, not null; null is returned only after
            // an exception.
            return MprlQueryHelper.GetMprlCss(countryCode).Select(m =>
            {
               return new LibraryItem
               {
                  Name = m.Item1,
                  Designation = m.Item2,
                  Source = m.Item3,
               };
            }).ToList();

         }
         catch (Exception ex)
         {
            _logger.Error($"{nameof(GetCssInMPRL)} countrycode:{countryCode}", ex);
            return null;
         }

      }

      public List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode)
      {
         _logger.Info($"{nameof(GetMaterialsInMPRL)} countrycode: {countryCode}");
         try
         {
            return MprlQueryHelper.GetMprlMaterials(countryCode).Select(m =>
            {
               return new LibraryItem
               {
                  Name = m.Item1,
                  Designation = m.Item2,
                  Source = m.Item3,
               };
            }).ToList();

         }
         catch (Exception ex)
         {
            _logger.Error($"{nameof(GetMaterialsInMPRL)} countrycode:{countryCode}", ex);
            return null;
         }
      }

      public List<ProjectItem> GetCssInProject()
      {
         _logger.Info($"{nameof(GetCssInProject)} START");
         try
         {
            // The state is read fresh on each call, so the list reflects the store at the moment
            // of the call.
            var cssContainer = DataContainerStorage(_store.GetState()).GetContainer<ICrossSection>();
            return cssContainer.Select(css => new ProjectItem
            {
               Guid = css.Guid.ToString(),
               Id = css.NumId,
            }).ToList();
         }
         catch (Exception ex)
         {
            _logger.Error($"{nameof(GetCssInProject)} START", ex);
            return null;
         }

      }

      public List<ProjectItem> GetMaterialsInProject()
      {
         _logger.Info($"{nameof(GetMaterialsInProject)} START");
         try
         {
            var materialContainer = DataContainerStorage(_store.GetState()).GetContainer<IMaterial>();
            return materialContainer.Select(material => new ProjectItem
            {
               Guid = material.Guid.ToString(),
               Id = material.NumId,
            }).ToList();
         }
         catch (Exception ex)
         {
            _logger.Error($"{nameof(GetMaterialsInProject)} START", ex);
            return null;
         }

      }

      public ConnectionData GetConnectionModel(int connectionId)
      {
         _logger.Info($"{nameof(GetConnectionModel)} connectionId: {connectionId}");
         try
         {
            var state = _store.GetState();
            var containerConnection = DataContainerStorage(state).GetContainer<IConnectionPoint>();
            var modelProvider = state.GetModelPath();

            // The id is looked up in the connection container of the current state.
            var connection = containerConnection.GetById(connectionId);
            // The connection's numbered path becomes a path built from the current model path, and
            // the calculation service opens that path as its project.
            var selectedDir = modelProvider.ToSyneLinPath(connection.GetNumberedPath());
            var resultTask = ConnectionCalcService.GetConnectionModel(selectedDir);
            // The caller's thread blocks until the worker task finishes; a failure inside the task
            // surfaces here as an AggregateException, which the catch below logs before it returns
            // null.
            resultTask.Wait();
            return resultTask.Result;
         }
         catch (Exception ex)
         {
            _logger.Error($"{nameof(GetConnectionModel)}", ex);
            return null;
         }
      }

      /// <summary>
      /// A null state gives null storage rather than an exception at this point.
      /// </summary>
      private static IContainerStorage DataContainerStorage(State state)
      {
         if (state == null)
            return null;

         return state.DataContainerStorage();
      }

      protected virtual void Dispose(bool disposing)
      {
         if (!_disposed)
         {
            _disposed = true;
         }
      }

      public void Dispose()
      {
         Dispose(disposing: true);
      }
   }
}
