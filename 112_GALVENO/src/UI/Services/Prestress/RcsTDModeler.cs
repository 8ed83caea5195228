using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Proxy for TendonDesigner Modeler
	/// </summary>
	internal class RcsTDModeler : GALVENO.Concrete.SingleCheckProject.IRcsModeler
	{
		#region Fields

		private GALVENO.Prestress.TendonDesignerProject.IModeler modeler;

		private TendonDesignerViewModel viewModel;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="modeler">instance IModeler by TendonDesigner</param>
		/// <param name="viewModel">instance of TendonDesignerViewModel</param>
		public RcsTDModeler(GALVENO.Prestress.TendonDesignerProject.IModeler modeler, TendonDesignerViewModel viewModel)
		{
			// The modeler is dereferenced below without a null check, so it must not be null here
			// even though the other methods test it for null.
			this.modeler = modeler;
			this.viewModel = viewModel;

			// RCS is always present; PRSTRS is only added or removed later through
			// SetOnOffFunctionalityTDA.
			Functionality = new List<RcsFuncion>();
			Functionality.Add(RcsFuncion.RCS);

			if (modeler.GetFunctionality().Contains(GALVENO.Prestress.TendonDesignerProject.TDFunction.Tendons))
			{
			}

			if (modeler.GetFunctionality().Contains(GALVENO.Prestress.TendonDesignerProject.TDFunction.PostTensioning))
			{
			}
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets functionality for TendonDesigner
		/// </summary>
		public IList<RcsFuncion> Functionality { get; set; }
		#endregion Properties

		#region Public Methods
		/// <summary>
		/// Return the functionality of the prestress modeler.
		/// </summary>
		public IList<RcsFuncion> GetFunctionality()
		{
			// Functionality has a public setter and may be set to null; a fresh empty list is then
			// returned, so additions made to it are lost.
			if (Functionality == null)
			{
				IList<RcsFuncion> prestressModelerFunctionality = new List<RcsFuncion>();
				return prestressModelerFunctionality;
			}
			else
			{
				return Functionality;
			}
		}

		/// <summary>
		/// Sets on off functionality TDA creates/eliminates tendons functionality.
		/// </summary>
		/// <param name="on">if set to <c>true</c> [on].</param>
		public void SetOnOffFunctionalityTDA(bool on)
		{
			// GetFunctionality returns the live list when it is set, so Add and Remove below
			// change Functionality itself.
			RcsFuncion foundFunc = GetFunctionality().FirstOrDefault(c => c == RcsFuncion.PRSTRS);

			if (on)
			{
				// The Any check keeps PRSTRS in the list at most once when switched on repeatedly.
				if (!GetFunctionality().Any(c => c == RcsFuncion.PRSTRS))
				{
					GetFunctionality().Add(RcsFuncion.PRSTRS);
				}
			}
			else if (!on)
			{
				if (GetFunctionality().Any(c => c == RcsFuncion.PRSTRS))
				{
					GetFunctionality().Remove(RcsFuncion.PRSTRS);
				}
			}
		}

		/// <summary>
		/// Save current model into current file.
		/// </summary>
		/// <returns>True if save was successful othewise False.</returns>
		public bool Save()
		{
			// Without a modeler, saving reports failure instead of throwing.
			return modeler != null && modeler.Save();
		}

		/// <summary>
		/// Save a new file in selected path.
		/// </summary>
		/// <param name="path"></param>
		/// <returns>True if save was successful othewise False.</returns>
		public bool SaveAs(string path)
		{
			// The view model is told about the new path only after the modeler saved successfully.
			if (modeler != null && modeler.SaveAs(path))
			{
				if (viewModel != null)
				{
					viewModel.RefreshAfterChangeprojectName(path);
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Filter for saving file window.
		/// </summary>
		/// <returns>File name filter.</returns>
		public string SaveFileFilter()
		{
			if (modeler != null)
			{
				return modeler.SaveFileFilter();
			}
			// An empty filter is returned when there is no modeler to ask.
			return string.Empty;
		}

		/// <summary>
		/// Name, and path of the loaded file.
		/// </summary>
		/// <returns>Full name of the file.</returns>
		public string FilePath()
		{
			if (modeler != null)
			{
				return modeler.FilePath();
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion Public Methods
	}
}
