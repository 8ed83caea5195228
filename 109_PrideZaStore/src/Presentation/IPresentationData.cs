/*
 * The data a presentation layer reads: the project, its storage and structural model, and the
 * drawing setups. The list of selected items is the only part that can be set.
 */
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.OpenModel;
using PrideZa.Store.States;
using System.Collections.Generic;


namespace PrideZa.Store.Presentation
{
	public interface IPresentationData
	{
		IIdeaProject Project { get; }

		DrawingSetup DrawingSetup { get; }

		ResultsDrawingSetup ResultsDrawingSetup { get; }

		IContainerStorage Storage { get; }

		IStructuralModel StructuralModel { get; }

		List<SelectedItem> SelectedItems { get; set; }
	}
}
