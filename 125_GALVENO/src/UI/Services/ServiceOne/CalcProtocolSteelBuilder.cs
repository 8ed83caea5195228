/*
 * Builds a WPF FlowDocument for a calculation protocol. A project data block comes first when
 * project data is given, followed by each presenter from the GlobalPresenterProvider in index
 * order. InputParam carries the inputs, and each of its checked members may be null.
 */
using System.Windows;
using System.Windows.Documents;
namespace GALVENO.UI.Services.ServiceOne
{
	public class CalcProtocolSteelBuilder
	{


		public CalcProtocolSteelBuilder()
		{
		}

		public FlowDocument GenerateDocument(InputParam inputParameters)
		{
			FlowDocument flowDocument = new FlowDocument();

			if (inputParameters.ProjectData != null)
			{
				AddProjectDataChapter(inputParameters, flowDocument);
			}


			// Runs even without project data; it returns early and leaves the document unchanged
			// when no presenter provider is set.
			GenerateEasyDocument(inputParameters, flowDocument);

			return flowDocument;
		}

		private void GenerateEasyDocument(InputParam inputParameters, FlowDocument document)
		{
			if (inputParameters.GlobalPresenterProvider == null)
			{
				return;
			}

			int objectCout = inputParameters.GlobalPresenterProvider.GetNumObjects();

			for (int count = 0; count < objectCout; count++)
			{
				object presenter = null;
				object context = null;

				// The provider fills presenter and context by reference for each index. A null
				// presenter is skipped. A Section receives its context as DataContext. A presenter
				// that is neither a Section nor a BlockUIContainer is not added.
				inputParameters.GlobalPresenterProvider.GetObject(count, ref presenter, ref context);

				if (presenter != null)
				{
					if (presenter is Section)
					{
						(presenter as Section).DataContext = context;
						document.Blocks.Add((presenter as Section));
					}

					if (presenter is BlockUIContainer)
					{
						document.Blocks.Add((presenter as BlockUIContainer));
					}
				}
			}
		}

		private void AddProjectDataChapter(InputParam inputParameters, FlowDocument document)
		{
			GALVENO.UI.StructModel.ProjectDataPresenter projPresenter = new GALVENO.UI.StructModel.ProjectDataPresenter();
			projPresenter.DataContext = inputParameters.ProjectData;

			document.Blocks.Add(projPresenter);
		}

		/// <summary>
		/// Binds a beam list view to the CheckMember container and appends it as a block.
		/// </summary>
		private void AddBeamList(InputParam inputParameters, FlowDocument document)
		{
			GALVENO.UI.StructModel.SteelStructureView.BeamListDocumentView beamList = new GALVENO.UI.StructModel.SteelStructureView.BeamListDocumentView();
			beamList.DataContext = inputParameters.CheckMember;

			document.Blocks.Add(beamList);
		}

		/// <summary>
		/// Members are plain settable properties; GenerateDocument checks ProjectData and
		/// GlobalPresenterProvider for null before using them.
		/// </summary>
		public class InputParam
		{
			public InputParam()
			{
			}

			public CI.ProjectData.IProjectData ProjectData { get; set; }

			public string TypeOfDocument { get; set; }

			public Results.GlobalPresenterProvider GlobalPresenterProvider { get; set; }

			public CI.DataModel.IContainer CheckMember { get; set; }
		}
	}
}
