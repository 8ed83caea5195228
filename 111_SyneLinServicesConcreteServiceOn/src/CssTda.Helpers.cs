/*
 * Helpers for a partial class that undo generated loads and settlements and interpolate stored
 * internal forces along a member zone. They also read and write the solver's binary side files
 * next to the analysis model, parse a user settings string into flags, log stages, and back up
 * logs before removing temporary subdirectories. The generatedLoadsOnLine and generatedSettlements
 * dictionaries are shared state: ClearTdaLoading removes from each load case whatever those
 * dictionaries record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.Common;
using GALVENO.Results;
using GALVENO.StructModel.Loading;

using CI.ProjectData;
using GALVENO.Services.Common;

namespace SyneLin.Services.Concrete.ServiceOne
{
	public abstract partial class CssTda
	{
		/// <summary>
		/// Removes each recorded generated load and settlement from the load case it was added to;
		/// the tracking dictionaries keep their entries, so they still list the removed items
		/// afterwards.
		/// </summary>
		private void ClearTdaLoading()
		{
			if (generatedLoadsOnLine != null)
			{
				foreach (KeyValuePair<ILoadCase, List<ILoadOnLine>> pair in generatedLoadsOnLine)
				{
					foreach (ILoadOnLine loadOnLine in pair.Value)
					{
						pair.Key.LoadsOnLine.Remove(loadOnLine);
					}
				}
			}

			if (generatedSettlements != null)
			{
				foreach (KeyValuePair<ILoadCase, List<ISettlement>> pair in generatedSettlements)
				{
					foreach (ISettlement settlement in pair.Value)
					{
						pair.Key.Settlements.Remove(settlement);
					}
				}
			}
		}


		
		/// <summary>
		/// Exact hits on BeginX, EndX or MiddleX (within 1e-10) return the stored force, or a zero
		/// force if it is null. Otherwise the two stored points around dx are interpolated
		/// linearly. Example: BeginX 0, MiddleX 2, dx 0.5 gives a = 0.25, so M3 of 10 at the
		/// beginning and 30 at the middle yields 15.
		/// </summary>
		private InternalForce GetInterpolatedForces(double dx, CssTdaMemberZone zone, InternalForce historyBeg, InternalForce historyMid, InternalForce historyEnd)
		{
			InternalForce f = null;

			if (Tol.Eq(dx, zone.BeginX, 1e-10))
			{
				return historyBeg ?? new InternalForce();
			}

			if (Tol.Eq(dx, zone.EndX, 1e-10))
			{
				return historyEnd ?? new InternalForce();
			}

			if (Tol.Eq(dx, zone.MiddleX, 1e-10))
			{
				return historyMid ?? new InternalForce();
			}

			f = new InternalForce();

			// Captures dx and overwrites the outer f; a is not clamped, so a dx outside the zone
			// extrapolates.
			void Interpolate(double dx1, InternalForce f1, double dx2, InternalForce f2)
			{
				double a = (dx - dx1) / (dx2 - dx1);

				f = new InternalForce
				{
					M3 = (f2.M3 - f1.M3) * a + f1.M3,
					M2 = (f2.M2 - f1.M2) * a + f1.M2,
					T = (f2.T - f1.T) * a + f1.T,
					N = (f2.N - f1.N) * a + f1.N,
					S2 = (f2.S2 - f1.S2) * a + f1.S2,
					S3 = (f2.S3 - f1.S3) * a + f1.S3
				};
			}

			if (dx < zone.MiddleX)
			{
				// A missing history value on either side falls back to the zero force created
				// above.
				if (historyBeg == null || historyMid == null)
				{
					return f;
				}

				Interpolate(zone.BeginX, historyBeg, zone.MiddleX, historyMid);
			}
			else
			{
				if (historyMid == null || historyEnd == null)
				{
					return f;
				}

				Interpolate(zone.MiddleX, historyMid, zone.EndX, historyEnd);
			}

			return f;
		}


		
		/// <summary>
		/// Maps each program load case number to its position in the .timestage list. When a .astra
		/// file exists the stored count is doubled and only even positions are used. Example: a
		/// count of 3 reads 6 values, and positions 0, 2 and 4 map to indexes 0, 1 and 2. A
		/// repeated program load case number makes Add throw.
		/// </summary>
		private IDictionary<int, int> GetLoadCasesIndexFile(string solverInputFilePathNoExt)
		{
			int hasEnv = File.Exists(Path.ChangeExtension(solverInputFilePathNoExt, ".astra")) ? 1 : 0;

			// read program load cases list that maps user load cases to program load cases
			using (var ts = new FileReaderWriter(Path.ChangeExtension(solverInputFilePathNoExt, ".timestage"),
				FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				// number of load cases that have definitions for each stage
				int nLoadCases  = (int)ts.ReadInt64();

				if (hasEnv > 0) nLoadCases += nLoadCases;

				// read the array of the program load cases
				long[] progLcArray = new long[nLoadCases];
				int readCount = ts.Read(progLcArray);
				var result = new Dictionary<int, int>((hasEnv == 0) ? nLoadCases : nLoadCases / 2);

				if (hasEnv == 0)
				{
					for (int i = 0; i < nLoadCases; i++)
					{
						result.Add((int)progLcArray[i], i);
					}
				}
				else
				{
					int k = 0;
					for (int i = 0; i < nLoadCases; i += 2)
					{
						result.Add((int)progLcArray[i], k++);
					}
				}

				return result;
			}
		}


		/// <summary>
		/// Names over 30 characters are cut to 30 plus an ellipsis. If the first space within those
		/// 30 falls after position 25, the cut is made at that space instead. Example: a first
		/// space at 27 keeps 27 characters.
		/// </summary>
		private static string GetStageName(Stage stage)
		{
			string name = stage.ToString();

			// simplification of diagram names like
			// Modulus of elasticity = 36151.554485484 MPa
			if (name.Length > 30)
			{
				var subName0 = name.Substring(0, 30);
				int p = subName0.IndexOf(' ');

				if (p > 25)
				{
					subName0 = name.Substring(0, p);
				}

				name = string.Format("{0}…", subName0);
			}

			return name;
		}


		private static void LogStages(IList<Stage> stages2)
		{
			ideaLogger.Info("Sequential casting stage(s):", null);

			foreach (var item in stages2)
			{
				if (item.IsService)
				{
					// Time is divided by 86400 to give days, so 259200 prints as 3.000.
					ideaLogger.Info($"Stage {(item.Time / 24D / 3600D):#.000} [days] for service calculation {item.Index} {item}", null);
				}
				else
				{
					ideaLogger.Info($"Stage {(item.Time / 24D / 3600D):#.000} [days] for strength calculation, using composite models {item.Index}", null);
				}
			}

			ideaLogger.Info("====", null);
		}


		/// <summary>
		/// With backupNas, the first LogFile.log of each top-level subdirectory is copied as
		/// &lt;subdir&gt;.log into a timestamped folder under the executable directory, together
		/// with the TdaName file. Any backup failure is only logged, and deletion still runs. Only
		/// subdirectories of path are deleted, recursively; files directly in path remain.
		/// </summary>
		private static void DeleteTemp(string path, bool backupNas, IServiceInputParam serviceInputParam)
		{
			if (backupNas)
			{
				try
				{
					var projectData = serviceInputParam.Project.Data.GetContainer<IProjectData>().FirstOrDefault();

					if (projectData != null)
					{
						string ideaProjectName = projectData.GetIdeaProjectName();
						DateTime now = DateTime.Now;

						// The seconds-resolution timestamp gives each backup its own folder name.
						string dirName = ideaProjectName + "_B_TDA" + now.ToString("_yyyyMMdd_HHmmss");
						var dirPath = Path.Combine(CAuthState.ExecutableDirPath, dirName);

						var di = Directory.CreateDirectory(dirPath);

						foreach (var dir in Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly))
						{
							ideaLogger.Info($"dir : {dir}", null);

							var logfiles = Directory.GetFiles(dir, "LogFile.log", SearchOption.TopDirectoryOnly);

							if (logfiles.Length > 0)
							{
								string dirDest = Path.Combine(dirPath, Path.GetFileName(dir) + ".log");
								File.Copy(logfiles[0], dirDest);
							}
						}

						File.Copy(Path.Combine(CAuthState.ExecutableDirPath, TdaName), Path.Combine(dirPath, TdaName));
					}
				}
				catch (Exception e)
				{
					ideaLogger.Error($"Cannot backup {path} before deleting. " +
							"Probable reason: TDA files are locked by a running process. " +
							"Please delete manually.",
						e, null);
				}
			}

			foreach (string dir in Directory.GetDirectories(path, "*"))
			{
				Directory.Delete(dir, true);
			}
		}


		/// <summary>
		/// Parses entries such as "Creep=false; Shrinkage true", split on commas or semicolons and
		/// then on spaces or '='. Entries without exactly two tokens and unknown keys are ignored,
		/// and flags not mentioned keep the caller's values.
		/// </summary>
		private static void ReadUserCalculationSettings(IServiceInputParam serviceInputParam, 
			ref bool calculateShrinkage, ref bool calculateCreep, ref bool calculateRelaxation, 
			ref bool calculateAgeing, ref bool backupNas)
		{
			try
			{
				var projectData = serviceInputParam.Project.Data.GetContainer<IProjectData>().FirstOrDefault();

				if (projectData != null)
				{
					string ecUserData = projectData.PostProcessingSettingsSequenceAndCreep;

					if (!String.IsNullOrEmpty(ecUserData))
					{
						foreach (string item in ecUserData.Split(new[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries))
						{
							var pair = item.Split(new[] {' ', '='}, StringSplitOptions.RemoveEmptyEntries);

							if (pair.Length == 2)
							{
								string key = pair[0].Trim();
								// bool.Parse throws on anything other than true or false. Flags
								// set before the bad entry stay changed, and later ones are left
								// untouched.
								bool value = bool.Parse(pair[1]);

								switch (key)
								{
									case "Shrinkage":
										calculateShrinkage = value;
										break;

									case "Creep":
										calculateCreep = value;
										break;

									case "Relaxation":
										calculateRelaxation = value;
										break;

									case "Ageing":
										calculateAgeing = value;
										break;

									case "BackupNAS":
										backupNas = value;
										break;
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				ideaLogger.Error("User calculation settings cannot be parsed. Default values: Shrinkage, Creep, Relaxation and Ageing - ON, BackupNAS - OFF", e, null);
			}
		}


		/// <summary>
		/// Writes a .timebld file made of a zero Int64 header and 2 × (service stages − 1) zero
		/// Int64 values. At least one service stage is required, since otherwise the array length
		/// is negative and its creation throws.
		/// </summary>
		private void PrepareEccentricitiesOutput(IList<Stage> stages2, string mainAmDirectory, 
			AnalysisModel.AnalysisModelK2 analysisModel)
		{
			// number of non-strength stages
			int nConcLds = stages2.Count(s => s.IsService) - 1;

			// write to *.timebld file
			using (var tb = new FileReaderWriter(Path.Combine(mainAmDirectory, analysisModel.GetTempFile()) + ".timebld",
				FileMode.Create, FileAccess.Write, FileShare.Write))
			{
				tb.Write(0L);

				// IMPORTANT: write the array of the program load cases as well (14.10.2011)
				// forces are zero in creep and shrinkage loading but those load cases
				//	are needed to be merged during the design

				var progLcArray = new long[nConcLds * 2];

				tb.Write(progLcArray.ToArray());
			}
		}
		
		/// <summary>
		/// Reads the load case count, skips the second Int64, and returns the next 3 × count Int64
		/// values as stored.
		/// </summary>
		private long[] PrepareIndexes(string mainAmDirectory, AnalysisModel.AnalysisModelK2 analysisModel)
		{
			using (var tb = new FileReaderWriter(Path.Combine(mainAmDirectory, analysisModel.GetTempFile()) + ".tdaidx",
				FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				long nLds = tb.ReadInt64();
				long _ = tb.ReadInt64();
				var arr = new long[3L * nLds];
				tb.Read(arr);

				return arr;
			}
		}
	}
}
