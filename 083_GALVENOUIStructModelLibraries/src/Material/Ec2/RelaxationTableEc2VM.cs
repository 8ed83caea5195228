using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
	/// <summary>
	/// View model for editing a relaxation table: ratio rows each with their own delta rows, or one
	/// common delta table shared by all ratios. Edits stay in local lists until SaveToData writes
	/// them back.
	/// </summary>
	internal class RelaxationTableEc2VM : NotifyPropertyChangedImpl
	{
		private IList<RatioRelaxation> relaxations;
		private IRelaxationTableByTableEN dataTable;
		private RatioRelaxation actualRatioRelaxation;
		private IList<DeltaRatio> actualDeltaRatios;
		private IList<DeltaRatio> commonDeltaRatios;
		private bool oneDeltaTable;

		/// <summary>
		/// Gets a list of relaxation ratios.
		/// </summary>
		public IList<RatioRelaxation> Relaxations => this.relaxations;

		/// <summary>
		/// Gets a list of delta ratios.
		/// </summary>
		public IList<DeltaRatio> ActualDeltaRatios => this.actualDeltaRatios;

		/// <summary>
		/// Initializes a new instance of <see cref="RelaxationTableEc2VM"/>.
		/// </summary>
		/// <param name="dataTable">Relaxation table used concrete code.</param>
		public RelaxationTableEc2VM(IRelaxationTableByTableEN dataTable)
		{
			this.dataTable = dataTable;
			this.LoadFromData();
		}

		/// <summary>
		/// Sets a list of selected deltas. Usually there will be one item. Used for multi-selection.
		/// </summary>
		public IEnumerable SelectedRelaxationItems
		{
			set
			{
				// Both selections are reset first so an empty or null selection leaves no stale
				// row or delta list behind.
				this.actualRatioRelaxation = null;
				this.actualDeltaRatios = null;

				if (value != null)
				{
					// Only the first selected item counts; with multi-selection the rest are
					// ignored, and a non-RatioRelaxation item yields null.
					foreach (object item in value)
					{
						this.actualRatioRelaxation = item as RatioRelaxation;
						break;
					}
				}

				// In common-table mode the delta grid always shows the shared list, whatever row
				// is selected.
				if (this.oneDeltaTable)
				{
					this.actualDeltaRatios = this.commonDeltaRatios;
				}
				else
				{
					if (this.actualRatioRelaxation != null)
					{
						this.actualDeltaRatios = this.actualRatioRelaxation.Deltas;
					}
				}

				this.RaisePropertyChanged(nameof(this.ActualDeltaRatios));
				this.RaisePropertyChanged(nameof(this.ActualRatioString));
			}
		}

		/// <summary>
		/// Gets the string representation of the selected Ratio.
		/// </summary>
		public string ActualRatioString
		{
			get
			{
				string result = Resources.NoSelected;
				if (this.oneDeltaTable)
				{
					// With a common table the label spans the whole ratio range, for example rows
					// 0, 0.5 and 0.8 give "0 - 0.8"; with no rows it stays "not selected".
					if (this.relaxations.Any())
					{
						double min = this.relaxations.Min(it => it.Ratio);
						double max = this.relaxations.Max(it => it.Ratio);

						CoeffConverter converter = new CoeffConverter();
						result = string.Format("{0} - {1}", converter.Convert(min, typeof(double), null, Thread.CurrentThread.CurrentUICulture),
							converter.Convert(max, typeof(double), null, Thread.CurrentThread.CurrentUICulture));
					}
				}
				else
				{
					if (this.actualRatioRelaxation != null)
					{
						CoeffConverter converter = new CoeffConverter();
						result = string.Format("{0}", converter.Convert(this.actualRatioRelaxation.Ratio, typeof(double), null, Thread.CurrentThread.CurrentUICulture));
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Gets the relaxation table name.
		/// </summary>
		public string MaterialName => this.dataTable.Material.Name;

		/// <summary>
		/// Gets or sets a value indicating whether the delta-ratio table is common.
		/// </summary>
		public bool OneDeltaTable
		{
			get => this.oneDeltaTable;
			set
			{
				// Setting the same value raises no notifications and keeps the current delta list.
				if (value != this.oneDeltaTable)
				{
					this.oneDeltaTable = value;

					if (this.oneDeltaTable)
					{
						this.actualDeltaRatios = this.commonDeltaRatios;
					}
					else
					{
						if (this.actualRatioRelaxation != null)
						{
							this.actualDeltaRatios = this.actualRatioRelaxation.Deltas;
						}
						else
						{
							this.actualDeltaRatios = null;
						}
					}

					this.RaisePropertyChanged(nameof(this.OneDeltaTable));
					this.RaisePropertyChanged(nameof(this.ActualDeltaRatios));
					this.RaisePropertyChanged(nameof(this.ActualRatioString));
				}
			}
		}


		/// <summary>
		/// Loads all data from relaxation table to corresponding item.
		/// </summary>
		public void LoadFromData()
		{
			// Init replaces every list, so calling LoadFromData again discards unsaved edits
			// instead of appending to them.
			this.Init();

			int id;
			id = 0;
			foreach (IRatioRelaxationTable vRR in this.dataTable.RatioRelaxation)
			{
				// Row ids are positions in load order, starting at 0 for ratios and restarting at
				// 0 for each delta list.
				RatioRelaxation rr = new RatioRelaxation(vRR.Ratio, vRR.FinalRelaxation, id);

				int idDelta;
				idDelta = 0;
				foreach (IRatioDeltatTable vRD in vRR.DeltatTable)
				{
					rr.Deltas.Add(new DeltaRatio(vRD.RelativeRelaxation, vRD.Deltat, idDelta));
					idDelta++;
				}

				this.relaxations.Add(rr);
				id++;
			}

			id = 0;
			foreach (IRatioDeltatTable vCD in this.dataTable.CommonDeltatTable)
			{
				this.commonDeltaRatios.Add(new DeltaRatio(vCD.RelativeRelaxation, vCD.Deltat, id));
				id++;
			}

			// The backing field is set directly, so no change notification is raised during load.
			this.oneDeltaTable = this.dataTable.UseCommonDeltatTable;
		}

		/// <summary>
		/// Saves all data of this vieweModel into relaxation table in <see cref="dataTable"/>.
		/// </summary>
		/// <returns><c>True</c> if the data are saved correctly, <c>false</c> otherwise.</returns>
		public bool SaveToData()
		{
			// Nothing is written unless every check passes, so a rejected save leaves the data
			// table untouched.
			if (!this.CheckData())
			{
				return false;
			}

			// Remember detail of relaxation rows for djalraNixws save
			IDictionary<int, Tuple<IRatioRelaxationTable, IDictionary<int, IRatioDeltatTable>>> detailRRs = new Dictionary<int, Tuple<IRatioRelaxationTable, IDictionary<int, IRatioDeltatTable>>>();
			// The existing rows are collected by position here, but the loop below rebuilds both
			// tables from scratch and does not read this dictionary.
			int id = 0;
			foreach (IRatioRelaxationTable ratio in this.dataTable.RatioRelaxation)
			{
				Tuple<IRatioRelaxationTable, IDictionary<int, IRatioDeltatTable>> data = new Tuple<IRatioRelaxationTable, IDictionary<int, IRatioDeltatTable>>(ratio, new Dictionary<int, IRatioDeltatTable>());
				detailRRs.Add(id, data);

				int idDelta = 0;
				foreach (IRatioDeltatTable vRD in ratio.DeltatTable)
				{
					data.Item2.Add(idDelta, vRD);
					idDelta++;
				}

				id++;
			}

			// save ratio-rows with delta-rows
			this.dataTable.UseCommonDeltatTable = this.oneDeltaTable;
			// Clearing and re-adding writes the rows in the order they have in this view model.
			this.dataTable.RatioRelaxation.Clear();
			foreach (RatioRelaxation item in this.relaxations)
			{
				RatioRelaxationTable newData = new RatioRelaxationTable();
				newData.Ratio = item.Ratio;
				newData.FinalRelaxation = item.Relaxation;

				foreach (DeltaRatio delta in item.Deltas)
				{
					RatioDeltatTable newDelta = new RatioDeltatTable();
					newDelta.Deltat = delta.Delta;
					newDelta.RelativeRelaxation = delta.Ratio;

					newData.DeltatTable.Add(newDelta);
				}

				this.dataTable.RatioRelaxation.Add(newData);
			}

			// save common delta-rows
			this.dataTable.CommonDeltatTable.Clear();
			foreach (DeltaRatio delta in this.commonDeltaRatios)
			{
				RatioDeltatTable newDelta = new RatioDeltatTable();
				newDelta.Deltat = delta.Delta;
				newDelta.RelativeRelaxation = delta.Ratio;

				this.dataTable.CommonDeltatTable.Add(newDelta);
			}

			// inform the concrete code about changed data
			this.dataTable.Modify();
			return true;
		}

		/// <summary>
		/// Checks the table data accordocg the contraints.
		/// </summary>
		/// <returns><c>True</c> if the data is OK, <c>false</c> otherwise.</returns>
		public bool CheckData()
		{
			// Order matters: the row count is checked first because First and Last below need at
			// least one row.
			if (this.relaxations.Count < 2)
			{
				MessageBox.Show(Resources.MinNumberRowsFinalRelaxation, Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}

			// The ratio column must start at zero and end at no more than 1.0, for example 0, 0.5,
			// 0.7, 1.0.
			if (!this.relaxations.First().Ratio.IsZero())
			{
				MessageBox.Show(Resources.FirstValFinalRelaxationZero, Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}

			if (!this.relaxations.Last().Ratio.IsLesserOrEqual(1.0d))
			{
				MessageBox.Show(Resources.LastValFinalRelaxationOne, Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}

			bool first;

			first = true;
			double last = 0;
			foreach (RatioRelaxation item in this.Relaxations)
			{
				if (first)
				{
					last = item.Ratio;
					first = false;
				}
				else
				{
					// Ratios must rise strictly; an equal neighbour, such as 0.5 followed by 0.5,
					// is rejected like a drop.
					if (last.IsGreaterOrEqual(item.Ratio))
					{
						MessageBox.Show(Resources.RatioValsFinalRelaxationAscending, Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
						return false;
					}
					last = item.Ratio;
				}
			}

			// Only the delta table in use is validated: each row's own list, or the common list.
			if (!this.oneDeltaTable)
			{
				foreach (RatioRelaxation relax in this.Relaxations)
				{
					// The ratio label goes into the error text so the user can see which row
					// failed.
					string ratio = string.Format("{0} {1}", Resources.Ratio, relax.Ratio);
					IList<DeltaRatio> deltas = relax.Deltas;

					// Every ratio row needs at least two delta rows with strictly rising Delta
					// values; the Ratio column of the deltas is not checked.
					if (deltas.Count < 2)
					{
						MessageBox.Show(string.Format("{0} - {1} {2}", Resources.MinNumberRowsRelativeDecrease, Resources.Ratio, ratio), Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
						return false;
					}

					first = true;
					double lastDelta = 0;
					foreach (DeltaRatio delt in deltas)
					{
						if (first)
						{
							lastDelta = delt.Delta;
							first = false;
						}
						else
						{
							if (lastDelta.IsGreaterOrEqual(delt.Delta))
							{
								MessageBox.Show(string.Format("{0} - {1} {2}", Resources.DeltaValsRelativeDecreaseAscending, Resources.Ratio, ratio), Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
								return false;
							}
							lastDelta = delt.Delta;
						}
					}
				}
			}
			else
			{
				if (this.commonDeltaRatios.Count < 2)
				{
					MessageBox.Show(string.Format("{0}", Resources.MinNumberRowsRelativeDecrease), Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
					return false;
				}

				first = true;
				double lastDelta = 0;
				foreach (DeltaRatio delt in this.commonDeltaRatios)
				{
					if (first)
					{
						lastDelta = delt.Delta;
						first = false;
					}
					else
					{
						if (lastDelta.IsGreaterOrEqual(delt.Delta))
						{
							MessageBox.Show(Resources.DeltaValsRelativeDecreaseAscending, Resources.RelaxationTable, MessageBoxButton.OK, MessageBoxImage.Error);
							return false;
						}
						lastDelta = delt.Delta;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Initializes all list - empty.
		/// </summary>
		private void Init()
		{
			// The per-row delta lists live in each RatioRelaxation, so only the common list needs
			// creating here.
			this.relaxations = new List<RatioRelaxation>();
			this.actualDeltaRatios = null;
			this.commonDeltaRatios = new List<DeltaRatio>();

			this.actualRatioRelaxation = null;
		}
	}

	/// <summary>
	/// Class represents ratio and relative relaxation.
	/// </summary>
	internal class RatioRelaxation : NotifyPropertyChangedImpl
	{
		private double ratio;
		private double relaxation;
		private int idRow;
		private IList<DeltaRatio> deltas;

		public RatioRelaxation()
		{
			this.ratio = 0.0d;
			this.relaxation = 0.0d;
			// An idRow of -1 marks a row created in the grid rather than loaded from data.
			this.idRow = -1;
			this.deltas = new List<DeltaRatio>();
		}

		/// <summary>
		/// Initializes a new instance of <see cref="RatioRelaxation"/>.
		/// </summary>
		/// <param name="ratio">Ratio.</param>
		/// <param name="relaxation">Relaxation value.</param>
		/// <param name="idRow">Value of row identifier.</param>
		public RatioRelaxation(double ratio, double relaxation, int idRow)
		{
			this.ratio = ratio;
			this.relaxation = relaxation;
			this.idRow = idRow;
			this.deltas = new List<DeltaRatio>();
		}

		/// <summary>
		/// Gets deltas.
		/// </summary>
		public IList<DeltaRatio> Deltas => this.deltas;

		/// <summary>
		/// Gets and sets Ratio.
		/// </summary>
		public double Ratio
		{
			get => this.ratio;
			set
			{
				this.ratio = value;
				this.RaisePropertyChanged(nameof(this.Ratio));
			}
		}

		/// <summary>
		/// Gets and sets Relaxation.
		/// </summary>
		public double Relaxation
		{
			get => this.relaxation;
			set
			{
				this.relaxation = value;
				this.RaisePropertyChanged(nameof(this.Relaxation));
			}
		}
	}

	/// <summary>
	/// Class represents Ratio a deltas.
	/// </summary>
	internal class DeltaRatio : NotifyPropertyChangedImpl
	{
		private double ratio;
		private double delta;
		private int idRow;

		public DeltaRatio()
		{
			this.ratio = 0.0d;
			this.delta = 0.0d;
			// An idRow of -1 marks a row created in the grid rather than loaded from data.
			this.idRow = -1;
		}


		/// <summary>
		/// Initializes a new instance of <see cref="DeltaRatio"/>.
		/// </summary>
		/// <param name="ratio">Ratio.</param>
		/// <param name="delta">Delta.</param>
		/// <param name="idRow">Value of row identifier.</param>
		public DeltaRatio(double ratio, double delta, int idRow)
		{
			this.ratio = ratio;
			this.delta = delta;
			this.idRow = idRow;
		}

		/// <summary>
		/// Gets and sets Ratio.
		/// </summary>
		public double Ratio
		{
			get => this.ratio;
			set
			{
				this.ratio = value;
				this.RaisePropertyChanged(nameof(this.Ratio));
			}
		}

		/// <summary>
		/// Gets and sets Delta.
		/// </summary>
		public double Delta
		{
			get => this.delta;
			set
			{
				this.delta = value;
				this.RaisePropertyChanged(nameof(this.Delta));
			}
		}
	}
}
