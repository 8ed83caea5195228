/*
 * Edits, deletes, exports, imports and extends the prestressing tendons of the current design
 * member, keeping the tendon collection, the structural model, its containers and the 3D scene in
 * step. The editing operations share one sequence: swap in a wait cursor, clear
 * availableMainRefresh, change the model through TendonOperation, refresh the affected tendon
 * containers, commit the structural model, then set the flag back, call RefreshInfo and UpdateView
 * and put the cursor back. Export and import exchange tendons as XML text through file dialogs.
 * SetTendonsBinding rebuilds the Tendons collection when the design member changes, wiring its
 * selection events and connecting each tendon's source geometry to this view model.
 */
using CI.Common;
using CI.ControlLibraryWpf;
using CI.DataModel;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.TendonDesignerProject.FairControl;
using GALVENO.Prestress.TendonDesignerProject.Shapes;
using GALVENO.Services.Common;
using GALVENO.Services.Prestress;
using GALVENO.Services.Setup;
using GALVENO.Services.Tendons;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Standards;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Models;
using GALVENO.UI.Presentation.DesignMemberEditor;
using GALVENO.UI.Presentation.Services.Prestress;
using GALVENO.UI.Services.Prestress.Properties;
using PrideZa.Diagnostics;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Xml.Linq;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
		/// <summary>
		/// Moves the selected tendons of one kind by a Y/Z offset entered in a dialog. Bonded
		/// tendons take priority: pretensioned ones are moved only when no eligible bonded tendon
		/// is selected, so a mixed selection moves just the bonded ones.
		/// </summary>
		private void MoveTendons()
		{
			if (ActualDesignMember == null)
				return;
			if (Tendons == null || Tendons.SelectedTendons == null || !Tendons.SelectedTendons.Any())
				return;
			// A bonded tendon qualifies only when neither its XY nor its XZ projection is locked.
			var selectedBondedTendons = Tendons.SelectedBondedTendons.OfType<TendonViewModel>().Where(it => !it.SourceGeometry.DataProjectionXY.Locked && !it.SourceGeometry.DataProjectionXZ.Locked).ToList();
			// A pretensioned tendon qualifies only when its geometry is an in-line group; other
			// pretensioned geometries are left out of the move.
			var selectedPretensionedTendons = Tendons.SelectedPretensionedTendons.OfType<TendonViewModel>().
				Where(it => it.Tendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupInLine).ToList();
			IEnumerable<TendonViewModel> selectedTendons = null;
			if (selectedBondedTendons != null && selectedBondedTendons.Any())
			{
				Project.ContainerStorage.GetContainer<IBondedTendon>();
				selectedTendons = selectedBondedTendons;
			}
			else if (selectedPretensionedTendons != null && selectedPretensionedTendons.Any())
			{
				Project.ContainerStorage.GetContainer<IPretensionedTendon>();
				selectedTendons = selectedPretensionedTendons;
			}
			if (selectedTendons == null || !selectedTendons.Any())
				return;
			// The dialog model is preset to move mode with zero offsets and one copy, so
			// confirming without edits moves by nothing.
			var copyVm = new MoveCopyViewModel();
			copyVm.IsMoveOnly = true;
			copyVm.OffsetY = 0.0;
			copyVm.OffsetZ = 0.0;
			copyVm.Copies = 1;
			var dlgWindow = new PropEditDialog(Project.ContainerStorage, container, copyVm, false, null);
			dlgWindow.ShowDialog();
			// Only an explicit cancel aborts; nothing has been changed at this point.
			if (dlgWindow.DialogResult == false)
				return;

			// The previous cursor is kept so it can be put back once the move is done.
			var tmpCursor = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;

			availableMainRefresh = false;
			foreach (var t in selectedTendons)
			{
				// Offsets are applied to the tendon model; the geometry view models below are only
				// told to re-read their values.
				TendonOperation.MoveTendon(t.Tendon, copyVm.OffsetY, copyVm.OffsetZ);
			}


			// The model is committed once, after every tendon has been moved.
			Project.StructuralModel.Commit();
			TendonCommand.RaiseCanExecuteChanged();

			// Only the currently shown tendon's geometry view model is refreshed. For span
			// geometry the span points of each changed projection are reset and re-announced, e.g.
			// offsets Y=0.1, Z=0 reset only the XY spans.
			if (Tendons.ActualTendon != null)
			{
				if (Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DSpansViewModel)
				{
					if (!Extension.IsZero(copyVm.OffsetY))
					{
						(Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).ResetPointsSpanXY();
						Tendons.ActualTendon.SourceGeometry.NotifyPropertyChanged("SpansXY");
					}
					if (!Extension.IsZero(copyVm.OffsetZ))
					{
						(Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).ResetPointsSpanXZ();
						Tendons.ActualTendon.SourceGeometry.NotifyPropertyChanged("SpansXZ");
					}
				}
				else if (Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DPolygonsViewModel)
				{
				}
				else if (Tendons.ActualTendon.SourceGeometry is TendonSourceGeometryPretensionedGroupInLineViewModel)
				{
					// For in-line pretensioned groups the Y offset is announced as the begin/end X
					// offsets and the Z offset as the begin/end Y offsets; the scene is announced
					// once if either offset was non-zero.
					var isMoved = false;
					if (!Extension.IsZero(copyVm.OffsetY))
					{
						(Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged("BeginOffsetX");
						(Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged("EndOffsetX");
						isMoved = true;
					}
					if (!Extension.IsZero(copyVm.OffsetZ))
					{
						(Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged("BeginOffsetY");
						(Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged("EndOffsetY");
						isMoved = true;
					}
					if (isMoved)
					{
						(Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged("Scene");
					}
				}
			}

			// Main refresh is enabled again before RefreshInfo and UpdateView, so those calls see
			// the finished move.
			availableMainRefresh = true;
			RefreshInfo();
			UpdateView();

			Mouse.OverrideCursor = tmpCursor;
		}

		/// <summary>
		/// Deletes one tendon and then picks another to select. The model removal is tried first;
		/// if TendonOperation.RemoveTendon reports failure the method returns before the cursor,
		/// scene or collection are touched.
		/// </summary>
		[Obsolete]
		private void DeleteTendon(TendonViewModel deletedTendon)
		{
			if (deletedTendon == null || deletedTendon.Tendon == null)
				return;

			var loadCase = deletedTendon.Tendon.LoadCase;
			// The view model index is one-based; minus one gives the list position that the
			// selection logic below reuses after the removal.
			var index = deletedTendon.Index - 1;


			if (!TendonOperation.RemoveTendon(deletedTendon.Tendon, Project, ActualDesignMember))
				return;

			var tmpCursor = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;

			availableMainRefresh = false;
			//deselection
			Tendons.SelectTendon(null, false);


			// The 3D view is looked up by region and view name; when it is not found only the
			// scene update is skipped.
			var view = regionManager.Regions["MainRegion"].GetView("View3D");
			if (view != null)
			{
				var scene = view as SceneControl3D;
				RemoveTendonFromScene(scene.ViewPort, deletedTendon.Tendon, true);
			}

			// Results of the tendon's load case are marked as not present and stage results
			// cleared, as they were computed with this tendon.
			SetHasResult(deletedTendon.Tendon.LoadCase, false);
			TendonsStageResultProvider.Clear();
			Tendons.RemoveTendon(deletedTendon);
			designMembersViewModel.ActualDesignMember.DataChanged(null);

			// Only the container matching the deleted tendon's kind is refreshed; any other view
			// model type throws.
			if (deletedTendon is BondedTendonViewModel)
				Project.ContainerStorage.GetContainer<IBondedTendon>().Refresh(false);
			else if (deletedTendon is PretensionedTendonGroupViewModel)
				Project.ContainerStorage.GetContainer<IPretensionedTendon>().Refresh(false);
			else
				throw new NotImplementedException("Unexpected tendon type");

			Project.StructuralModel.Commit();

			// The geometry is disconnected and released after the commit, while the tendon view
			// model itself is released only at the very end, after the selection has moved to
			// another tendon.
			deletedTendon.SourceGeometry.DisconnectFromMainVM(this);
			deletedTendon.SourceGeometry.Release();



			//pokud se prave mazany tendon je podle members stejny s aktualnim loadcasem a nasledne je vybrany pro zobrazeni tendon z predesleho loadcaseu
			//vybirani predesle loadcasu zpusobi, ze se obnovi vetsina gridu ma 3d, to zpusobi nepoužitelnost myši na gridu.
			//Takže, je nutno vybrat pro zobrazeni tendon stejného loadcasu jako je project.actualmembers 
			if (designMembersViewModel.ActualDesignMember.IsLoadCaseContext)
			{
				// Scans the list keeping the latest tendon that shares the deleted tendon's load
				// case and has an allocated member in the current load-case part. Once the scan
				// reaches the old index with a match in hand it stops, so a match at or before
				// that position wins; otherwise the last match in the whole list is taken.
				// Example: deleted at index 2, matches at 0 and 4, gives tendon 0.
				var members = designMembersViewModel.ActualDesignMember.ActualLoadCasePartContext.Members;
				int i = 0;
				ITendon selTendon = null;
				foreach (var tendon in Tendons)
				{
					if (tendon.Tendon.LoadCase == loadCase) //jen nove vybrane co maji stejny loadcase
					{
						// Every tendon here is expected to implement ITendonSolverData.
						if ((tendon.Tendon as ITendonSolverData).Allocation.Any(d => members.Contains(d))) //ten co ma stejny s aktualnimi members
						{
							selTendon = tendon.Tendon;
						}
					}

					if (i == index && selTendon != null)
						break;

					i++;
				}
				Tendons.SelectTendon(selTendon, false);
			}
			else
			{
				// Outside load-case context the tendon now at the deleted position is selected,
				// clamped to the last one: deleting the last of three (index 2) leaves two, so
				// index becomes 1. An empty list gives -1 and clears the selection.
				if (index >= Tendons.Count)
					index = Tendons.Count - 1;
				if (index > -1)
					Tendons.SelectTendon(Tendons[index].Tendon, false);
				else
					Tendons.SelectTendon(null, false);
			}
            TendonCommand.RaiseCanExecuteChanged();
            availableMainRefresh = true;
			RefreshInfo();
			UpdateView();
			

			deletedTendon.Release();
			Mouse.OverrideCursor = tmpCursor;
		}


		/// <summary>
		/// Deletes each unlocked tendon of the given set, skipping nulls, locked tendons and those
		/// the model refuses to remove. Containers are refreshed and the model committed once after
		/// the loop, and then the last remaining tendon is selected.
		/// </summary>
		private void DeleteTendons(IEnumerable<TendonViewModel> deletedTendons)
		{
			// A set made only of locked tendons returns before the cursor or refresh flag are
			// changed.
			if (deletedTendons == null || !deletedTendons.Any(it => !it.Locked))
				return;

			var tmpCursor = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;

			availableMainRefresh = false;
			bool isPretensioned = false;
			bool isBonded = false;

			var regionView = regionManager.Regions["MainRegion"].GetView("View3D");
			var scene = regionView as SceneControl3D;
			foreach (var deletedTendon in deletedTendons)
			{
				if (deletedTendon != null && deletedTendon.Tendon != null && !deletedTendon.Locked)
				{
					// Here the geometry is disconnected before the removal is attempted.
					deletedTendon.SourceGeometry.DisconnectFromMainVM(this);
					if (!TendonOperation.RemoveTendon(deletedTendon.Tendon, Project, ActualDesignMember))
						continue;

					if (scene != null)
						RemoveTendonFromScene(scene.ViewPort, deletedTendon.Tendon);

					SetHasResult(deletedTendon.Tendon.LoadCase, false);
					TendonsStageResultProvider.Clear();
					Tendons.RemoveTendon(deletedTendon);

					// The flags record which containers need a refresh after the loop, instead of
					// refreshing per tendon.
					if (deletedTendon is BondedTendonViewModel)
						isBonded = true;
					else if (deletedTendon is PretensionedTendonGroupViewModel)
						isPretensioned = true;
					else
						throw new NotImplementedException("Unexpected tendon type");

					deletedTendon.SourceGeometry.Release();
					deletedTendon.Release();
				}
			}

			//deselection
			Tendons.SelectTendon(null, false);

			// Each container is refreshed at most once per call, and only if a tendon of that kind
			// was actually removed.
			if (isBonded)
				Project.ContainerStorage.GetContainer<IBondedTendon>().Refresh(false);
			if (isPretensioned)
				Project.ContainerStorage.GetContainer<IPretensionedTendon>().Refresh(false);
			designMembersViewModel.ActualDesignMember.DataChanged(null);
			Project.StructuralModel.Commit();

			// The scene is invalidated once after all removals; it is null when the 3D view is
			// missing or is not a SceneControl3D.
			scene?.ViewPort.Invalidate();


			// Selects the last remaining tendon, or clears the selection when none are left.
			var index = Tendons.Count - 1;
			if (index > -1)
				Tendons.SelectTendon(Tendons[index].Tendon, false);
			else
				Tendons.SelectTendon(null, false);

			TendonCommand.RaiseCanExecuteChanged();
			availableMainRefresh = true;
			RefreshInfo();
			UpdateView();
			Mouse.OverrideCursor = tmpCursor;
		}

		/// <summary>
		/// Runs the DeleteTendons sequence over the whole collection, with no lock check.
		/// </summary>
		private void DeleteAllTendon()
		{
			if (Tendons == null)
				return;

			var tmpCursor = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;

			availableMainRefresh = false;
			bool isPretensioned = false;
			bool isBonded = false;

			var regionView = regionManager.Regions["MainRegion"].GetView("View3D");
			var scene = regionView as SceneControl3D;
			// Walks backwards because Tendons.RemoveTendon shrinks the collection; going from the
			// end keeps the positions of the tendons not yet visited valid.
			for (int i = Tendons.Count - 1; i >= 0; i--)
			{
				var deletedTendon = Tendons.ElementAt(i);
				if (deletedTendon != null && deletedTendon.Tendon != null)
				{
					deletedTendon.SourceGeometry.DisconnectFromMainVM(this);
					if (!TendonOperation.RemoveTendon(deletedTendon.Tendon, Project, ActualDesignMember))
						continue;

					if (scene != null)
						RemoveTendonFromScene(scene.ViewPort, deletedTendon.Tendon);

					SetHasResult(deletedTendon.Tendon.LoadCase, false);
					TendonsStageResultProvider.Clear();
					Tendons.RemoveTendon(deletedTendon);

					if (deletedTendon is BondedTendonViewModel)
						isBonded = true;
					else if (deletedTendon is PretensionedTendonGroupViewModel)
						isPretensioned = true;
					else
						throw new NotImplementedException("Unexpected tendon type");

					deletedTendon.SourceGeometry.Release();
					deletedTendon.Release();
				}
			}

			//deselection
			Tendons.SelectTendon(null, false);

			if (isBonded)
				Project.ContainerStorage.GetContainer<IBondedTendon>().Refresh(false);
			if (isPretensioned)
				Project.ContainerStorage.GetContainer<IPretensionedTendon>().Refresh(false);

			designMembersViewModel.ActualDesignMember.DataChanged(null);
			Project.StructuralModel.Commit();

			scene?.ViewPort.Invalidate();


			// Tendons whose removal failed stay in the list, so the last of them is selected; with
			// none left the selection is cleared.
			var index = Tendons.Count - 1;
			if (index > -1)
				Tendons.SelectTendon(Tendons[index].Tendon, false);
			else
				Tendons.SelectTendon(null, false);

			TendonCommand.RaiseCanExecuteChanged();
			availableMainRefresh = true;
			RefreshInfo();
			UpdateView();
			Mouse.OverrideCursor = tmpCursor;
		}

		/// <summary>
		/// Writes either all of the member's tendons or just ActualTendon to the chosen file, as
		/// the XML text returned by TendonOperation.ExportTendonToNav.
		/// </summary>
		[Obsolete]
		private void ExportTendon(bool all)
		{
			if (ActualDesignMember == null)
				return;
			// Export stops when the member has no prestress attribute or no tendons, even when a
			// single tendon is requested.
			var attrib = PrestressedDesignMemberTools.GetPrestressedAttribute(null, ActualDesignMember, false);
			if (attrib == null || attrib.Tendons == null || !attrib.Tendons.Any())
				return;

			var dlg = new SaveFileDialog();
			dlg.Filter = Resources.WriteTendonToFileFilter;
			dlg.Title = all ? Resources.WriteAllTendonsToFileTitle : Resources.WriteTendonToFileTitle;

			bool? result = dlg.ShowDialog();
			if (result.GetValueOrDefault())
			{
				var tmpCursor = Mouse.OverrideCursor;
				Mouse.OverrideCursor = Cursors.Wait;

				var navigatorXml = TendonOperation.ExportTendonToNav(all ? attrib.Tendons : new List<ITendon> { ActualTendon });
				// WriteAllText creates the file or overwrites an existing one.
				File.WriteAllText(dlg.FileName, navigatorXml);

				Mouse.OverrideCursor = tmpCursor;
			}
		}

		/// <summary>
		/// Export that follows the selection: with all false only the selected tendons are written,
		/// with all true every tendon of the member.
		/// </summary>
		private void ExportTendons(bool all)
		{
			if (ActualDesignMember == null)
				return;
			var attrib = PrestressedDesignMemberTools.GetPrestressedAttribute(null, ActualDesignMember, false);
			if ((attrib == null || attrib.Tendons == null) || !attrib.Tendons.Any())
				return;
			// The selection checks apply only when all is false; with all true an empty selection
			// does not stop the export.
			if (!all && (Tendons == null || Tendons.SelectedTendons == null || !Tendons.SelectedTendons.Any()))
				return;
			var selectedTendons = Tendons.SelectedTendons.OfType<TendonViewModel>().ToList();
			if (!all && selectedTendons != null && !selectedTendons.Any())
				return;

			var dlg = new SaveFileDialog();
			dlg.Filter = Resources.WriteTendonToFileFilter;
			dlg.Title = all ? Resources.WriteAllTendonsToFileTitle : Resources.WriteTendonToFileTitle;

			bool? result = dlg.ShowDialog();
			if (result.GetValueOrDefault())
			{
				var tmpCursor = Mouse.OverrideCursor;
				Mouse.OverrideCursor = Cursors.Wait;

				// The selected view models are unwrapped to their model tendons before being
				// written.
				var navigatorXml = TendonOperation.ExportTendonToNav(all ? attrib.Tendons : new List<ITendon>(selectedTendons.Select(it => it.Tendon)));
				File.WriteAllText(dlg.FileName, navigatorXml);

				Mouse.OverrideCursor = tmpCursor;
			}
		}

		/// <summary>
		/// Returns the chosen path only when the dialog was confirmed and the file exists;
		/// otherwise null, which callers treat as a cancel.
		/// </summary>
		private static string OpenFile(string filter, string title)
		{
			var dlg = new OpenFileDialog();
			dlg.Filter = filter;
			dlg.Title = title;
			dlg.Multiselect = false;

			bool? result = dlg.ShowDialog();
			if (result.GetValueOrDefault() && File.Exists(dlg.FileName))
			{
				return dlg.FileName;
			}
			return null;
		}

		/// <summary>
		/// Reads tendons from an XML file into the current member, adds a view model for each,
		/// refreshes containers and commits, then draws them in the 3D scene and highlights the
		/// current tendon. Failures while choosing the file and while importing are logged and
		/// reported with different messages.
		/// </summary>
		private void ImportTendon()
		{
			if (ActualDesignMember == null)
				return;

			string filePath = string.Empty;
			try
			{
				filePath = OpenFile(Resources.WriteTendonToFileFilter, Resources.ReadTendonFileTitle);
				if (filePath == null)
					return;
			}
			catch (Exception exc)
			{
				ideaLogger.LogError("Tendon import - select file", exc);
				MessageBox.Show(Resources.ImportError, Resources.Import, MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			var tmpCursor = Mouse.OverrideCursor;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				var view = regionManager.Regions["MainRegion"].GetView("View3D");

				using (StreamReader sr = new StreamReader(filePath))
				{
					var xmlDoc = XElement.Load(filePath);

					// The stage context is null when the design member has no current load-case
					// part context.
					var tendons = TendonOperation.ImportTendon(Project, ActualDesignMember, DesignMembers.ActualDesignMember.ActualLoadCasePartContext?.StageContext, xmlDoc);

					if (tendons != null && tendons.Any())
					{
						bool isPretensioned = false;
						bool isBonded = false;
						ITendon selectedTendon = null;

						// A null entry ends processing. If tendons were already added, containers
						// are refreshed and the model committed for them and the loop stops; if
						// none were, the method returns without refreshing the views. Example: [A,
						// null, B] adds and commits A and never creates a view model for B.
						for (var i = 0; i < tendons.Count; i++)
						{
							var tnd = tendons.ElementAt(i);
							if (tnd == null)
							{
								if (isPretensioned || isBonded)
								{
									if (isBonded)
										Project.ContainerStorage.GetContainer<IBondedTendon>().Refresh(false);
									if (isPretensioned)
										Project.ContainerStorage.GetContainer<IPretensionedTendon>().Refresh(false);
									designMembersViewModel.ActualDesignMember.DataChanged(null);

									ActualTendon = selectedTendon;
									Project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh(false);
									Project.StructuralModel.Commit();
									TendonCommand.RaiseCanExecuteChanged();
									break;
								}

								// With nothing added the refresh flag is set and the method
								// returns; the finally block restores the cursor as well.
								availableMainRefresh = true;
								Mouse.OverrideCursor = tmpCursor;
								return;
							}
							if (tnd is IBondedTendon)
								isBonded = true;
							else if (tnd is IPretensionedTendonGroup)
								isPretensioned = true;
							else
								throw new NotImplementedException("Unexpected tendon type");

							selectedTendon = tnd;
							// Each tendon gets a view model whose geometry is connected to this
							// view model before it joins the collection.
							var tendonVM = TendonViewModel.CreateTendonViewModel(Project.StructuralModel, tnd, Project.Modeler, GetMatMprlToProjectControl());
							tendonVM.SourceGeometry.ConnectToMainVM(this);
							Tendons.AddNewTendon(tendonVM);


							// On the last entry, containers are refreshed, the last tendon becomes
							// ActualTendon and the model is committed, so these steps run once per
							// import.
							if (i + 1 == tendons.Count)
							{
								if (isBonded)
									Project.ContainerStorage.GetContainer<IBondedTendon>().Refresh(false);
								if (isPretensioned)
									Project.ContainerStorage.GetContainer<IPretensionedTendon>().Refresh(false);
								designMembersViewModel.ActualDesignMember.DataChanged(null);

								ActualTendon = tnd;
								Project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh(false);
								Project.StructuralModel.Commit();
								TendonCommand.RaiseCanExecuteChanged();
							}
						}

						// The scene is drawn after all view models exist; on the last entry
						// ActualTendon is coloured with the selection highlight from the palette,
						// with opaque blue as the fallback.
						if (view != null)
						{
							var scene = view as SceneControl3D;
							for (var i = 0; i < tendons.Count; i++)
							{
								var bt = tendons.ElementAt(i);
								if (bt != null)
								{
									AddTendonIntoScene(scene.ViewPort, bt, false);

									if (i + 1 == tendons.Count)
									{
										SetTendonColor(ViewMode.Standard, ActualTendon, GetMemberColor(PaletteSettingItem.SelectedItemHighlight, Color.FromArgb(255, 0, 0, 255)));
									}
								}
							}
							scene.ViewPort.Invalidate();
						}
					}
					else
					{
						// Nothing was imported: the message depends on the member type. A member
						// that is not pretensioned gets the no-post-tensioned text, a pretensioned
						// one the no-pretensioned text, and a member without a prestress attribute
						// the generic import error.
						Mouse.OverrideCursor = tmpCursor;
						var prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(project.StructuralModel, ActualDesignMember, true);
						string message = Resources.ImportError;
						var messageImage = MessageBoxImage.Hand;
						if (prestressedAttribute != null)
						{
							if (prestressedAttribute.MemberType != PretensionedMemberType.Pretensioned)
							{
								message = Resources.ImportFileNoContainsPosttensioned;
								messageImage = MessageBoxImage.Exclamation;
							}
							else if (prestressedAttribute.MemberType != PretensionedMemberType.Posttensioned)
							{
								messageImage = MessageBoxImage.Exclamation;
								message = Resources.ImportFileNoContainsPretensioned;
							}
						}
						ideaLogger.LogDebug(message);
						MessageBox.Show(message, Resources.Import, MessageBoxButton.OK, messageImage);
						return;
					}
				}
				// The views are refreshed only on this path; the failure paths above return before
				// reaching it.
				availableMainRefresh = true;
				RefreshInfo();
				UpdateView();
			}
			catch (Exception exc)
			{
				ideaLogger.LogError("Tendon import", exc);
				MessageBox.Show(Resources.ImportTendonError, Resources.Import, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			finally
			{
				Mouse.OverrideCursor = tmpCursor;
			}
		}

		/// <summary>
		/// Extends ActualTendon to a length that in load-case context is the sum of the lengths of
		/// the current load-case part's members, and otherwise is the whole design member's length.
		/// </summary>
		[Obsolete]
		private void ExtendTendon()
		{
			if (Tendons == null || Tendons.ActualTendon == null || Tendons.ActualTendon.SourceGeometry == null)
				return;

			//delku dostat jako prunik siti member a loadcase - co se nachazi v contextu elevation
			var designMember = new GALVENO.Services.Common.DesignMemberWrapper(ActualDesignMember);
			var memberLength = 0.0;
			if (DesignMembers.ActualDesignMember.IsLoadCaseContext)
			{
				foreach (IMember1D m in DesignMembers.ActualDesignMember.ActualLoadCasePartContext.Members)
				{
					// Lengths add up per member, e.g. members of 4.0 and 6.5 give 10.5.
					memberLength += designMember.Member1DLength(m);
				}
			}
			else
			{
				memberLength = designMember.Length;
			}

			Tendons.ActualTendon.SourceGeometry.ExtendTendon(memberLength);
		}

		/// <summary>
		/// Extends each selected bonded tendon whose projections are unlocked. The length comes
		/// from the load-case part that contains that tendon's own load case, so tendons of
		/// different load cases can get different lengths.
		/// </summary>
		private void ExtendTendons()
		{
			if (Tendons == null || Tendons.SelectedTendons == null || !Tendons.SelectedTendons.Any())
				return;

			var bondedTendons = Tendons.SelectedBondedTendons.OfType<TendonViewModel>().Where(it => !it.SourceGeometry.DataProjectionXY.Locked && !it.SourceGeometry.DataProjectionXZ.Locked).ToList();
			//pokud neni zadny vybrany tendon, nedelej nic
			if (bondedTendons != null && !bondedTendons.Any())
				return;

			var designMember = new GALVENO.Services.Common.DesignMemberWrapper(ActualDesignMember);

			foreach (var tnd in bondedTendons)
			{
				//memberLength z membera nebo loadcasepart 
				var memberLength = 0.0;
				if (DesignMembers != null && DesignMembers.ActualDesignMember != null
					&& DesignMembers.ActualDesignMember.IsLoadCaseContext)
				{
					// Tendons whose load case is in no part are skipped; the cast gives null for a
					// load case that is not an ILoadCase.
					var dc = DesignMembers.ActualDesignMember.LoadCasePartsContext.FirstOrDefault(d => d.Contains(tnd.Tendon.LoadCase as ILoadCase));
					if (dc == null)
						continue;

					foreach (IMember1D m in dc.Members)
					{
						memberLength += designMember.Member1DLength(m);
					}
				}
				else
				{
					// Outside load-case context every tendon gets the full design member length.
					memberLength = designMember.Length;
				}

				//pretozeni delky
				tnd.SourceGeometry.ExtendTendon(memberLength);
			}
		}

		/// <summary>
		/// Tears down the current tendon collection and builds one for the new design member.
		/// Before teardown the current tendon is recoloured with the selection highlight; then
		/// every geometry is disconnected and released, the selection handlers unhooked and the
		/// collection disposed.
		/// </summary>
		private void SetTendonsBinding(DesignMemberViewModel oldValue, DesignMemberViewModel newValue)
		{
			if (Tendons != null)
			{
				if (ActualTendon != null)
				{
					GetViewSetting();
					SetTendonColor(ViewMode.Standard, ActualTendon, GetMemberColor(PaletteSettingItem.SelectedItemHighlight, Color.FromArgb(255, 0, 0, 255)));
				}

				foreach (var tnd in Tendons)
				{
					tnd.SourceGeometry.DisconnectFromMainVM(this);
					tnd.SourceGeometry.Release();
				}

				Tendons.SelectionChanged -= TendonsOnSelectedChanged;
				Tendons.MultiSelectionChanged -= TendonsOnMultiSelectedChanged;
				Tendons.Dispose();
				Tendons = null;
			}


			if (newValue != null)
			{
				var tendonsCont = Project.ContainerStorage.GetContainer<IBondedTendon>() as IContainer;
				var pretensgrCont = Project.ContainerStorage.GetContainer<IPretensionedTendon>() as IContainer;
				// The new collection is built from both the bonded and the pretensioned containers
				// for the new member; each tendon's geometry is connected and its min/max losses
				// set before any tendon is selected.
				Tendons = TendonsViewModel.CreateInstance(this, Project.StructuralModel, tendonsCont, pretensgrCont, newValue.DesignMember, Project.Modeler, GetMatMprlToProjectControl());
				Tendons.MultiSelectionChanged += TendonsOnMultiSelectedChanged;
				Tendons.SelectionChanged += TendonsOnSelectedChanged;
				foreach (TendonViewModel it in Tendons)
				{
					it.SourceGeometry.ConnectToMainVM(this);
					//init Max/Min losses 	
					RefreshResultLosses(it);
				}
				// Selects the first tendon by setting ActualTendon on the collection; an empty
				// collection clears both ActualTendon and the selection.
				if (Tendons.Any())
				{
					foreach (TendonViewModel tvm in Tendons)
					{
						Tendons.ActualTendon = tvm;
						break;
					}
				}
				else
				{
					ActualTendon = null;
					Tendons.SelectTendon(null, true);
				}

			}

		}

		/// <summary>
		/// Re-wires the current tendon's geometry by disconnecting it and connecting it again;
		/// Tendons and its ActualTendon must be non-null.
		/// </summary>
		public void SetTendonPointsBinding()
		{
			Tendons.ActualTendon.SourceGeometry.DisconnectFromMainVM(this);
			Tendons.ActualTendon.SourceGeometry.ConnectToMainVM(this);
		}
	}
}
