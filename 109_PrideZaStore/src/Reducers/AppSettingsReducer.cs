/*
 * Reducer for the application settings state. Only project creation and project opening replace
 * the state. The settings are loaded from the provider for the project's root location. System
 * settings and code settings are then initialized with the code type derived from the project's
 * country code. Every other action returns the incoming state unchanged.
 */
namespace PrideZa.Store.Reducers
{
   using System.Collections.Immutable;

   using PrideZa.Store.States;
   using PrideZa.Store.Actions;
   using PrideZa.Store.Model;

   using Redux;

   using CI.Common;
   using CI.ApplicationSettings;
   using GALVENO.StructModel.StructuralMember;
   using CI.DataModel;
   using GALVENO.StructModel.Libraries.Material;
   using PrideZa.SettingsStore.Services;

   internal class AppSettingsReducer
   {
      private readonly IAppSettingsProvider appSettingsProvider;

      internal AppSettingsReducer(IAppSettingsProvider appSettingsProvider)
      {
         this.appSettingsProvider = appSettingsProvider;
      }

      public AppSettingsState Invoke(AppSettingsState appSettings, IAction action)
      {
         if (action is ProjectAction projAct)
         {
            // Other ProjectAction kinds fall through and keep the current settings.
            if (action is CreateProjectAction || action is OpenProjectAction)
            {
               var location = projAct.Project.ProjectLocation;
               AppSettingsState state = new AppSettingsState
               {
                  AppSettings = appSettingsProvider.Get(location.Root)
               };
               // Both calls use the same code type. The new state is returned only after they have
               // run.
               state.AppSettings.InitializeAppSettings(SettingsType.SystemSettings, projAct.Project.ProjectInfo.CountryCode.GetCodeType());
               state.AppSettings.InitializeAppSettings(SettingsType.CodeSettings, projAct.Project.ProjectInfo.CountryCode.GetCodeType());
               return state;
            }
         }
         return appSettings;
      }
   }
}
