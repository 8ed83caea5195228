/*
 * Turns report paragraphs into ReportParagraphVM objects for the GUI, choosing header, binding and
 * children from the paragraph's ID. The public CreateReportParagraphVM matches known IDs and
 * passes a resource header and an optional property path to the private overload. That overload
 * binds IsChecked two-way to the named property on dataContext, or collapses the VM when no path
 * is given. IDs that are null or unmatched get a plain VM with a fixed header. RetrieveParagraphID
 * reads the ParagraphID back from a VM.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using SyneLin.Controls.Report;
using SyneLin.WsBasicTypes.Report;
using Binding = System.Windows.Data.Binding;

namespace PrideZa.SMember.ViewModels.Report
{
    /// <summary>
    /// Factory class for Report View Model, used also for lazy-loading of ReportParagraphVM children (subparagraphs)
    /// </summary>
	public class SMemberReportParagraphVMFactory: IReportParagraphVMFactory
	{
        /// <summary>
        /// Creation of Report Paragraph View Model for GUI
        /// </summary>
		public ReportParagraphVM CreateReportParagraphVM(ReportParagraph paragraph, object dataContext)
        {
            var id = paragraph.ID;
            if (id != null)
            {
                // SMemberResults and SMemberMaterialResults pass a null property path, so their
                // VMs end up collapsed instead of bound.
                switch (id)
                {
                    case ReportParagraphID.SMemberResultsInput: 
                        return CreateReportParagraphVM(Resource.SMemberReport_ResultsInput, Page.UpdateDirectory(34074), paragraph, dataContext);
                    case ReportParagraphID.SMemberInput:
                        return CreateReportParagraphVM(Resource.SMemberReport_Input, Page.UpdateDirectory(34633), paragraph, dataContext);
                    case ReportParagraphID.SMemberResultsData:
                        return CreateReportParagraphVM(
							Resource.SMemberReport_ResultsData,
							Page.UpdateDirectory(34091),
							paragraph,
							dataContext);
                    case ReportParagraphID.SMemberMaterials:
                        return CreateReportParagraphVM(
							Resource.SMemberReport_Materials,
	                        Page.UpdateDirectory(34122),
							paragraph,
							dataContext);
                    case ReportParagraphID.SMemberResults:
                        return CreateReportParagraphVM(Resource.SMemberReport_Results, null, paragraph, dataContext);
	                case ReportParagraphID.SMemberRebarsMain:
		                return CreateReportParagraphVM(Resource.SMemberReport_RebarsMain, Page.UpdateDirectory(34049), paragraph, dataContext);
	                case ReportParagraphID.SMemberMaterialResults:
							// Only this case supplies children, and CreateChildren builds them
							// again on every call rather than deferring them.
							return CreateReportParagraphVM(
								Resource.SMemberReport_MaterialResults, 
				                 null,
								paragraph,
								dataContext,
								 CreateChildren(dataContext));
                }
            }
            // Reached for a null ID or one that matches no case; this VM gets no binding and keeps
            // its default IsChecked, IsDraggable and Visibility.
            var paragraphVM = new ReportParagraphVM();
	        paragraphVM.Header = Page.UpdateDirectory(34652);
	        paragraphVM.ParagraphID = paragraph.ID;
            return paragraphVM;
        }

        /// <summary>
        /// Creation of children (subparagraphs) of Report Paragraph View Model for menu  - lazy-loading
        /// </summary>
        /// <param name="dataContext">Data context for paragraph children</param>
        /// <returns>List of Report Paragraph View Models for GUI</returns>
        private object CreateChildren(object dataContext)
        {
            // Both children are added to this one list, and childrenParagraphs is only another
            // reference to it, so the returned list holds two entries.
            var reportsParagraphs = new List<object>();

            var childrenParagraphs = reportsParagraphs;
            // Each child is non-draggable and, having a null property path, collapsed; both
            // children carry the same ID.
            childrenParagraphs.Add(this.CreateReportParagraphVM(
                Resource.SMemberReportChild_First,
                null,
                new ReportParagraph { ID = Page.UpdateDirectory(34671) },
                dataContext,
                isDraggable: false));
            
            childrenParagraphs = reportsParagraphs;
            childrenParagraphs.Add(this.CreateReportParagraphVM(
                Resource.SMemberReportChild_Second,
                null,
                new ReportParagraph { ID = Page.UpdateDirectory(34671) },
                dataContext,
                isDraggable: false));

            return reportsParagraphs;
        }

        /// <summary>
        /// Retrieves report paragraph ID from report paragraph view model
        /// </summary>
        /// <param name="paragraph">Report paragraph view model</param>
        /// <returns>Report paragraph ID</returns>
        public string RetrieveParagraphID(object paragraph)
        {
            // Any other object, including null, yields null.
            if (paragraph is ReportParagraphVM)
            {
                return (paragraph as ReportParagraphVM).ParagraphID;
            }

            return null;
        }

		private ReportParagraphVM CreateReportParagraphVM(
			string header,
			string propertyName,
			ReportParagraph paragraph,
			object dataContext,
			object children = null,
			bool isDraggable = true)
		{
			var vm = new ReportParagraphVM();
			vm.Header = header;
			vm.ParagraphID = paragraph.ID;
			// This starting value holds only when no binding is set below.
			vm.IsChecked = true;

			vm.IsDraggable = isDraggable;

			if (propertyName != null)
			{
				// The path is resolved against dataContext; TwoWay writes the checkbox state back
				// to that property, and the source value replaces the true set above.
				Binding binding = new Binding(propertyName);
				binding.Source = dataContext;
				binding.Mode = BindingMode.TwoWay;
				BindingOperations.SetBinding(
					vm,
					ReportParagraphVM.IsCheckedProperty,
					binding);
			}
			else
			{
				// Without a property to bind, the paragraph is hidden, though it still keeps any
				// children it was given.
				vm.Visibility = Visibility.Collapsed;
			}

			// Here children is either null or the list built by CreateChildren.
			vm.Children = children;

			return vm;
		}
	}
}
