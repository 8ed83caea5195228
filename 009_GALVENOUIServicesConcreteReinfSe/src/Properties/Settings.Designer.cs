namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter.Properties
{
	// NOTA: Esta classe é gerada automaticamente pela classe 
	//   ApplicationSettingsBase para implementar facilidades de armazenamento
	//   de configurações de fato. Para adicionar ou remover membros, edite o arquivo
	//   .settings (no Designer do Visual Studio) ou faça modificações manuais aqui.
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
	public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		public Settings()
		{
		}

		private static Settings defaultInstance = ((Settings)( global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
		{
		}

		private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
		{
		}
	
        public static Settings Default
		{
			get { return defaultInstance; }
		}
    }
}
