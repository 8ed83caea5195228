/*
 * Backs the home section with ten module tiles, a news list loaded from the feed address in the
 * resources, and the recent files list of the shared RecentFilesManager. A read of News that finds
 * no list starts a background load, whose completion raises a News change so the binding reads
 * again. Recent file changes arrive as an event and are passed to the UI thread as a RecentFiles
 * change. When a recent file cannot be opened, the user may drop it from the list.
 */
using SyneLin.Common;
using SyneLin.Controls;
using PrideZa.Diagnostics;
using PrideZa.Importer.Services;
using PrideZa.Plugin;
using PrideZa.Plugin.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Threading;


namespace PrideZa.ViewModels
{
    internal class HomeSectionViewModel : SectionViewModel
	{
		/// <summary>
		/// Null until the background load has stored a result; the News getter uses null to decide
		/// whether to start a load.
		/// </summary>
		private IEnumerable<NewsViewModel> news;				
		private RecentFilesManager recentFileManager;
		private readonly IWebProxy webProxy;

		public HomeSectionViewModel(ViewModel mainViewModel, IWebProxy webProxy)
			: base(mainViewModel)
		{
			this.recentFileManager = RecentFilesManager.Instance;
			// Each change of the shared recent files list reaches OnRecentFilesChanged.
			this.recentFileManager.RecentFilesChanged += OnRecentFilesChanged;
			this.webProxy = webProxy;
		}

        static IIdeaLogger ideaLogger = LoggerFactory.Create("HomeSectionViewModel.cs");

        /// <summary>
        /// Ten tiles, each starting its module through ActivateModuleCommand; a new array is built
        /// on every read.
        /// </summary>
        public override IEnumerable<ModuleViewModel> Modules
		{
			get 
			{
				return new []
				{
					new ModuleViewModel(Resources.UITexts.ConcreteAnalysisCaption, "AppSrc/Images/icons/ico_detail.png", mainViewModel.ActivateModuleCommand, Module.Detail), 
					new ModuleViewModel(Resources.UITexts.ConnectionCaption, "AppSrc/Images/icons/ico_connection.png", mainViewModel.ActivateModuleCommand, Module.Connection),
					new ModuleViewModel(Resources.UITexts.FlexuralDesignCaption, "AppSrc/Images/icons/ico_flexuraldesign.png", mainViewModel.ActivateModuleCommand, Module.Rcs), 
					new ModuleViewModel(Resources.UITexts.BeamDesignCaption, "AppSrc/Images/icons/ico_beamdesign.png", mainViewModel.ActivateModuleCommand, Module.Beam),
					new ModuleViewModel(Resources.UITexts.ColumnDesignCaption, "AppSrc/Images/icons/ico_columndesign.png", mainViewModel.ActivateModuleCommand, Module.Column),
					new ModuleViewModel(Resources.UITexts.FrameDesignCaption, "AppSrc/Images/icons/ico_frame.png", mainViewModel.ActivateModuleCommand, Module.Frame),
					new ModuleViewModel(Resources.UITexts.SlabCalcCaption, "AppSrc/Images/icons/ico_slab.png", mainViewModel.ActivateModuleCommand, Module.Slab),
					new ModuleViewModel(Resources.UITexts.GcssCaption, "AppSrc/Images/icons/ico_gcss.png", mainViewModel.ActivateModuleCommand, Module.Gcss),
                    new ModuleViewModel(Resources.UITexts.CorbelCaption, "AppSrc/Images/icons/ico_corbel.png", mainViewModel.ActivateModuleCommand, Module.Corbel),
					new ModuleViewModel(Resources.UITexts.BimCaption, "AppSrc/Images/icons/ico_bim.png", mainViewModel.ActivateModuleCommand, Module.Bim)

				};
			}
		}

	
		public IEnumerable<NewsViewModel> News
		{
			get 
			{
				// A read while news is null starts a load and returns null at once; the list only
				// appears after the completion notice below.
				if (news == null)
				{
                    var url = Resources.UrlNewsFeed;

					var backgroundWorker = new BackgroundWorker();
					// Runs off the UI thread and keeps at most 10 news items, with titles cut to
					// 55 and summaries to 130 in length.
					backgroundWorker.DoWork += (sender, e) => { news = ReadItems(this.webProxy, url, 10, 55, 130); };
					// When the getter runs on the UI thread, the worker raises this back on it,
					// and the binding then reads News again and gets the stored list.
					backgroundWorker.RunWorkerCompleted += (sender, e) => this.OnPropertyChanged("News");

					backgroundWorker.RunWorkerAsync();
				}

				return news;
			}
		}        

		public override Product Product  
		{
			get { return Product.Home; }
		}

		public IEnumerable<RecentFileRecord> RecentFiles
		{  
			get 
			{
				// Read from the manager each time, so a RecentFiles change notice is enough to
				// refresh the view.
				return this.recentFileManager.GetRecentFiles();
			}
		}

		internal void OpenFile(RecentFileRecord rfr)
		{
			var fullFilePath = rfr.FileName;
			try
			{
				// A missing file is thrown into the catch block below, so a missing file and a
				// failed open lead to the same question.
				if (!File.Exists(fullFilePath))
                {
                    ideaLogger.Info($"HomeSectionViewModel.OpenFile(RecentFileRecord rfr) FileNotFoundException - file [{fullFilePath}]");

                    throw new FileNotFoundException($"File [{fullFilePath}] not found");
				}

				// open the file
				this.mainViewModel.OpenFile(fullFilePath);
			}
			catch (Exception ex)
			{
                ideaLogger.Error($"HomeSectionViewModel.OpenFile(RecentFileRecord rfr) file [{fullFilePath}]", ex);

                // The resource text is followed directly by the path, with nothing added between
                // them.
                var message = $"{Resources.UITexts.FileNotFoundExceptionMessage}{fullFilePath}";

                ideaLogger.Info($"HomeSectionViewModel.OpenFile - show question dialog [{message}]");

                if (ShowMessageBoxYesNo(message, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
                    ideaLogger.Info($"HomeSectionViewModel.OpenFile Yes");

                    // Only a Yes answer removes the record; No leaves it in the list.
                    this.recentFileManager.RemoveRecentFile(rfr);
				}
                else
                {
                    ideaLogger.Info($"HomeSectionViewModel.OpenFile No");
                }
			}
		}

		protected void OnRecentFilesChanged(object sender, EventArgs arg)
		{
			// The event may come from any thread; BeginInvoke queues the notice on the UI
			// dispatcher and returns without waiting.
			Application.Current.Dispatcher.
				BeginInvoke(DispatcherPriority.Normal,
							new Action(() => this.OnPropertyChanged("RecentFiles")));
		}

		/// <summary>
		/// The news of the feed at the url: at most maxNumberOfNews items, titles and summaries cut to
		/// the lengths given (<see cref="NewsControl.CreateNews"/>).
		/// </summary>
		private static IEnumerable<NewsViewModel> ReadItems(IWebProxy webProxy, string url, int maxNumberOfNews, int maxTitleLength, int maxSummaryLength)
		{
			return NewsControl.CreateNews(webProxy, url, maxNumberOfNews, maxTitleLength, maxSummaryLength);
		}

		/// <summary>
		/// Asks the user the question in the program's message box and gives back the answer.
		/// </summary>
		private static MessageBoxResult ShowMessageBoxYesNo(string message, MessageBoxButton button, MessageBoxImage image)
		{
			return PrideZa.Controls.MessageBox.Show(message, button, image);
		}
	}
}
