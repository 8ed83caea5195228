/*
 * Migrates a loaded ConDataContract from the version it was saved with up to ActualVersion by
 * running a chain of per-version steps in a fixed order. NewVersionUpdate is the only public entry
 * point. Each private VersionUpdateToN step walks connections, their operation commands, beams,
 * materials, cross sections or the code setup, and rewrites stored records so they match the
 * current definitions. Most command steps resolve a library command through the shared factory
 * from GetFactory, get its definition, synchronize chosen record ids and write converted values
 * back, reading any old value first. Because the steps are gated by the loaded version, older data
 * passes through every later step in sequence.
 */
using GALVENO;
using CI.Common;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Tools;
using SyneLin.Common;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.MprlManager;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsBasicTypes.Data;
using SyneLin.WsBasicTypes.Report;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Lib;
using SyneLin.WsLibCssService.Mat;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;

namespace ConModeler.Data
{
	public static partial class ConDataExtend
	{
		/// <summary>
		/// Receives the warnings from the base plate and bolt helpers, whose failures are logged
		/// and swallowed so the migration carries on.
		/// </summary>
		private static PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("conmodeler.data.condataextend");

		/// <summary>
		/// Cached command factory. It stays null until the first GetFactory call builds it, and
		/// every step then reuses that one instance.
		/// </summary>
		private static LibCommandFactory factory = null;

		/// <summary>
		/// Record ids for the first connector group in GetSynchronizedIds14: the int values of two
		/// nested enums joined together. Enum.GetValues runs once, when Value is first read.
		/// Cast&lt;int&gt; needs both enums to have an int underlying type, or enumeration throws
		/// InvalidCastException.
		/// </summary>
		private static Lazy<IEnumerable<int>> ConnectorsSubLibCmdIds = new Lazy<IEnumerable<int>>(() =>
			GetIntValues(typeof(ConnectorsSubLibCmd.myID)).Concat(GetIntValues(typeof(ConnectorsSubLibCmd3.myID))));

		/// <summary>
		/// Same construction for the second connector group. It differs only in the first enum, so
		/// both sets share the values of ConnectorsSubLibCmd3.myID.
		/// </summary>
		private static Lazy<IEnumerable<int>> ConnectorsSubLibCmdIds2 = new Lazy<IEnumerable<int>>(() =>
			GetIntValues(typeof(ConnectorsSubLibCmd2.myID)).Concat(GetIntValues(typeof(ConnectorsSubLibCmd3.myID))));

		/// <summary>
		/// Update to the newest version
		/// </summary>
		/// <param name="data">Connection data to be updated</param>
		/// <returns>True if any changes were made</returns>
		public static bool NewVersionUpdate(this ConDataContract data)
		{
			// A null contract counts as not updated: the method returns false and touches nothing.
			if (data == null)
				return false;

			// These are reset before any version check. Data already at ActualVersion therefore
			// leaves with no flags and with UpdatedFromVersion equal to its own version.
			data.VersionFlags = VersionFlags.Nothing;
			data.UpdatedFromVersion = data.Version;

			// Runs for every non-null contract whatever its version, current data included. At
			// present it does nothing.
			CommonUpdate(data);

			// Every later check reads data.Version, which no step in this class assigns before the
			// end, so each condition compares against the version the data was loaded with.
			// Example: data at version 20 skips steps 1 to 20, runs the ISInfo check, then runs
			// steps 21 through 29.
			if (data.Version < ActualVersion)
			{
				// The gates are cumulative. Data at version 0 runs every step from 1 upward in
				// turn, and each step expects the records in the state the previous step left
				// them.
				if (data.Version < 1)
					VersionUpdateTo1(data);
				if (data.Version < 2)
					VersionUpdateTo2(data);
				if (data.Version < 3)
				{
					// For version 3 both the operation records and the code setup are migrated,
					// operations first, and SwitchVersion3 records that this boundary was crossed.
					VersionUpdateTo3(data);
					VersionUpdateTo3Setup(data);
					data.VersionFlags |= VersionFlags.SwitchVersion3;
				}
				if (data.Version < 4)
				{
					VersionUpdateTo4(data);
					data.VersionFlags |= VersionFlags.SwitchVersion4;
				}
				if (data.Version < 5)
					VersionUpdateTo5(data);
				if (data.Version < 6)
					VersionUpdateTo6(data);
				if (data.Version < 7)
					VersionUpdateTo7(data);
				if (data.Version < 8)
					VersionUpdateTo8(data);
				if (data.Version < 9)
					VersionUpdateTo9(data);
				// The gate is < 11, so data saved at 9 or at 10 goes straight into step 11 after
				// step 9.
				if (data.Version < 11)
					VersionUpdateTo11(data);
				if (data.Version < 12)
					VersionUpdateTo12(data);
				if (data.Version < 13)
					VersionUpdateTo13(data);
				if (data.Version < 14)
					VersionUpdateTo14(data);
				if (data.Version < 15)
					VersionUpdateTo15(data);
				if (data.Version < 16)
					VersionUpdateTo16(data);
				if (data.Version < 17)
					VersionUpdateTo17(data);
				if (data.Version < 18) // here we have the ISInfo
				{
					VersionUpdateTo18(data);  //first should be update version without changes in ISInfo
					// Data crossing the ISInfo boundary is flagged with SwitchVersion9. Step 18
					// itself writes fresh ISInfo.
					data.VersionFlags |= VersionFlags.SwitchVersion9;
				}
				// Data saved at 18 or later already carries ISInfo, so it is checked and then
				// refreshed to ActualVersion here. Data below 18 skips this block because step 18
				// has just created the ISInfo.
				if (data.Version >= 18 && data.Version != ActualVersion)
				{
					ISTools.CheckISInfo(data);
					ISTools.UpdateISInfo(data, ActualVersion);
				}
				if (data.Version < 19)
					VersionUpdateTo19(data);
				if (data.Version < 20)
					VersionUpdateTo20(data);
				if (data.Version < 21)
					VersionUpdateTo21(data);
				if (data.Version < 22)
					VersionUpdateTo22(data);
				if (data.Version < 23)
				{
					// Only the code setup changes for version 23. The flag marks that the data
					// crossed this boundary.
					VersionUpdateTo23Setup(data);
					data.VersionFlags |= VersionFlags.SwitchVersion10_1;
				}
				if (data.Version < 24)
				{
					VersionUpdateTo24(data);
				}
				// The lower bound excludes data saved at 16 or earlier, so step 25 runs only for
				// loaded versions 17 to 24.
				if (data.Version < 25 && data.Version > 16)
				{
					VersionUpdateTo25(data);
				}
				if (data.Version < 26)
				{
					VersionUpdateTo26(data);
				}
				if (data.Version < 27)
				{
					// For version 27 the operations and beams are migrated before the code setup.
					VersionUpdateTo27(data);
					VersionUpdateTo27Setup(data);
				}



				// These assignments replace the flags collected above instead of adding to them,
				// and the loaded version picks one. A loaded version of 27 or more gives
				// SwitchVersion21, 24 to 26 gives SwitchVersion20, 23 gives SwitchVersion10_1, 21
				// or 22 gives SwitchVersion10, and 18 to 20 gives SwitchVersion9. Below 18 no
				// branch matches and the OR'd flags stay.
				if (data.Version >= 27)
					data.VersionFlags = VersionFlags.SwitchVersion21;
				else if (data.Version >= 24)
					data.VersionFlags = VersionFlags.SwitchVersion20;
				else if (data.Version == 23)
					data.VersionFlags = VersionFlags.SwitchVersion10_1;
				else if (data.Version > 20)
					data.VersionFlags = VersionFlags.SwitchVersion10;
				else if (data.Version >= 18)
					data.VersionFlags = VersionFlags.SwitchVersion9;

				// Inside the outer block the loaded version is already below ActualVersion, so
				// step 28 runs for every contract that reaches this line.
				if (data.Version < ActualVersion)
				{
					VersionUpdateTo28(data);
				}

				// This gate uses the fixed number 29, not ActualVersion.
				if(data.Version < 29)
				{
					VersionUpdateTo29(data);
				}

				// The new version is stamped only after all steps have finished. An exception that
				// escapes a step leaves the old Version in place, even though earlier steps have
				// already changed the data.
				data.Version = ActualVersion;
				// Records the version of the assembly running this code, next to the data version.
				data.AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				// true means migration steps ran. The false below means the data was already at or
				// above ActualVersion and no step ran.
				return true;
			}
			return false;
		}

		/// <summary>
		/// Version 27 code-setup migration. A throwaway Unity container gives units to a
		/// CodeSetupFactory, which resolves the setup type by TypeId and lets it rewrite its own
		/// LibData through UpdateVersion27. Nothing happens when LibData is null.
		/// </summary>
		private static void VersionUpdateTo27Setup(ConDataContract data)
		{
			IUnityContainer unityContainer = new UnityContainer();
			unityContainer.RegisterInstance<IUnitsProvider>(new UnitsProvider());
			CodeSetupFactory codeFactory = new CodeSetupFactory(unityContainer);
			var newData = data.CodeSetup;
			if (newData.LibData != null)
			{
				var lib = codeFactory.CreateType(newData.TypeId);
				lib.UpdateVersion27(newData.LibData);
			}

		}

		/// <summary>
		/// Hook that runs before any version gate on every non-null contract. Code added here would
		/// also touch contracts that are already current.
		/// </summary>
		private static void CommonUpdate(ConDataContract data)
		{
			// nothing todo
		}

		/// <summary>
		/// Version 1: marks every operation command of every connection as active.
		/// </summary>
		private static void VersionUpdateTo1(ConDataContract data)
		{
			foreach (var i in data.Connections.Values)
			{
				foreach (var j in i.OpCommands.Values)
				{
					j.IsActive = true;
				}
			}
		}
		/// <summary>
		/// Version 2: a gusset command whose record 24 reads true has its whole data synchronized
		/// to the gusset definition, then record 24 is rewritten as the Steel notch enum. Gussets
		/// with false in record 24 are left alone.
		/// </summary>
		private static void VersionUpdateTo2(ConDataContract data)
		{
			// Built at most once, on the first matching gusset, and reused for the rest, since
			// every match shares the same command id.
			LibItemDefine define = null;
			// This local hides the static field of the same name. It holds the cached factory
			// returned by GetFactory.
			var factory = GetFactory();
			foreach (var i in data.Connections.Values)
			{
				foreach (var j in i.OpCommands.Values)
				{
					// The boolean is read in its old form before the definition sync. Record 24 is
					// then overwritten with an enum value.
					if (j.CommandId == ConnectionCmdTypes.GussetCommandGuid && j.Data.ReadBool(24))
					{
						if (define == null)
							define = factory.CreateType(j.CommandId).CreateDefine();
						define.Synchronize(j.Data);
						j.Data.WriteEnum(24, GussetNotchType.Steel);
					}
				}
			}
		}

		/// <summary>
		/// This version has significant changes in the region types
		/// </summary>
		/// <param name="data"></param>
		private static void VersionUpdateTo3Setup(ConDataContract data)
		{
			// Same container-and-factory pattern as the other code-setup steps. Here the setup
			// type's UpdateVersion rewrites LibData, and a null LibData skips the call.
			IUnityContainer unityContainer = new UnityContainer();
			unityContainer.RegisterInstance<IUnitsProvider>(new UnitsProvider());
			CodeSetupFactory codeFactory = new CodeSetupFactory(unityContainer);
			var newData = data.CodeSetup;
			if (newData.LibData != null)
			{
				var lib = codeFactory.CreateType(newData.TypeId);
				lib.UpdateVersion(newData.LibData);
			}
		}

		/// <summary>
		/// This version has significant changes in the region types
		/// </summary>
		/// <param name="data"></param>
		private static void VersionUpdateTo3(ConDataContract data)
		{
			// Version 3: every connection gets CheckEquilibrium set. Each resolvable command has
			// the listed record ids synchronized to its current definition, then its own
			// VersionUpdate is called with 2 as the old version. Commands of types not listed
			// below still get VersionUpdate.
			var factory = GetFactory();
			foreach (var i in data.Connections.Values)
			{
				// Active member in the old version
				i.Header.CheckEquilibrium = true;
				foreach (var j in i.OpCommands.Values)
				{
					// CreateType yields null for ids the factory does not know. Those operations
					// are skipped entirely.
					var libCmd = factory.CreateType(j.CommandId);
					if (libCmd == null)
						continue;
					var define = libCmd.CreateDefine();
					// Each branch names the record ids synchronized for that command type. Ids in
					// no list are not synchronized by this step.
					if (j.CommandId == ConnectionCmdTypes.CreateBasePlateCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 106);
						define.SynchronizeOneID(j.Data, 25);
						define.SynchronizeOneID(j.Data, 23);
						define.SynchronizeOneID(j.Data, 26);
						define.SynchronizeOneID(j.Data, 203);
						define.SynchronizeOneID(j.Data, 204);
						define.SynchronizeOneID(j.Data, 205);
						define.SynchronizeOneID(j.Data, 206);
						define.SynchronizeOneID(j.Data, 209);
						define.SynchronizeOneID(j.Data, 210);
						define.SynchronizeOneID(j.Data, 211);
						define.SynchronizeOneID(j.Data, 212);
					}
					else if (j.CommandId == ConnectionCmdTypes.CleatCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 21);
						define.SynchronizeOneID(j.Data, 22);
					}
					else if (j.CommandId == ConnectionCmdTypes.CutBeamByBeamCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 14);
						define.SynchronizeOneID(j.Data, 15);
					}
					else if (j.CommandId == ConnectionCmdTypes.CutPlateCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 16);
					}
					else if (j.CommandId == ConnectionCmdTypes.EndPlateCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 106);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 10);
						define.SynchronizeOneID(j.Data, 256);
						define.SynchronizeOneID(j.Data, 11);
						define.SynchronizeOneID(j.Data, 203);
						define.SynchronizeOneID(j.Data, 204);
						define.SynchronizeOneID(j.Data, 205);
						define.SynchronizeOneID(j.Data, 206);
						define.SynchronizeOneID(j.Data, 209);
						define.SynchronizeOneID(j.Data, 210);
						define.SynchronizeOneID(j.Data, 211);
						define.SynchronizeOneID(j.Data, 212);
					}
					else if (j.CommandId == ConnectionCmdTypes.EndPlateOnFlangesCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 106);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 14);
						define.SynchronizeOneID(j.Data, 152);
						define.SynchronizeOneID(j.Data, 11);
						define.SynchronizeOneID(j.Data, 15);
						define.SynchronizeOneID(j.Data, 23);
						define.SynchronizeOneID(j.Data, 203);
						define.SynchronizeOneID(j.Data, 204);
						define.SynchronizeOneID(j.Data, 205);
						define.SynchronizeOneID(j.Data, 206);
						define.SynchronizeOneID(j.Data, 209);
						define.SynchronizeOneID(j.Data, 210);
						define.SynchronizeOneID(j.Data, 211);
						define.SynchronizeOneID(j.Data, 212);
					}
					else if (j.CommandId == ConnectionCmdTypes.FinPlateCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 106);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 14);
						define.SynchronizeOneID(j.Data, 15);
						define.SynchronizeOneID(j.Data, 203);
						define.SynchronizeOneID(j.Data, 204);
						define.SynchronizeOneID(j.Data, 205);
						define.SynchronizeOneID(j.Data, 206);
						define.SynchronizeOneID(j.Data, 209);
						define.SynchronizeOneID(j.Data, 210);
						define.SynchronizeOneID(j.Data, 211);
						define.SynchronizeOneID(j.Data, 212);
					}
					else if (j.CommandId == ConnectionCmdTypes.GeneralPlateCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 29);
					}
					else if (j.CommandId == ConnectionCmdTypes.GussetPlateCommandGuid ||
						j.CommandId == ConnectionCmdTypes.StiffenerCommandGuid ||
						j.CommandId == ConnectionCmdTypes.ColumnWidenerCommandGuid ||
						j.CommandId == ConnectionCmdTypes.CreateRibCommandGuid ||
						j.CommandId == ConnectionCmdTypes.PlateOpeningCommandGuid)
					{
						// These five command types share the same base set of records and get
						// nothing extra.
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
					}
					else if (j.CommandId == ConnectionCmdTypes.GussetCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 27);
						define.SynchronizeOneID(j.Data, 26);
					}
					else if (j.CommandId == ConnectionCmdTypes.Plate2PlateCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 6);
						define.SynchronizeOneID(j.Data, 7);
						define.SynchronizeOneID(j.Data, 203);
						define.SynchronizeOneID(j.Data, 204);
						define.SynchronizeOneID(j.Data, 205);
						define.SynchronizeOneID(j.Data, 206);
						define.SynchronizeOneID(j.Data, 209);
						define.SynchronizeOneID(j.Data, 210);
						define.SynchronizeOneID(j.Data, 211);
						define.SynchronizeOneID(j.Data, 212);
					}
					else if (j.CommandId == ConnectionCmdTypes.CreateSpliceCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 12);
						define.SynchronizeOneID(j.Data, 7);
						define.SynchronizeOneID(j.Data, 13);
					}
					else if (j.CommandId == ConnectionCmdTypes.BeamSegmentStubCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 6);
						define.SynchronizeOneID(j.Data, 7);
						define.SynchronizeOneID(j.Data, 152);
						define.SynchronizeOneID(j.Data, 307);
					}
					else if (j.CommandId == ConnectionCmdTypes.TonguePlateCommandGuid)
					{
						define.SynchronizeOneID(j.Data, 105);
						define.SynchronizeOneID(j.Data, 101);
						define.SynchronizeOneID(j.Data, 103);
						define.SynchronizeOneID(j.Data, 102);
						define.SynchronizeOneID(j.Data, 104);
						define.SynchronizeOneID(j.Data, 152);
						define.SynchronizeOneID(j.Data, 42);
						define.SynchronizeOneID(j.Data, 43);
						define.SynchronizeOneID(j.Data, 44);
						define.SynchronizeOneID(j.Data, 41);
					}
					// Called after the synchronization, so the command migrates records that
					// already follow its definition.
					libCmd.VersionUpdate(j.Data, 2);
				}
			}
		}

		/// <summary>
		/// This version has changed rib properties
		/// </summary>
		/// <param name="data"></param>
		private static void VersionUpdateTo4(ConDataContract data)
		{
			// Version 4: only rib commands change. Records 14 through 22 are synchronized, then
			// the rib command migrates from version 3.
			var factory = GetFactory();
			foreach (var i in data.Connections.Values)
			{
				foreach (var j in i.OpCommands.Values)
				{
					if (j.CommandId != ConnectionCmdTypes.CreateRibCommandGuid)
						continue;
					// Precondition: the factory resolves the rib command id, since libCmd is used
					// without a null test.
					var libCmd = factory.CreateType(j.CommandId);
					var define = libCmd.CreateDefine();

					define.SynchronizeOneID(j.Data, 14);
					define.SynchronizeOneID(j.Data, 15);
					define.SynchronizeOneID(j.Data, 16);
					define.SynchronizeOneID(j.Data, 17);
					define.SynchronizeOneID(j.Data, 18);
					define.SynchronizeOneID(j.Data, 19);
					define.SynchronizeOneID(j.Data, 20);
					define.SynchronizeOneID(j.Data, 21);
					define.SynchronizeOneID(j.Data, 22);

					libCmd.VersionUpdate(j.Data, 3);
				}
			}
		}

		/// <summary>
		/// Version 5: resets the project's American subcode, resets connection subcodes outside
		/// AISC360, gives duplicate connection ids fresh GUIDs, and stamps the project country code
		/// on each bolt assembly's fastener records.
		/// </summary>
		private static void VersionUpdateTo5(ConDataContract data)
		{
			// Holds the ids seen so far. The first connection with an id keeps it and every later
			// duplicate gets Guid.NewGuid. Example: three connections sharing one id end with the
			// first unchanged and two new ids.
			var ids = new List<Guid>();

			//update AISCsubcode
			data.ProjectData.AmericanSubcode = AmericanSubcode.LFRD;

			foreach (var kvco in data.Connections)
			{
				//reset adsc
				if (data.ProjectData.CountryCode != CodeType.AISC360)
				{
					kvco.Value.Header.DesignSubcode = AmericanSubcode.LFRD;
				}

				//connection id
				Guid id = kvco.Value.Header.ConnectionID;
				if (ids.Contains(id))
				{
					kvco.Value.Header.ConnectionID = Guid.NewGuid();
				}
				else
				{
					ids.Add(id);
				}
			}

			//bolt assambly
			foreach (var kvba in data.BoltAssembly)
			{
				//bolts
				FastenerMprlData nut = kvba.Value.LibData.ReadObject<FastenerMprlData>(2);
				// Each fastener object is read, changed and written back, so the stored record
				// carries the new country code. Records 2, 7 and 10 must exist and hold
				// FastenerMprlData.
				nut.CountryCode = data.ProjectData.CountryCode;
				kvba.Value.LibData.WriteObject(2, nut);

				//nuts
				FastenerMprlData tor = kvba.Value.LibData.ReadObject<FastenerMprlData>(7);
				tor.CountryCode = data.ProjectData.CountryCode;
				kvba.Value.LibData.WriteObject(7, tor);

				//washers
				FastenerMprlData wah1 = kvba.Value.LibData.ReadObject<FastenerMprlData>(10);
				wah1.CountryCode = data.ProjectData.CountryCode;
				kvba.Value.LibData.WriteObject(10, wah1);

				//main
				kvba.Value.MprlId.CountryCode = data.ProjectData.CountryCode;
			}
		}

		/// <summary>
		/// Version 6: fin plate commands have records 14 to 16 synchronized and then migrate from
		/// version 5. Each match calls GetFactory, which returns the cached instance.
		/// </summary>
		private static void VersionUpdateTo6(ConDataContract data)
		{
			foreach (var i in data.Connections.Values)
			{
				foreach (var j in i.OpCommands.Values)
				{
					if (j.CommandId == ConnectionCmdTypes.FinPlateCommandGuid)
					{
						var libCmd = GetFactory().CreateType(j.CommandId);
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.SynchronizeOneID(j.Data, 14);
							define.SynchronizeOneID(j.Data, 15);
							define.SynchronizeOneID(j.Data, 16);
							libCmd.VersionUpdate(j.Data, 5);
						}
					}
				}
			}
		}

		/// <summary>
		/// Version 7: each base plate command whose type resolves goes to VersionUpdateBasePlateTo7
		/// with 6 as the old version.
		/// </summary>
		private static void VersionUpdateTo7(ConDataContract data)
		{
			foreach (var i in data.Connections.Values)
			{
				foreach (var j in i.OpCommands.Values)
				{
					if (j.CommandId == ConnectionCmdTypes.CreateBasePlateCommandGuid)
					{
						var libCmd = GetFactory().CreateType(j.CommandId);

						if (libCmd != null)
							VersionUpdateBasePlateTo7(j, libCmd, 6);
					}
				}
			}
		}

		/// <summary>
		/// Version 8: column widener commands synchronize record 152 and tongue plate commands
		/// records 30 and 44. Both then migrate from version 7.
		/// </summary>
		private static void VersionUpdateTo8(ConDataContract data)
		{
			foreach (var i in data.Connections.Values)
			{
				foreach (var j in i.OpCommands.Values)
				{
					if (j.CommandId == ConnectionCmdTypes.ColumnWidenerCommandGuid
						|| j.CommandId == ConnectionCmdTypes.TonguePlateCommandGuid)
					{
						var libCmd = GetFactory().CreateType(j.CommandId);
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();

							if (j.CommandId == ConnectionCmdTypes.ColumnWidenerCommandGuid)
							{
								define.SynchronizeOneID(j.Data, 152);

							}
							else
							{
								define.SynchronizeOneID(j.Data, 30);
								define.SynchronizeOneID(j.Data, 44);

							}
							libCmd.VersionUpdate(j.Data, 7);
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts base plate record 13 from a double into an invariant-culture string so that
		/// text values can be stored there.
		/// </summary>
		private static void VersionUpdateBasePlateTo7(OpCommandData operation, ILibCmdItem libCmd, int version)
		{
			// The caller already filters by command id. This guard keeps the helper from touching
			// other operations if it is reused.
			if (operation.CommandId != ConnectionCmdTypes.CreateBasePlateCommandGuid)
				return;

			// Due to old NCP version accepted string as well
			try
			{
				const int recIdNcp = 13;
				// When the record is absent, synchronizing adds it from the definition, so the
				// indexer on the next check does not throw KeyNotFoundException.
				if (!operation.Data.Data.ContainsKey(recIdNcp))
				{
					libCmd.CreateDefine().SynchronizeOneID(operation.Data, recIdNcp);
				}
				// Only a stored double is converted. It is read first, the record is
				// resynchronized, the command migrates from the given version, and the value is
				// written back as text. Example: 0.25 becomes "0.25". A record that already holds
				// another type is left as is.
				if (operation.Data.Data[recIdNcp].TypeValue == TypeValue.Double)
				{
					double value = operation.Data.ReadDouble(recIdNcp);
					libCmd.CreateDefine().SynchronizeOneID(operation.Data, recIdNcp);
					libCmd.VersionUpdate(operation.Data, version);
					operation.Data.WriteString(recIdNcp, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			catch (Exception ex)
			{
				// The failure is logged and swallowed. One bad base plate is left partly migrated
				// while the rest of the update continues.
				ideaLogger.LogWarning("Base plate updating failed", ex);
			}
		}

		/// <summary>
		/// Version 9: every resolvable command is offered to VersionUpdateBoltTo9 with 8 as the old
		/// version. Commands without a boolean record 216 are left unchanged by it.
		/// </summary>
		private static void VersionUpdateTo9(ConDataContract data)
		{
			var factory = GetFactory();
			foreach (var i in data.Connections.Values)
			{
				foreach (var j in i.OpCommands.Values)
				{
					var libCmd = factory.CreateType(j.CommandId);
					if (libCmd != null)
							VersionUpdateBoltTo9(j, libCmd, 8);
				}
			}
		}

		private static void VersionUpdateBoltTo9(OpCommandData operation, ILibCmdItem libCmd, int version)
		{
			try
			{
				// Record 216 changes from a boolean to a BoltShearType enum: true becomes
				// Interaction and false becomes Bearing. The old value is read before
				// synchronizing, since the synchronization reshapes the record.
				const int recIdShearType = 216;
				DataRec rec;
				if (operation.Data.Data.TryGetValue(recIdShearType, out rec) &&
					rec.TypeValue == TypeValue.Boolean)
				{
					//read
					bool oldValue = operation.Data.ReadBool(recIdShearType);

					//update
					libCmd.CreateDefine().SynchronizeOneID(operation.Data, recIdShearType);
					libCmd.VersionUpdate(operation.Data, version);

					//adapt
					if (oldValue)
					{
						operation.Data.WriteEnum(recIdShearType, BoltShearType.Interaction);
					}
					else
					{
						operation.Data.WriteEnum(recIdShearType, BoltShearType.Bearing);
					}
				}
			}
			catch (Exception ex)
			{
				// Logged and swallowed like the base plate case, so later commands are still
				// migrated.
				ideaLogger.LogWarning("Updating bolt failed", ex);
			}
		}

		/// <summary>
		/// Version 11: complex-region general plates get their record 26 text wrapped in a
		/// RegionDataCmdProp. Added members related to the main beam synchronize records 11, 17 and
		/// 18 and migrate from version 10.
		/// </summary>
		private static void VersionUpdateTo11(ConDataContract data)
		{
			// Shared general plate definition. It is filled once by
			// GeneralPlateLibCmd.CreateMyDefine and reused for every later plate.
			LibItemDefine nrItem = null;
			foreach (var connData in data.Connections.Values)
			{
				foreach (var i in connData.OpCommands.Values)
				{
					if (i.CommandId == ConnectionCmdTypes.GeneralPlateCommandGuid)
					{
						PlateShapeCode plateShapeCode = i.Data.ReadEnum<PlateShapeCode>(1);
						if (plateShapeCode == PlateShapeCode.complexRegion2D)
						{
							// The raw shape text is read before record 26 is synchronized, then
							// stored as the Shape of a new RegionDataCmdProp, so the text survives
							// the change of record type.
							string shape = i.Data.ReadString(26);

							var factory = GetFactory();
							if (nrItem == null)
							{
								nrItem = LibItemDefine.Empty;
								(factory.CreateType(i.CommandId) as GeneralPlateLibCmd).CreateMyDefine(nrItem);
							}
							nrItem.SynchronizeOneID(i.Data, 26);

							RegionDataCmdProp val = new RegionDataCmdProp();
							val.Shape = shape;
							i.Data.WriteObject(26, val);
						}
					}
					else if (i.CommandId == ConnectionCmdTypes.AddedMemberCommandGuid)
					{
						// Only members related to the main beam are migrated. Other added members
						// keep their records.
						var plate = i.Data.ReadEnum<MemberRelatedTo>(15);
						if (plate == MemberRelatedTo.MainBeam)
						{
							var libCmd = GetFactory().CreateType(i.CommandId);
							if (libCmd != null)
							{
								var define = libCmd.CreateDefine();
								define.SynchronizeOneID(i.Data, 11);
								define.SynchronizeOneID(i.Data, 17);
								define.SynchronizeOneID(i.Data, 18);
								libCmd.VersionUpdate(i.Data, 10);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts plate thicknesses stored as numbers into plate cross-section data
		/// </summary>
		private static void VersionUpdateTo12(ConDataContract data)
		{
			// Each stored number is multiplied by 1000, formatted with two decimals and passed to
			// SimpleCssFactory.Plate_T. Example: 0.015 becomes "15.00". The value is read before
			// SynchronizeOneID reshapes the record, then the record is overwritten with the new
			// object.
			foreach (var kvco in data.Connections)
			{
				foreach (var j in kvco.Value.OpCommands.Values)
				{
					if (
					j.CommandId == ConnectionCmdTypes.EndPlateCommandGuid ||
					j.CommandId == ConnectionCmdTypes.FinPlateCommandGuid ||
					j.CommandId == ConnectionCmdTypes.GeneralPlateCommandGuid ||
					j.CommandId == ConnectionCmdTypes.GussetCommandGuid ||
					j.CommandId == ConnectionCmdTypes.GussetPlateCommandGuid ||
					j.CommandId == ConnectionCmdTypes.Plate2PlateCommandGuid ||
					j.CommandId == ConnectionCmdTypes.CreateRibCommandGuid ||
					j.CommandId == ConnectionCmdTypes.CreateSpliceCommandGuid ||
					j.CommandId == ConnectionCmdTypes.StiffenerCommandGuid)
					{
						// In case it was already converted
						if (j.Data.Data.TryGetValue(151, out var rec) && rec.TypeValue == TypeValue.Double)
						{
							var ncpLength = j.Data.ReadDouble(151);

							var libCmd = GetFactory().CreateType(j.CommandId);
							if (libCmd != null)
							{
								var define = libCmd.CreateDefine();
								define.SynchronizeOneID(j.Data, 151);
								j.Data.WriteObject(151, SimpleCssFactory.Plate_T((ncpLength * 1000).ToString("F2")));
							}
						}
					}
					else if (j.CommandId == ConnectionCmdTypes.CreateBasePlateCommandGuid)
					{
						// In case it was already converted
						if (j.Data.Data.TryGetValue(151, out var rec) && rec.TypeValue == TypeValue.Double)
						{
							var ncpLength = j.Data.ReadDouble(151);

							var libCmd = GetFactory().CreateType(j.CommandId);
							if (libCmd != null)
							{
								var define = libCmd.CreateDefine();
								define.SynchronizeOneID(j.Data, 151);
								j.Data.WriteObject(151, SimpleCssFactory.Plate_T((ncpLength * 1000).ToString("F2")));
							}
						}
					}
					else if (j.CommandId == ConnectionCmdTypes.EndPlateOnFlangesCommandGuid)
					{
						// Records 151 and 8 are read without a type check, so they must still hold
						// doubles. Record 24 is optional.
						var ncpLengthPlatePart = j.Data.ReadDouble(151);
						var ncpLengthExtendPlatePart = j.Data.ReadDouble(8);
						// -1.0 marks an absent record. The later test value + 0.001 > 0 fails for
						// it (-0.999), so record 24 is not written. Any stored value above -0.001,
						// zero included, is converted.
						var ncpLengthExtendColumnFlange = -1.0;
						if (j.Data.Data.ContainsKey(24))
							ncpLengthExtendColumnFlange = j.Data.ReadDouble(24);

						var libCmd = GetFactory().CreateType(j.CommandId);
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.SynchronizeOneID(j.Data, 151);
							define.SynchronizeOneID(j.Data, 8);
							define.SynchronizeOneID(j.Data, 24);
							j.Data.WriteObject(151, SimpleCssFactory.Plate_T((ncpLengthPlatePart * 1000).ToString("F2")));
							j.Data.WriteObject(8, SimpleCssFactory.Plate_T((ncpLengthExtendPlatePart * 1000).ToString("F2")));
							if (ncpLengthExtendColumnFlange + 0.001 > 0)
								j.Data.WriteObject(24, SimpleCssFactory.Plate_T((ncpLengthExtendColumnFlange * 1000).ToString("F2")));
						}
					}
					else if (j.CommandId == ConnectionCmdTypes.BeamSegmentStubCommandGuid)
					{
						var ncpLengthPlatePart = j.Data.ReadDouble(151);
						// Same sentinel scheme for the optional record 308.
						var ncpLengthExtendBeamWeb = -1.0;
						if (j.Data.Data.ContainsKey(308))
							ncpLengthExtendBeamWeb = j.Data.ReadDouble(308);

						var libCmd = GetFactory().CreateType(j.CommandId);
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.SynchronizeOneID(j.Data, 151);
							define.SynchronizeOneID(j.Data, 308);
							j.Data.WriteObject(151, SimpleCssFactory.Plate_T((ncpLengthPlatePart * 1000).ToString("F2")));
							if (ncpLengthExtendBeamWeb + 0.001 > 0)
								j.Data.WriteObject(308, SimpleCssFactory.Plate_T((ncpLengthExtendBeamWeb * 1000).ToString("F2")));
						}
					}
					else if (j.CommandId == ConnectionCmdTypes.TonguePlateCommandGuid)
					{
						// All three tongue plate records are required doubles; none of them is
						// optional.
						var ncpLengthPlate = j.Data.ReadDouble(151);
						var ncpLengthCol = j.Data.ReadDouble(14);
						var ncpLengthExtend = j.Data.ReadDouble(32);

						var libCmd = GetFactory().CreateType(j.CommandId);
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.SynchronizeOneID(j.Data, 151);
							define.SynchronizeOneID(j.Data, 14);
							define.SynchronizeOneID(j.Data, 32);
							j.Data.WriteObject(151, SimpleCssFactory.Plate_T((ncpLengthPlate * 1000).ToString("F2")));
							j.Data.WriteObject(14, SimpleCssFactory.Plate_T((ncpLengthCol * 1000).ToString("F2")));
							j.Data.WriteObject(32, SimpleCssFactory.Plate_T((ncpLengthExtend * 1000).ToString("F2")));
						}
					}
					else if (j.CommandId == ConnectionCmdTypes.ColumnWidenerCommandGuid)
					{
						// Column wideners convert record 151 and record 13, both required.
						var ncpLengthPlate = j.Data.ReadDouble(151);
						var ncpLengthCol = j.Data.ReadDouble(13);

						var libCmd = GetFactory().CreateType(j.CommandId);
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.SynchronizeOneID(j.Data, 151);
							define.SynchronizeOneID(j.Data, 13);
							j.Data.WriteObject(151, SimpleCssFactory.Plate_T((ncpLengthPlate * 1000).ToString("F2")));
							j.Data.WriteObject(13, SimpleCssFactory.Plate_T((ncpLengthCol * 1000).ToString("F2")));
						}
					}
				}
			}
		}

		/// <summary>
		/// Version 13: the code-setup type migrates its LibData through UpdateVersion13. The report
		/// range is then set to Current for every contract, whether or not LibData exists.
		/// </summary>
		private static void VersionUpdateTo13(ConDataContract data)
		{
			IUnityContainer unityContainer = new UnityContainer();
			unityContainer.RegisterInstance<IUnitsProvider>(new UnitsProvider());
			CodeSetupFactory codeFactory = new CodeSetupFactory(unityContainer);
			var newData = data.CodeSetup;
			if (newData.LibData != null)
			{
				var lib = codeFactory.CreateType(newData.TypeId);
				lib.UpdateVersion13(newData.LibData);
			}

			// Write default report range option
			data.ReportSetup.ReportRange = ReportSetupData.eReportRange.Current;
		}

		/// <summary>
		/// Returns an enum's values as ints. The callers pass nested myID enums, whose values are
		/// record ids.
		/// </summary>
		private static IEnumerable<int> GetIntValues(Type type)
		{
			return Enum.GetValues(type).Cast<int>();
		}

		/// <summary>
		/// Values are stored in after states of refactoring in mentioned commands but only in form as they ware in this version
		/// Keep it as the actual version will define it later
		/// </summary>
		private static IEnumerable<int> GetSynchronizedIds14(string operationCommandId)
		{
			// Maps a command GUID string, in the lower-case hyphenated form that Guid.ToString
			// produces, to the record ids that step 14 synchronizes. The first group gets
			// ConnectorsSubLibCmdIds and the second ConnectorsSubLibCmdIds2. The connector grid
			// adds 901 through 910 from Enumerable.Range(901, 10), the cleat adds 28, 29 and 30,
			// and any other id yields an empty set.
			switch (operationCommandId)
			{
				case "56f869bd-ee80-473a-ba50-ba63d11b1268": // BasePlateLibCmd
				case "eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e": // StubLibCmd
				case "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f": // EndPlateLibCmd
				case "7f1c1f04-51ec-422b-ba60-bcae72adcd16":
				case "b74c799e-51b0-4f57-8017-1721e6110221": // Plate2PlateLibCmd
				case "83c24564-2dc5-44b6-91a3-e117a2382c87":
				case "1f8d42a4-4b1f-443f-877f-05c106305bd6": // FinPlateLibCmd2
					return ConnectorsSubLibCmdIds.Value;

				case "d585d285-627c-4552-8c5d-b2f507f991d5": // GussetLibCmd2
				case "57ec3f76-1c83-492e-b5b4-26973f28efe8": // SpliceLibCmd
				case "a2b89329-ece7-4e70-b814-93d51ee922e6": // TonguePlateLibCmd
					return ConnectorsSubLibCmdIds2.Value;

				case "484ca5b7-3b1d-47e0-af63-b4d37a508a9d": // ConnectorGridCmd
					return ConnectorsSubLibCmdIds2.Value.Concat(Enumerable.Range(901, 10));

				case "460ce8c5-9f97-466c-8c32-a0607b4777e0": // CleatLibCmd
					return ConnectorsSubLibCmdIds2.Value.Concat(new[] { 28, 29, 30 });

				default:
					return new int[] { };
			}
		}

		/// <summary>
		/// This version has switched to composite ids
		/// </summary>
		/// <param name="data"></param>
		private static void VersionUpdateTo14(ConDataContract data)
		{
			// Version 14: only the twelve listed commands are migrated. For each, anchoring editor
			// data is converted first, then the ids from GetSynchronizedIds14 are synchronized,
			// base plates convert their contact type, and the command migrates from version 13.
			foreach (var connData in data.Connections.Values)
			{
				foreach (var i in connData.OpCommands.Values)
				{
					var command = i.CommandId.ToString();
					switch(command)
					{
						case "56f869bd-ee80-473a-ba50-ba63d11b1268": // BasePlateLibCmd
						case "eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e": // StubLibCmd
						case "d585d285-627c-4552-8c5d-b2f507f991d5": // GussetLibCmd2
						case "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f": // EndPlateLibCmd
						case "7f1c1f04-51ec-422b-ba60-bcae72adcd16":
						case "b74c799e-51b0-4f57-8017-1721e6110221": // Plate2PlateLibCmd
						case "83c24564-2dc5-44b6-91a3-e117a2382c87":
						case "1f8d42a4-4b1f-443f-877f-05c106305bd6": // FinPlateLibCmd2
						case "460ce8c5-9f97-466c-8c32-a0607b4777e0": // CleatLibCmd
						case "57ec3f76-1c83-492e-b5b4-26973f28efe8": // SpliceLibCmd
						case "a2b89329-ece7-4e70-b814-93d51ee922e6": // TonguePlateLibCmd
						case "484ca5b7-3b1d-47e0-af63-b4d37a508a9d": // ConnectorGridCmd
							break;
						default:
						// continue inside the switch moves to the next operation and skips the
						// rest of the loop body.
						continue;
					}

					var libCmd = GetFactory().CreateType(i.CommandId);
					if (libCmd != null)
					{
						var define = libCmd.CreateDefine();

						// Only anchoring edit was introduced so update is made only for command with edit anchoring
						UpdateAnchoringEditorData(libCmd, i);
						// The same GUID string drives both the case filter above and this id set,
						// so the two lists must be kept consistent or a command gets no ids.
						foreach (var id in GetSynchronizedIds14(command))
						{
							define.SynchronizeOneID(i.Data, id);
						}

						//plus extra
						switch(command)
						{
							// BasePlateLibCmd
							case "56f869bd-ee80-473a-ba50-ba63d11b1268":
								// Record 21 held a boolean. It is read first when present,
								// defaulting to false, then resynchronized and rewritten as an
								// enum: true gives StiffPlate, while false or an absent record
								// gives DirectContactWithColumn.
								int Att_ContactTypeID = 21;
								bool disPlateUseIsStiffPlate = false;
								if (i.Data.ContainsId(Att_ContactTypeID))
								{
									disPlateUseIsStiffPlate = i.Data.ReadBool(Att_ContactTypeID);
								}
								define.SynchronizeOneID(i.Data, Att_ContactTypeID);
								i.Data.WriteEnum(Att_ContactTypeID, disPlateUseIsStiffPlate ? BasePlateContactType.StiffPlate : BasePlateContactType.DirectContactWithColumn);
								break;
						}
					}

					// This call is skipped when the command type cannot be resolved.
					libCmd?.VersionUpdate(i.Data, 13);
				}
			}
		}

		/// <summary>
		/// This version heavily utilizes the item definition and thus the data has to be completed
		/// </summary>
		/// <param name="data"></param>
		private static void VersionUpdateTo15(ConDataContract data)
		{
			// Version 15 has three parts. Bolt assemblies are converted and their grade becomes a
			// project material, report setup defaults are reset, and weld and plate records of six
			// command types are adjusted. A final pass converts anchoring editor data again for
			// every operation.
			IUnityContainer container = new UnityContainer();
			IUnitsProvider unitsProvider = new UnitsProvider();
			container.RegisterInstance<IUnitsProvider>(unitsProvider);

			FastenerLibFactory factory = new FastenerLibFactory(container);

			// The next free material key is one past the largest existing key, or 1 when there are
			// none. Example: keys 1 and 3 give 4, and a second new grade then gets 5.
			int matId = 1;
			if (data.Material.Any())
				matId = data.Material.Keys.Max() + 1;

			//add vse svorniky zvlast
			foreach (var kvba in data.BoltAssembly.Values)
			{
				// we need new Bolt Assebly guid
				factory.CreateType(new Guid("11111111-FAF3-4EAC-BEB9-BF06FCE04910")).CreateDefine().Synchronize(kvba.LibData);

				// The grade is read after the first synchronization but before
				// PrepareBoltAssemblyForConversion and the second synchronization. At the end,
				// record 4 is overwritten with a material reference.
				FastenerMaterialGrade fgrade = kvba.LibData.ReadObject<FastenerMaterialGrade>(4);

				BoltAssemblyItemOld.PrepareBoltAssemblyForConversion(kvba.LibData);

				// second check
				factory.CreateType(new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910")).CreateDefine().Synchronize(kvba.LibData);

				// find material if is already there
				MaterialMprlData matOld = new MaterialMprlData()
				{
					CountryCode = data.ProjectData.CountryCode,
					Name = fgrade.Name,
					TableId = fgrade.Id,
					Type = MaterialType.FastenerMat
				};

				// Reuses an existing material equal to the grade. With no match, FirstOrDefault
				// returns the default pair, whose key is 0, and the code takes the else branch.
				var foll = data.Material.FirstOrDefault(matItem => ConnectionModelHelperLite.IsEqualMaterialMprlData(matItem.Value.IdMprl, matOld));
				if (foll.Key != 0)
				{
					matOld.Id = foll.Key;
				}
				else
				{
					matOld.Id = matId;
					MaterialData mat = new MaterialData()
					{
						IdMprl = matOld,
						Id = matId
					};
					// New materials go into the shared dictionary at once, so later bolt
					// assemblies with the same grade find them and reuse their ids.
					data.Material.Add(matId, mat);
					matId++;
				}
				kvba.LibData.WriteObject(4, matOld);
			}


			//ReportSetup
			data.ReportSetup.SoftwareInfo = false;
			// Any custom paragraph order is replaced by the default order.
			data.ReportSetup.ParagraphsOrder = ReportSetupData.Default.ParagraphsOrder;

			data.ReportSetup.ConnData = true;
			data.ReportSetup.Materials = true;
			data.ReportSetup.Bolts = true;
			data.ReportSetup.Loads = true;
			data.ReportSetup.Results = true;

			// Commentaries become empty strings, which lets step 16 call Replace on them without a
			// null check.
			data.ProjectData.ReportCommentary = string.Empty;

			foreach (var kvco in data.Connections)
			{
				kvco.Value.Header.ReportCommentary = string.Empty;
			}

			foreach (var connData in data.Connections.Values)
			{
				foreach (var i in connData.OpCommands.Values)
				{
					string command = i.CommandId.ToString();
					// Six command types are handled here. Other operations are not touched by this
					// loop.
					if(command == "460ce8c5-9f97-466c-8c32-a0607b4777e0" //CleatLibCmd
						|| command == "57ec3f76-1c83-492e-b5b4-26973f28efe8" // SpliceLibCmd 
						|| command == "d585d285-627c-4552-8c5d-b2f507f991d5" // GussetLibCmd2
						|| command == "a2b89329-ece7-4e70-b814-93d51ee922e6" // TonguePlateLibCmd
						|| command == "a7418c52-367a-4a88-91f6-d163335400aa" // GeneralPlateLibCmd
						|| command == "48eaad94-b6f8-4102-a466-3c32db68b329" // GeneralWeldsLibCmd
											  )
					{
						var LibCmd = GetFactory().CreateType(i.CommandId);
						if (LibCmd != null)
						{
							var libDef = LibCmd.CreateDefine();
							if (command == "460ce8c5-9f97-466c-8c32-a0607b4777e0")
							{
								int NumWeldRecId = 105;
								if (i.Data.ContainsId(NumWeldRecId))
								{
									var prop = i.Data.ReadObject<WeldDataCmdProp>(NumWeldRecId);
									// Weld types other than Bevel and the zero value become
									// Fillet. Example: 0 and Bevel stay, any other type is
									// rewritten. The same rule is repeated for each command below.
									if (prop.WeldType != WeldDataCmdProp.WeldTypeCode.Bevel && (int)prop.WeldType != 0)
									{
										prop.WeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
										i.Data.WriteObject(NumWeldRecId, prop);
									}
								}
							}
							if (command == "57ec3f76-1c83-492e-b5b4-26973f28efe8")
							{
								int NumWeldRecId = 105;
								if (i.Data.ContainsId(NumWeldRecId))
								{
									var prop = i.Data.ReadObject<WeldDataCmdProp>(NumWeldRecId);
									if (prop.WeldType != WeldDataCmdProp.WeldTypeCode.Bevel && (int)prop.WeldType != 0)
									{
										prop.WeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
										i.Data.WriteObject(NumWeldRecId, prop);
									}
								}
								int NumWeldRecBeamId = 12;
								if (i.Data.ContainsId(NumWeldRecBeamId))
								{
									var prop = i.Data.ReadObject<WeldDataCmdProp>(NumWeldRecBeamId);
									if (prop.WeldType != WeldDataCmdProp.WeldTypeCode.Bevel && (int)prop.WeldType != 0)
									{
										prop.WeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
										i.Data.WriteObject(NumWeldRecBeamId, prop);
									}
								}
							}
							if (command == "a7418c52-367a-4a88-91f6-d163335400aa")
							{
								// General plates are migrated only when record 18 is absent or
								// HSS. Otherwise continue skips the rest of this operation,
								// including the 106 to 110 sync further down.
								if(i.Data.ContainsId(18)
									&& i.Data.ReadEnum<ConnectionPartType>(18) != ConnectionPartType.HSS)
								{
									continue;
								}
								int NumWeldRecId = 105;
								if (i.Data.ContainsId(NumWeldRecId))
								{
									var prop = i.Data.ReadObject<WeldDataCmdProp>(NumWeldRecId);
									if (prop.WeldType != WeldDataCmdProp.WeldTypeCode.Bevel && (int)prop.WeldType != 0)
									{
										prop.WeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
										i.Data.WriteObject(NumWeldRecId, prop);
									}
								}
							}
							if (command == "a2b89329-ece7-4e70-b814-93d51ee922e6")
							{
								int NumWeldRecId = 105;
								if (i.Data.ContainsId(NumWeldRecId))
								{
									var prop = i.Data.ReadObject<WeldDataCmdProp>(NumWeldRecId);
									if (prop.WeldType != WeldDataCmdProp.WeldTypeCode.Bevel && (int)prop.WeldType != 0)
									{
										prop.WeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
										i.Data.WriteObject(NumWeldRecId, prop);
									}
								}
							}
							if (command == "d585d285-627c-4552-8c5d-b2f507f991d5")
							{
								// Gussets positioned other than x or XY are skipped in the same
								// way. An absent record 23 lets the gusset through.
								if (i.Data.ContainsId(23))
								{
									PositionCode p = i.Data.ReadEnum<PositionCode>(23);
									if (p != PositionCode.x && p != PositionCode.XY)
									{
										continue;
									}
								}
								int NumWeldRecId = 105;
								if (i.Data.ContainsId(NumWeldRecId))
								{
									var prop = i.Data.ReadObject<WeldDataCmdProp>(NumWeldRecId);
									if (prop.WeldType != WeldDataCmdProp.WeldTypeCode.Bevel && (int)prop.WeldType != 0)
									{
										prop.WeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
										i.Data.WriteObject(NumWeldRecId, prop);
									}
								}

							}

							if (command == "48eaad94-b6f8-4102-a466-3c32db68b329")
							{
								int BeaForceWeIDRecId = 5;
								int NoP = 1;
								// The old integer count in record 5 is kept, defaulting to 1; the
								// indexer requires record 5 to exist. After synchronizing, the
								// record holds an Integers list, which is cleared and given that
								// single count. Example: an old 3 becomes [3].
								if (i.Data.Data[BeaForceWeIDRecId].TypeValue == TypeValue.Integer)
								{
									NoP = i.Data.ReadInt(BeaForceWeIDRecId);
								}
								libDef.SynchronizeOneID(i.Data, BeaForceWeIDRecId);
								Integers rec = i.Data.ReadObject<Integers>(BeaForceWeIDRecId);
								((List<int>)rec).Clear();
								rec.Add(NoP);
								i.Data.WriteObject(BeaForceWeIDRecId, rec);

								//Synhronize Beam
								libDef.SynchronizeOneID(i.Data, 10);
								libDef.SynchronizeOneID(i.Data, 11);
								libDef.SynchronizeOneID(i.Data, 12);
								libDef.SynchronizeOneID(i.Data, 13);
								libDef.SynchronizeOneID(i.Data, 14);
								// Records 106 to 110 are synchronized in this block only when
								// record 106 is absent.
								if (!i.Data.ContainsId(106))
								{
									//Synhronize Platr
									libDef.SynchronizeOneID(i.Data, 106);
									libDef.SynchronizeOneID(i.Data, 107);
									libDef.SynchronizeOneID(i.Data, 108);
									libDef.SynchronizeOneID(i.Data, 109);
									libDef.SynchronizeOneID(i.Data, 110);
								}
							}
						}
						// Every handled command that reaches this point synchronizes records 106
						// to 110, but only those ids its definition declares. An id the definition
						// lacks gets no record.
						if (LibCmd != null)
						{
							var define = LibCmd.CreateDefine();

							if (define.Define.Any(rec => rec.Id == 106))
							{
								define.SynchronizeOneID(i.Data, 106);
							}

							if (define.Define.Any(rec => rec.Id == 107))
							{
								define.SynchronizeOneID(i.Data, 107);
							}

							if (define.Define.Any(rec => rec.Id == 108))
							{
								define.SynchronizeOneID(i.Data, 108);
							}

							if (define.Define.Any(rec => rec.Id == 109))
							{
								define.SynchronizeOneID(i.Data, 109);
							}

							if (define.Define.Any(rec => rec.Id == 110))
							{
								define.SynchronizeOneID(i.Data, 110);
							}
						}
					}
				}
			}

			// update anchoring data to version with no composite ids
			foreach (var connData in data.Connections.Values)
			{
				// Covers every operation of every connection, including those outside the lists
				// above. Commands the factory cannot resolve pass null, which the helper ignores.
				foreach (var i in connData.OpCommands.Values)
				{
					UpdateAnchoringEditorData(GetFactory().CreateType(i.CommandId), i);
				}
			}
		}

		/// <summary>
		/// Replaces each record whose stored type name is AnchoringEditorData with an
		/// AnchoringEditorData2 holding one bolt grid converted from the old model. The dictionary
		/// is copied with ToList because the loop writes into it. The new object is written only
		/// when SynchronizeOneID returns true.
		/// </summary>
		private static void UpdateAnchoringEditorData(ILibCmdItem libCmd, OpCommandData operation)
		{
			if (libCmd != null)
			{
				LibItemDefine define = libCmd.CreateDefine();
				foreach (KeyValuePair<int, DataRec> kvp in operation.Data.Data.ToList())
				{
					if (kvp.Value.Type == typeof(AnchoringEditorData).Name)
					{
						AnchoringEditorData modelV13 = operation.Data.ReadObject<AnchoringEditorData>(kvp.Key);
						BoltGridEditorData grid13 = BoltGridEditorData.Default;
						AnchoringEditorData.Convert(modelV13, grid13);
						AnchoringEditorData2 modelV14 = AnchoringEditorData2.Default;
						modelV14.BoltGrids.Add(grid13);
						if (define.SynchronizeOneID(operation.Data, kvp.Key))
						{
							operation.Data.WriteObject(kvp.Key, modelV14);
						}

					}
				}
			}
		}

		/// <summary>
		/// Replaces ampersands in the report commentaries and activates all load effects
		/// </summary>
		/// <param name="data"></param>
		private static void VersionUpdateTo16(ConDataContract data)
		{
			// Each "& " becomes "and ". Example: "steel & bolts" becomes "steel and bolts", while
			// an ampersand not followed by a space is kept.
			data.ProjectData.ReportCommentary = data.ProjectData.ReportCommentary.Replace("& ", "and ");
			foreach (var connData in data.Connections)
			{
				connData.Value.Header.ReportCommentary = connData.Value.Header.ReportCommentary.Replace("& ", "and ");
			}
			foreach (var connData in data.Connections.Values)
			{
				// Connections without a load dictionary are skipped. Every load effect in the
				// other connections is activated.
				if (connData.Loads != null)
					foreach (var i in connData.Loads.Values)
				{
					i.IsActive = true;
				}
			}
		}

		/// <summary>
		/// Switching to ItemDefine
		/// </summary>
		/// <param name="data">Connection data to be updated</param>
		private static void VersionUpdateTo17(ConDataContract data)
		{
			// Version 17: each supported command type synchronizes its listed record ids and then
			// runs its own static UpdateToV17 on the data. Unlisted types are skipped. After that,
			// each connection copies force data from its first load effect into the beams.
			foreach (var connData in data.Connections.Values)
			{
				foreach (var operation in connData.OpCommands.Values)
				{
					string command = operation.CommandId.ToString();
					switch (command)
					{
						case "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f": // EndPlateLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								// continue leaves the switch and moves to the next operation when
								// the type cannot be resolved.
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 19);
								define.SynchronizeOneID(operation.Data, 3);
								define.SynchronizeOneID(operation.Data, 7);
								define.SynchronizeOneID(operation.Data, 8);
								EndPlateLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "460ce8c5-9f97-466c-8c32-a0607b4777e0": // CleatLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 32);
								define.SynchronizeOneID(operation.Data, 31);
								CleatLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "484ca5b7-3b1d-47e0-af63-b4d37a508a9d": // ConnectorGridCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 10000);
								// Connector grids synchronize record 10000 and all 100 ids from
								// 800 to 899 before converting.
								for (int i = 800; i <= 899; i++)
								{
									define.SynchronizeOneID(operation.Data, i);
								}
								ConnectorGridCmd.UpdateToV17(operation.Data);
							}
							break;

						case "bcae7b49-2eba-4cf0-824e-5254d24a37a5": // CutBeamByBeamLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 18);
								define.SynchronizeOneID(operation.Data, 12);
								define.SynchronizeOneID(operation.Data, 11);
								define.SynchronizeOneID(operation.Data, 10);

								CutBeamByBeamLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "d0873661-dd20-4aa0-bbe9-370df692caaa": // CutPlateCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 18);
								define.SynchronizeOneID(operation.Data, 19);

								CutPlateCmd.UpdateToV17(operation.Data);
							}
							break;

						case "d585d285-627c-4552-8c5d-b2f507f991d5": // GussetLibCmd2
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 31);
								define.SynchronizeOneID(operation.Data, 32);

								GussetLibCmd2.UpdateToV17(operation.Data);
							}
							break;

						case "041ca0f5-7c16-44d2-840a-5b21d550b54f": // OpeningLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 23);

								OpeningLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "6187c14e-2e64-42fd-b5f9-165e75cb5bac": // RibLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 23);

								RibLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "57ec3f76-1c83-492e-b5b4-26973f28efe8": // SpliceLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 18);

								SpliceLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "a2b89329-ece7-4e70-b814-93d51ee922e6": // TonguePlateLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 49);
								define.SynchronizeOneID(operation.Data, 50);

								TonguePlateLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "c95777e9-c5d6-4701-97ae-cc28a9bf7ad1": // WidenerLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd == null)
									continue;

								LibItemDefine define = libCmd.CreateDefine();
								define.SynchronizeOneID(operation.Data, 16);

								WidenerLibCmd.UpdateToV17(operation.Data);
							}
							break;

						case "48eaad94-b6f8-4102-a466-3c32db68b329": // GeneralWeldLibCmd
							{
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								// Uses an if block instead of continue. The effect is the same,
								// since nothing follows the switch in the loop.
								if (libCmd != null)
								{
									LibItemDefine define = libCmd.CreateDefine();
									define.SynchronizeOneID(operation.Data, 15);
									define.SynchronizeOneID(operation.Data, 16);

									GeneralWeldLibCmd.UpdateToV17(operation.Data);
								}
							}
							break;
					}
				}

				// dependent values
				LoadEffectData loadTemplate = connData.Loads?.FirstOrDefault().Value;
				if (loadTemplate != null && loadTemplate.InternalForces != null)
				{
					foreach (int forceId in loadTemplate.InternalForces)
					{
						// Precondition: every force id must exist in Forces and its BeamId in
						// Beams, or KeyNotFoundException escapes the whole update.
						InternalForcesData internalForce = connData.Forces[forceId];
						BeamData beam = connData.Beams[internalForce.BeamId];
						ILibCmdItem libCmd = GetFactory().CreateType(beam.CommandId);
						if (libCmd != null)
						{
							LibItemDefine define = libCmd.CreateDefine();
							define.SynchronizeOneID(beam.Data, 19);
							define.SynchronizeOneID(beam.Data, 20);

							// Records 19 and 20 of the beam, just synchronized, receive the
							// force's ForceIn and AbsPosition.
							beam.Data.WriteEnum(19, internalForce.ForceIn);
							beam.Data.WriteDouble(20, internalForce.AbsPosition);
						}
					}
				}
			}
		}

		/// <summary>
		/// Due to ISInfo introduction
		/// </summary>
		/// <param name="data">Connection data to be updated</param>
		private static void VersionUpdateTo18(ConDataContract data)
		{
			// report setup array is more strict about #
			if (data.ReportSetup.ParagraphsOrder != null)
				data.ReportSetup.ParagraphsOrder.ForEach(i => i.ID = i.ID.Replace("§", string.Empty));

			// Add History array if is null
			if (data.UsersHistory == null)
				data.UsersHistory = new List<VersionData>();

			// default update
			ISTools.UpdateISInfo(data, ActualVersion);
		}

		/// <summary>
		/// Version 19: beam record 9 is set to zero where it exists. The code setup then runs
		/// UpdateVersion19.
		/// </summary>
		private static void VersionUpdateTo19(ConDataContract data)
		{
			foreach (var kvco in data.Connections)
			{
				foreach (var b in kvco.Value.Beams.Values)
				{
					if (b.Data.ContainsId(9))
					{
						b.Data.WriteDouble(9, 0);
					}
				}
			}			

			//update code setup
			IUnityContainer unityContainer = new UnityContainer();
			unityContainer.RegisterInstance<IUnitsProvider>(new UnitsProvider());
			var codeFactory = new CodeSetupFactory(unityContainer);
			var newData = data.CodeSetup;

			if (newData.LibData != null)
			{
				var lib = codeFactory.CreateType(newData.TypeId);
				// The flag passed is false only for EC3 projects and true for every other country
				// code.
				lib.UpdateVersion19(newData.LibData, data.ProjectData.CountryCode != CodeType.EC3);
			}
		}

		/// <summary>
		/// Version 20: every cross section is updated by CssItemUpdate. The code setup reruns
		/// UpdateVersion19 with true only when some general weld is intermittent.
		/// </summary>
		private static void VersionUpdateTo20(ConDataContract data)
		{
			// crosssections
			foreach (var item in data.CrossSection)
			{
				CssItemUpdate.CrossSectionDataUpdateV91(item.Value);
			}

			//update code setup
			if (InterMittWelds(data))
			{
				IUnityContainer unityContainer = new UnityContainer();
				unityContainer.RegisterInstance<IUnitsProvider>(new UnitsProvider());
				var codeFactory = new CodeSetupFactory(unityContainer);
				var newData = data.CodeSetup;

				if (newData.LibData != null)
				{
					var lib = codeFactory.CreateType(newData.TypeId);
					lib.UpdateVersion19(newData.LibData, true);
				}
			}
		}

		/// <summary>
		/// Version 23: code-setup record 176 is synchronized and set to false. Without LibData
		/// nothing changes.
		/// </summary>
		private static void VersionUpdateTo23Setup(ConDataContract data)
		{
			IUnityContainer unityContainer = new UnityContainer();
			unityContainer.RegisterInstance<IUnitsProvider>(new UnitsProvider());
			CodeSetupFactory codeFactory = new CodeSetupFactory(unityContainer);
			var newData = data.CodeSetup;
			if (newData.LibData != null)
			{
				var lib = codeFactory.CreateType(newData.TypeId);
				var define = lib.CreateDefine();
				define.SynchronizeOneID(newData.LibData, 176);
				// The write follows the sync so the record exists in its defined form before the
				// value is set.
				newData.LibData.WriteBool(176, false);
			}
		}

		/// <summary>
		/// Returns true at the first general weld whose record 106 holds a nonzero
		/// WeldGeometryType, and false when no connection has one.
		/// </summary>
		private static bool InterMittWelds(ConDataContract data)
		{
			foreach (var connData in data.Connections.Values)
			{
				foreach (var i in connData.OpCommands.Values)
				{
					string command = i.CommandId.ToString();
					if (command == "48eaad94-b6f8-4102-a466-3c32db68b329" // GeneralWeldLibCmd
						&& i.Data.ContainsId(106)
						&& (int)i.Data.ReadEnum<WeldGeometryType>(106) != 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Version 21: cross-section MPRL references whose table entry the MprlManager can no
		/// longer find have their TableId cleared to Guid.Empty. Two material table ids are
		/// remapped one to one.
		/// </summary>
		private static void VersionUpdateTo21(ConDataContract data)
		{
			// remove not accessible mprl stored in cs
			MprlManager mgr = new MprlManager();
			var filter = new SyneLin.MprlModel.MprlFilter() { ContainerType = SyneLin.MprlModel.TableContainerType.CrossSection };
			foreach (var item in data.CrossSection.Values)
			{
				LibItemData libData = item.ReadData();
				// LibData is written back only when at least one record changed, so untouched
				// cross sections are not rewritten.
				bool willWriteLibData = false;
				foreach (var rec in libData.Data)
				{
					if (rec.Value.TypeValue == TypeValue.Object && rec.Value.Type == "CssMprlData")
					{
						CssMprlData mp = libData.ReadObject<CssMprlData>(rec.Key);
						// Empty table ids are not looked up.
						if (mp.TableId != Guid.Empty)
						{
							var el = mgr.GetMprlElement(mp.Name, mp.TableId, filter);
							if (el == null)
							{
								// element not found so use dmprl from xml db
								mp.TableId = Guid.Empty;
								libData.WriteObject(rec.Key, mp);
								willWriteLibData = true;
							}
						}
					}
				}

				if (willWriteLibData)
				{
					item.WriteData(libData);
				}
			}

			//update countrycode
			foreach (var item in data.Material.Values)
			{
				// Only exact table-id matches are remapped. Other materials keep their ids.
				if (item.IdMprl.TableId == Guid.Parse("9526398a-2ae8-4d6a-a5fd-64f9d0e51d9b"))
				{
					item.IdMprl.TableId = Guid.Parse("66c895a7-1f25-456e-a6f9-9701faba6a74");
				}
				else if (item.IdMprl.TableId == Guid.Parse("25e3fbcb-712e-424f-88a9-1011f24a4b67"))
				{
					item.IdMprl.TableId = Guid.Parse("525c95ea-9c81-4247-b464-ae3a6c610405");
				}
			}
		}

		/// <summary>
		/// Version 22: each connection runs the operation update and then the seismicity update,
		/// which also works on the project materials.
		/// </summary>
		private static void VersionUpdateTo22(ConDataContract data)
		{
			foreach (var con in data.Connections.Values)
			{
				VersionUpdateTo22Operations(con);
				VersionUpdateTo22Seismicity(con, data);
			}
		}

		private static void VersionUpdateTo22Operations(ConnData con)
		{
			foreach (var operation in con.OpCommands.Values)
			{
				switch (operation.CommandId.ToString())
				{
					case "56f869bd-ee80-473a-ba50-ba63d11b1268": // BasePlateLibCmd
					case "484ca5b7-3b1d-47e0-af63-b4d37a508a9d": // ConnectorGridCmd
					case "eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e": // StubLibCmd
					case "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f": // EndPlateLibCmd
					case "b74c799e-51b0-4f57-8017-1721e6110221": // Plate2PlateLibCmd
					case "7f1c1f04-51ec-422b-ba60-bcae72adcd16":
					case "83c24564-2dc5-44b6-91a3-e117a2382c87":
					case "1f8d42a4-4b1f-443f-877f-05c106305bd6": // FinPlateLibCmd2
					case "460ce8c5-9f97-466c-8c32-a0607b4777e0": // CleatLibCmd
					case "57ec3f76-1c83-492e-b5b4-26973f28efe8": // SpliceLibCmd
					case "d585d285-627c-4552-8c5d-b2f507f991d5": // GussetLibCmd2
					case "a2b89329-ece7-4e70-b814-93d51ee922e6": // TonguePlateLibCmd
						// For the twelve bolted commands, the retrofit bolt assembly in record 201
						// gets Id -1. The record must exist and hold a BoltAssemblyOpCmdProp.
						const int MyPropertyID_BoltAssemblyRetrofit = 201;
						var prp = operation.Data.ReadObject<BoltAssemblyOpCmdProp>(MyPropertyID_BoltAssemblyRetrofit);
						prp.Id = -1;
						operation.Data.WriteObject(MyPropertyID_BoltAssemblyRetrofit, prp);
						break;

					case "a7418c52-367a-4a88-91f6-d163335400aa": // GeneralPlateLibCmd
						PlateRelatedTo plate = operation.Data.ReadEnum<PlateRelatedTo>(8);

						// Only plates on a column web or flange change. The part type comes from
						// record 16 for the web and from record 18 for the flange.
						if (plate == PlateRelatedTo.ColumnWeb || plate == PlateRelatedTo.ColumnFlange)
						{
							ConnectionPartType type = operation.Data.ReadEnum<ConnectionPartType>(plate == PlateRelatedTo.ColumnWeb
								? 16
								: 18);

							PositionCode y = operation.Data.ReadEnum<PositionCode>(17);
							PositionCode angle = operation.Data.ReadEnum<PositionCode>(19);

							// Stressed plates with XY in record 17 or 19 swap records 4 and 5.
							// Example: 4 = 0.2 and 5 = 0.3 become 4 = 0.3 and 5 = 0.2.
							if (type == ConnectionPartType.StressedPlate && (y == PositionCode.XY || angle == PositionCode.XY))
							{
								double a = operation.Data.ReadDouble(5);
								double b = operation.Data.ReadDouble(4);

								operation.Data.WriteDouble(5, b);
								operation.Data.WriteDouble(4, a);
								break;
							}
							else if (type == ConnectionPartType.Tube || type == ConnectionPartType.HSS)
							{
								// Tubes and HSS plates have record 31 synchronized and set to the
								// value read from record 19.
								ILibCmdItem libCmd = GetFactory().CreateType(operation.CommandId);
								if (libCmd != null)
								{
									var define = libCmd.CreateDefine();
									define.SynchronizeOneID(operation.Data, 31);
									operation.Data.WriteEnum(31, angle);
								}
							}
							else
								break;
						}
						break;
				}
			}
		}

		/// <summary>
		/// For a maximum-capacity connection, builds one dissipative zone on the first active
		/// bearing beam, moves the bearing flag elsewhere when more than one beam is active, and
		/// renames negative max-capacity load purposes. Other connections get an empty zone
		/// dictionary. Project materials are then resynchronized per design code.
		/// </summary>
		private static void VersionUpdateTo22Seismicity(ConnData con, ConDataContract data)
		{
			if (con.Header.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity)
			{
				//create Max plastic capacity dissipative zone
				var analysedMember = con.Beams.Values.FirstOrDefault(b => b.IsBearing && !b.Deactive);
				if (analysedMember != null)
				{
					//dissipative zone
					var item = DissipativeItemData.Default;
					// The name is the resource text with 1 appended, matching the zone key 1 used
					// below.
					item.Name = Properties.Resources.Diss_ItemName + "1";
					item.CommandId = DissipativeCmdTypes.GetCommandGuid(con.Header.DesignCode.GetCountryCode());

					ILibCmdItem libCmd = GetFactory().CreateType(item.CommandId);
					if (libCmd != null)
					{
						LibItemDefine define = libCmd.CreateDefine();
						// Zone data starts from the definition's initial data, and the analysed
						// beam is added to the plate selection in record 1.
						item.Data = define.InitData;

						//set plate Id
						SelectPlatesProp rec = item.Data.ReadObject<SelectPlatesProp>(1);
						rec.Add(new SelectOpCmdWithFilterSwitchProp() { ActualId = analysedMember.Id, PartType = RequiredPartType.Beam });
						item.Data.WriteObject(1, rec);
					}

					// Assigned whether or not the command resolved, and replaces any earlier zones
					// of the connection.
					con.DissipativeZones = new Dictionary<int, DissipativeItemData> { { 1, item } };

					//set bearing by the first valid
					if (con.Beams.Values.Where(b => !b.Deactive).HasMoreThanOneItem())
						analysedMember.IsBearing = false;
				}

				if (analysedMember?.IsBearing == false)
				{
					//new member 
					var newMember = con.Beams.Values.FirstOrDefault(b => b.InsertPoint == SegInsertPointType.Center && !b.Deactive);
					if (newMember != null)
					{
						newMember.IsBearing = true;
					}
					else
					{
						var bymemberVertical = con.Beams.Values
							.Where(b => b != analysedMember && !b.Deactive)
							.MinByOrDefault(b => 
							{
								double alpha = b.Data.ReadDouble(3);
								return Math.Abs(Math.PI / 2.0 - alpha);
							});

						if (bymemberVertical != null)
						{
							bymemberVertical.IsBearing = true;
						}
					}
				}

				//load effect
				foreach (var l in con.Loads.Values.Where(l => l.Purpose == LoadEffectData.ePurpose.MaxCapacityCalculationNegative))
				{
					l.Purpose = LoadEffectData.ePurpose.MaxCapacityCalculation;
				}

				// Runs once for each max-capacity connection.
				ISTools.UpdateISInfo(data, ActualVersion);
			}
			else
			{
				con.DissipativeZones = new Dictionary<int, DissipativeItemData>();
			}

			// This runs inside the per-connection call, so with several connections the same
			// materials are resynchronized each time. Only user-edited standard steels are
			// touched, and the record ids depend on the project code. SIA263 projects and codes
			// without a case are left unchanged.
			if (data.ProjectData.CountryCode != CodeType.SIA263)
			{
				foreach (var mat in data.Material.Values)
				{
					if (mat.IdMprl.Type == MaterialType.StandardSteel && mat.IdMprl.UserEdit)
					{
						LibItemData libData = mat.ReadData();
						IMaterialItem matItem = MaterialItemFactory.Create(mat.IdMprl, MaterialItemFactory.IdItemFromData(mat.IdMprl));
						bool changed = false;
						switch (data.ProjectData.CountryCode)
						{
							case CodeType.EC3:
								matItem.Define().SynchronizeOneID(libData, 105);
								matItem.Define().SynchronizeOneID(libData, 106);
								changed = true;
								break;
							case CodeType.AISC360:
								matItem.Define().SynchronizeOneID(libData, 103);
								matItem.Define().SynchronizeOneID(libData, 104);
								changed = true;
								break;
							case CodeType.CISC:
								matItem.Define().SynchronizeOneID(libData, 103);
								matItem.Define().SynchronizeOneID(libData, 104);
								changed = true;
								break;
							case CodeType.AS4100:
								matItem.Define().SynchronizeOneID(libData, 104);
								matItem.Define().SynchronizeOneID(libData, 103);
								changed = true;
								break;
						}

						if (changed)
						{
							// Material data is written back only when one of the code cases
							// matched.
							mat.WriteData(libData);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Version 24: an existing code-setup record 186 is replaced by a fresh enum record set to
		/// CheckSeperately. Connections without a clipping-box dictionary get an empty one.
		/// </summary>
		private static void VersionUpdateTo24(ConDataContract data)
		{
			// Updated CodeSetupData
			var newData = data.CodeSetup;
			if (newData.LibData != null)
			{
				const int EsRecId = 186;
				if (newData.LibData.ContainsId(EsRecId))
				{
					// The old record is removed and added again rather than synchronized, so its
					// previous type and value are dropped before WriteEnum.
					newData.LibData.Data.Remove(EsRecId);
					newData.LibData.Data.Add(EsRecId, new DataRec()
					{
						Id = EsRecId,
						Type = "Enum",
						TypeValue = TypeValue.Enum
					});
					newData.LibData.WriteEnum<ConeBreakoutCheckType>(EsRecId, ConeBreakoutCheckType.CheckSeperately);
				}
			}

			foreach(var item in data.Connections.Values)
			{
				if (item.ClippingBox == null)
					item.ClippingBox = new Dictionary<int, ClippingBoxData>();
			}
		}

		/// <summary>
		/// Version 26: each connection's ForcesPercentage is rebuilt from scratch, with one entry
		/// per internal force under the same key. Only Id, BeamId, IsBegin and LoadId are copied;
		/// other fields keep their defaults.
		/// </summary>
		private static void VersionUpdateTo26(ConDataContract data) 
		{
			// fix properties equals to null
			foreach (var kvp in data.Connections)
			{
				// InternalForcesPercentage property was not initialize in connection in ConData save/load
				// It is used for now in max capacity editor, must be handled to avoid errors
				kvp.Value.ForcesPercentage = new Dictionary<int, InternalForcesData>();
				foreach (var iForce in kvp.Value.Forces)
				{
					var iForceResult = new InternalForcesData()
					{
						Id = iForce.Value.Id,
						BeamId = iForce.Value.BeamId,
						IsBegin = iForce.Value.IsBegin,
						LoadId = iForce.Value.LoadId
					};
					// Add would throw on a duplicate key, but the keys come from the Forces
					// dictionary, so each is unique.
					kvp.Value.ForcesPercentage.Add(iForce.Key, iForceResult);
				}
			}
		}

		/// <summary>
		/// Version 25: beam selections stored in the old composite form are decoded by the _OLD
		/// extractor and re-encoded when a plate id is present, and every beam selection is written
		/// back. Then each beam whose command resolves synchronizes records 21 and 26 to 29.
		/// </summary>
		private static void VersionUpdateTo25(ConDataContract data)
		{
			foreach (var kvp in data.Connections)
			{
				foreach (var operation in kvp.Value.OpCommands.Values)
				{
					foreach (KeyValuePair<int, DataRec> i in operation.Data.Data)
					{
						if (i.Value.TypeValue == TypeValue.Object && i.Value.Type == nameof(SelectOpCmdWithFilterSwitchProp))
						{
							SelectOpCmdWithFilterSwitchProp prop = operation.Data.ReadObject<SelectOpCmdWithFilterSwitchProp>(i.Key);
							if (prop.PartType == RequiredPartType.Beam)
							{
								int id = -1;
								int plateId = -1;
								LibCmdTools.ExtractBeamAndPlateOfBeamID_OLD(prop.ActualId, out id, out plateId);
								// A plate id below zero means no plate part, and the beam id is
								// kept as stored.
								if (plateId >= 0)
								{
									// new id is needed
									prop.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(id, plateId);
								}
								operation.Data.WriteObject(i.Key, prop);
							}
						}
					}
				}

				foreach (BeamData item in kvp.Value.Beams.Values)
				{
					ILibCmdItem libCmd = GetFactory().CreateType(item.CommandId);
					if (libCmd != null)
					{
						LibItemDefine def = libCmd.CreateDefine();
						def.SynchronizeOneID(item.Data, 21);
						def.SynchronizeOneID(item.Data, 26);
						def.SynchronizeOneID(item.Data, 27);
						def.SynchronizeOneID(item.Data, 28);
						def.SynchronizeOneID(item.Data, 29);
					}
				}
			}
		}

		/// <summary>
		/// Identification of the requirement of the all members including columns in API
		/// </summary>
		/// <param name="data"></param>
		private static void VersionUpdateTo27(ConDataContract data) 
		{
			// Version 27: each beam stores its own id as operation id, and stiffeners synchronize
			// record 26 and migrate. Cleat, fin plate, splice, end plate, plate-to-plate and stub
			// commands are fully synchronized and have their bolt properties moved between record
			// ranges.
			foreach (var connData in data.Connections.Values)
			{
				// write operation id into beam - just for propper determination of the column
				// it wasn't written at first
				foreach (var item in connData.Beams.Values)
				{
					SyneLin.WsLib.LibItemData dta = item.Data;
					dta.SetOperationID(item.Id);
					// Data is assigned back so the beam keeps the operation id.
					item.Data = dta;
				}

				foreach (var operation in connData.OpCommands.Values)
				{
					if (operation.CommandId.ToString() == "6dcb734a-a964-4a82-94b7-1e80b7431d46") // StiffenerLibCmd
					{
						StiffenerLibCmd libCmd = GetFactory().CreateType(operation.CommandId) as StiffenerLibCmd;
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.SynchronizeOneID(operation.Data, 26);
							// The version passed is the one the data was loaded with, since
							// data.Version changes only at the end of NewVersionUpdate.
							libCmd.VersionUpdate(operation.Data, data.Version);
						}
					}
					if (operation.CommandId.ToString() == "460ce8c5-9f97-466c-8c32-a0607b4777e0") // CleatLibCmd
					{
						CleatLibCmd libCmd = GetFactory().CreateType(operation.CommandId) as CleatLibCmd;
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.Synchronize(operation.Data);

							UpdateCleatToV27(operation.Data);
						}
					}
					if (operation.CommandId.ToString() == "1f8d42a4-4b1f-443f-877f-05c106305bd6") // FinPlateLibCmd2
					{
						FinPlateLibCmd2 libCmd = GetFactory().CreateType(operation.CommandId) as FinPlateLibCmd2;
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.Synchronize(operation.Data);
							LibItemData libData = operation.Data;
							PositionRelatedTo positionRelatedTo = libData.ReadEnum<PositionRelatedTo>(17);
							// Fin plates and splices move bolt properties between the 0 and 1000
							// ranges, according to the position read from record 17 or 19.
							libData.SwitchBoltProperties(positionRelatedTo, 0, 1000);
						}
					}
					if (operation.CommandId.ToString() == "57ec3f76-1c83-492e-b5b4-26973f28efe8") // SpliceLibCmd
					{
						SpliceLibCmd libCmd = GetFactory().CreateType(operation.CommandId) as SpliceLibCmd;
						if (libCmd != null)
						{
							var define = libCmd.CreateDefine();
							define.Synchronize(operation.Data);
							LibItemData libData = operation.Data;
							PositionRelatedTo positionRelatedTo = libData.ReadEnum<PositionRelatedTo>(19);
							libData.SwitchBoltProperties(positionRelatedTo, 0, 1000);
						}
					}
					if (operation.CommandId.ToString() == "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f") // EndPlateLibCmd
					{
						EndPlateLibCmd libCmd = GetFactory().CreateType(operation.CommandId) as EndPlateLibCmd;
						// The as cast gives null for an unexpected type, and UpdateEndPlateTo27
						// then does nothing.
						UpdateEndPlateTo27(operation, libCmd);
					}
					if (operation.CommandId.ToString() == "b74c799e-51b0-4f57-8017-1721e6110221")  // Plate2PlateLibCmd
					{
						Plate2PlateLibCmd libCmd = GetFactory().CreateType(operation.CommandId) as Plate2PlateLibCmd;
						UpdateEndPlateTo27(operation, libCmd);
					}
					if (operation.CommandId.ToString() == "eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e")  // StubLibCmd
					{
						StubLibCmd libCmd = GetFactory().CreateType(operation.CommandId) as StubLibCmd;
						UpdateEndPlateTo27(operation, libCmd);
					}
				}
			}
		}

		/// <summary>
		/// Fully synchronizes the operation, then moves bolt properties between the 0 and 1000
		/// ranges. Extended plates, per record 255, use ConnectionPlate; every other sizing method
		/// uses Member.
		/// </summary>
		private static void UpdateEndPlateTo27(OpCommandData operation, ILibCmdItem libCmd)
		{
			if (libCmd != null)
			{
				var define = libCmd.CreateDefine();
				define.Synchronize(operation.Data);
				LibItemData libData = operation.Data;
				var endPlateExtended = libData.ReadEnum<PlateSizeMethodTypes>(255);
				PositionRelatedTo positionRelatedTo = endPlateExtended == PlateSizeMethodTypes.Extended ? PositionRelatedTo.ConnectionPlate : PositionRelatedTo.Member;
				libData.SwitchBoltProperties(positionRelatedTo, 0, 1000);
			}
		}

		/// <summary>
		/// Cleat migration. Without specific bolts (record 12 false), the shared bolt settings are
		/// copied into a range offset by 1000 for Member or 3000 for ConnectionPlate. Example: the
		/// bolt assembly in record 34 goes to 1401 or 3401. Any other position throws
		/// NotSupportedException, which escapes the whole update. The plates then switch between
		/// the 0 and 2000 ranges whatever record 12 holds.
		/// </summary>
		private static void UpdateCleatToV27(LibItemData cletaLibData)
		{
			//boolUseSpecificBolt
			bool boolUseSpecificBolt = cletaLibData.ReadBool(12);
			PositionRelatedTo positionRelatedTo = cletaLibData.ReadEnum<PositionRelatedTo>(38);
			// bolts
			if (!boolUseSpecificBolt)
			{
				int span;
				switch (positionRelatedTo)
				{
					case PositionRelatedTo.Member:
						span = 1000;
						break;
					case PositionRelatedTo.ConnectionPlate:
						span = 3000;
						break;
					default:
						throw new NotSupportedException();
				}
				var boltA = cletaLibData.ReadObject<BoltAssemblyOpCmdProp>(34);
				// Number groups 28 and 29 and grid type 30 move to 404, 409 and 408 plus the
				// offset. Both related-to records are set to Member, and symmetry records 411 and
				// 406 are copied into their offset slots.
				cletaLibData.WriteObject(401 + span, boltA);

				cletaLibData.WriteObject(404 + span, cletaLibData.ReadObject<NumberGroups>(28));
				cletaLibData.WriteObject(409 + span, cletaLibData.ReadObject<NumberGroups>(29));

				cletaLibData.WriteEnum(408 + span, cletaLibData.ReadEnum<ConnectorGridType>(30));
				cletaLibData.WriteEnum(407 + span, PositionRelatedTo.Member);
				cletaLibData.WriteEnum(412 + span, PositionRelatedTo.Member);
				cletaLibData.WriteEnum(411 + span, cletaLibData.ReadEnum<Symmetry>(411));
				cletaLibData.WriteEnum(406 + span, cletaLibData.ReadEnum<Symmetry>(406));
				//shear type
				bool boolShear = cletaLibData.ReadBool(422);
				cletaLibData.WriteBool(35, boolShear);
				BoltShearType boltShear = cletaLibData.ReadEnum<BoltShearType>(423);
				cletaLibData.WriteEnum<BoltShearType>(36, boltShear);
				cletaLibData.SwitchBoltProperties(positionRelatedTo, 1000, 3000);
			}

			//plates
			cletaLibData.SwitchBoltProperties(positionRelatedTo, 0, 2000);
			// Unique types are set at 432 plus each offset: XY for offsets 0 and 1000, X for 2000
			// and 3000.
			cletaLibData.WriteEnum(432, UniqueType.XY);
			cletaLibData.WriteEnum(1432, UniqueType.XY);
			cletaLibData.WriteEnum(2432, UniqueType.X);
			cletaLibData.WriteEnum(3432, UniqueType.X);
		}

		/// <summary>
		/// Version 28: user-edited EC3 standard steels synchronize record 108. Beam selections in
		/// six command types are then re-encoded by UpdateCompositeId.
		/// </summary>
		private static void VersionUpdateTo28(ConDataContract data)
		{
			// One definition, built from the default EC3 steel, serves every matching material.
			IMaterialItem matItem = MaterialItemFactory.Create(MaterialMprlData.DefaultSteel(CodeType.EC3), SteelECEN.ID);
			LibItemDefine matDef = matItem.Define();
			data.Material.Values.Where(mat => mat.IdMprl.Type == MaterialType.StandardSteel && mat.IdMprl.CountryCode == CodeType.EC3 && mat.IdMprl.UserEdit).ForEach(mat =>
			{
				LibItemData tempData = mat.ReadData();
				matDef.SynchronizeOneID(tempData, 108);
				mat.WriteData(tempData);
			});


			//connection data update
			foreach (var connData in data.Connections.Values)
			{
				foreach (var i in connData.OpCommands.Values)
				{
					string command = i.CommandId.ToString();
					switch (command)
					{
						case "7d534c4a-65b2-4daa-9a38-b77979fef4e0":
							{
								UpdateCompositeId(i.Data, 15);
								break;
							}
						case "57ec3f76-1c83-492e-b5b4-26973f28efe8": // SpliceLibCmd
							{
								UpdateCompositeId(i.Data, 18);
								break;
							}
						case "460ce8c5-9f97-466c-8c32-a0607b4777e0": // CleatLibCmd
							{
								UpdateCompositeId(i.Data, 31);
								break;
							}
						case "d0873661-dd20-4aa0-bbe9-370df692caaa": //cutplate
							{
								UpdateCompositeId(i.Data, 19);
								UpdateCompositeId(i.Data, 18);
								break;
							}
						case "484ca5b7-3b1d-47e0-af63-b4d37a508a9d": // ConnectorGridCmd
							{
								// Connector grids re-encode the ten records 800 through 809.
								for (int recId = 800; recId <= 809; recId++)
								{
									UpdateCompositeId(i.Data, recId);
								}
								break;
							}
						case "48eaad94-b6f8-4102-a466-3c32db68b329": // GeneralWeldLibCmd
							{
								UpdateCompositeId(i.Data, 15);
								UpdateCompositeId(i.Data, 16);
								break;
							}
						default:
							continue;
					}
				}
			}
		}

		/// <summary>
		/// Version 29: in every resolvable command, an enum-typed record 423 is synchronized and
		/// Bearing becomes Interaction. Other shear types, and record 423 when stored as another
		/// type, are left unchanged.
		/// </summary>
		private static void VersionUpdateTo29(ConDataContract data)
		{
			var libCmdFactory = GetFactory();
			foreach (var connData in data.Connections.Values)
			{
				foreach (var operation in connData.OpCommands.Values)
				{
					var libCmd = libCmdFactory.CreateType(operation.CommandId);
					if (libCmd != null)
					{
						var define = libCmd.CreateDefine();
						const int recIdShearType = 423;
						DataRec rec;
						if (operation.Data.Data.TryGetValue(recIdShearType, out rec) && rec.TypeValue == TypeValue.Enum)
						{
							define.SynchronizeOneID(operation.Data, recIdShearType);
							if (operation.Data.ReadEnum<BoltShearType>(recIdShearType) == BoltShearType.Bearing)
							{
								operation.Data.WriteEnum(recIdShearType, BoltShearType.Interaction);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the selection at recId, which must exist. For beam parts it decodes beam and plate
		/// ids with the current extractor and encodes them again. The property is written back in
		/// every case.
		/// </summary>
		private static void UpdateCompositeId(LibItemData libData, int recId)
		{
			SelectOpCmdWithFilterSwitchProp prop = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>(recId);
			if (prop.PartType == RequiredPartType.Beam)
			{
				// new id is needed
				LibCmdTools.ExtractBeamAndPlateOfBeamID(prop.ActualId, out int beamId, out int plateId);
				prop.ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamId, plateId);
			}
			libData.WriteObject(recId, prop);
		}

		/// <summary>
		/// Get factory for all operation commands
		/// </summary>
		/// <returns>Factory that is ready to instantiate libCmd</returns>
		private static LibCommandFactory GetFactory()
		{
			// Built on first use and kept in the static field, so later calls return the same
			// factory. Its container supplies an editor context provider created with null
			// arguments and three-decimal rounding, and the connection command factory shares that
			// container.
			if (factory == null)
			{
				IUnityContainer unityContainer = new UnityContainer();
				unityContainer.RegisterInstance<IConnectionEditorContextProvider>(new SelfConnectionEditorContextProvider(null, null, CI.ApplicationSettings.PreDesign.PreferredRounding.Decimal_3));
				ConnectionCommandFactory cons = new ConnectionCommandFactory(unityContainer);
				factory = new LibCommandFactory(unityContainer, cons);
			}

			return factory;
		}
	}
}
