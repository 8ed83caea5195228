/*
 * Exposes one ConnData record through a DiWrapper, so view code never touches the record directly.
 * Scalar header fields have setters that write and call ChangedOn only when the value differs, and
 * most pass their property name. Collections come in two forms. Beams hands out a per-entry copy,
 * while the *Ptr properties return the live dictionaries, so a caller that edits one in place must
 * then call the matching ChangedOn… method to report the change. HeaderData copies in both
 * directions but keeps this connection's ConnectionID, and Weight is converted through the unit
 * table that the constructor fills.
 */
#region using

using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;

using SyneLin.WsLibCssService;

using Unity;

#endregion using

namespace ConModeler.PlugIn
{
	public class ConnDataWr :
	DiWrapper<ConnData>
	{
		[InjectionConstructor]
		public ConnDataWr(IUnityContainer unity) : base(unity)
		{
			// The table is filled only while it is still null. "Weight" is mapped to 30, the same
			// number the Weight getter passes to getUnit, so both must be changed together.
			if (myUnitPropertyTable == null)
			{
				myUnitPropertyTable = new Dictionary<string, int>();

				myUnitPropertyTable.Add("Weight", 30);
			}
		}

		#region Name

		public string Name
		{
			get
			{
				return CopyString(myValue.Header.Name);
			}
			set
			{
				if (myValue.Header.Name != value)
				{
					myValue.Header.Name = CopyString(value);
					// Name and Description call the unnamed ChangedOn overload, unlike the flag
					// setters below, which pass their property name.
					ChangedOn();
				}
			}
		}

		#endregion Name

		public string Description
		{
			get
			{
				return CopyString(myValue.Header.Description);
			}
			set
			{
				if (myValue.Header.Description != value)
				{
					myValue.Header.Description = CopyString(value);
					ChangedOn();
				}
			}
		}

		public bool Is3D
		{
			get
			{
				return myValue.Header.Is3D;
			}
			set
			{
				// The early return means that assigning the current value raises no notification.
				if (myValue.Header.Is3D == value) return;
				myValue.Header.Is3D = value;

				ChangedOn("Is3D");
			}
		}

		public bool IsBolted
		{
			get
			{
				return myValue.Header.IsBolted;
			}
			set
			{
				if (myValue.Header.IsBolted == value) return;
				myValue.Header.IsBolted = value;

				ChangedOn("IsBolted");
			}
		}

		public ConnectionHeaderData.AnalysisCheckType AnalysisCheck
		{
			get
			{
				return myValue.Header.AnalysisCheck;
			}
			set
			{
				if (myValue.Header.AnalysisCheck == value) return;
				myValue.Header.AnalysisCheck = value;

				ChangedOn("AnalysisCheck");
			}
		}

		#region Beams

		public Dictionary<int, BeamData> Beams
		{
			get
			{
				// Builds a new dictionary that holds a fresh BeamData per key, filled by
				// BeamData.Copy, so adding to or removing from the result does not touch
				// myValue.Beams. Use BeamsPtr for edits in place.
				Dictionary<int, BeamData> ret = new Dictionary<int, BeamData>();
				foreach (KeyValuePair<int, BeamData> x in myValue.Beams)
				{
					BeamData b = new BeamData();
					BeamData.Copy(x.Value, b);
					ret.Add(x.Key, b);
				}
				return ret;
			}
			set
			{
				// The setter stores the given dictionary itself, and later changes made through it
				// go unreported unless ChengedOnBeams is called.
				myValue.Beams = value;
				ChangedOn();
			}
		}


		public bool IsExternal
		{
			get
			{
				return myValue.Header.IsExternal;
			}
		}
		public double Weight
		{
			get
			{
				// Read-only value passed through getUnit with 30, which matches the "Weight" entry
				// added in the constructor.
				return getUnit(myValue.Header.Weight, 30);
			}
		}

		public bool IsReportON
		{
			get
			{
				return myValue.Header.IsReportON;
			}
			set
			{
				if (myValue.Header.IsReportON == value) return;
				myValue.Header.IsReportON = value;

				ChangedOn("IsReportON");
			}
		}
		public bool? IsChecked
		{
			get
			{
				return myValue.Header.IsChecked;
			}
			set
			{
				// On bool?, null == null is true, so null to null is silent, while null to false
				// counts as a change and notifies.
				if (myValue.Header.IsChecked == value) return;
				myValue.Header.IsChecked = value;

				ChangedOn("IsChecked");
			}
		}

		public int DefaultMaterialID
		{
			get
			{
				return myValue.Header.DefaultMaterialID;
			}
			set
			{
				if (myValue.Header.DefaultMaterialID == value) return;
				myValue.Header.DefaultMaterialID = value;

				ChangedOn("DefaultMaterialID");
			}
		}
		/// <summary>
		/// Returns the stored dictionary itself. After editing it, call ChengedOnBeams so that
		/// listeners get the "Beams" notification.
		/// </summary>
		public Dictionary<int, BeamData> BeamsPtr
		{
			get
			{
				return myValue.Beams;
			}
		}
		public void ChengedOnBeams()
		{
			ChangedOn("Beams");
		}
		#endregion

		#region Loads
		/// <summary>
		/// Like the other *Ptr properties, this returns the live collection, and ChangedOnLoads
		/// must follow any edit.
		/// </summary>
		public Dictionary<int, LoadEffectData> LoadsPtr
		{
			get
			{
				return myValue.Loads;
			}
		}
		#endregion Loads

		#region Parameters
		public Dictionary<int, ParameterData> ParametersPtr
		{
			get
			{
				return myValue.Parameters;
			}
		}
		public Dictionary<int, ParameterModelLink> ParamModelLinkPtr
		{
			get
			{
				return myValue.ParamModelLinks;
			}
		}
		#endregion Parameters

		public Dictionary<int, InternalForcesData> ForcesPtr
		{
			get
			{
				return myValue.Forces;
			}
		}
		public Dictionary<int, InternalForcesData> ForcesPercentagePtr
		{
			get
			{
				return myValue.ForcesPercentage;
			}
		}

		public void ChangedOnLoads()
		{
			ChangedOn("Loads");
		}
		public void ChangedOnForces()
		{
			ChangedOn("Forces");
		}

		public void ChangedOnForcesPercentage()
		{
			ChangedOn("ForcesPercentage");
		}

		public void ChangedOnParameters()
		{
			ChangedOn("Parameters");
		}

		public void ChangedOnParamModelLinks()
		{
			ChangedOn("ParamModelLinks");
		}

		#region  OpCommands

		public Dictionary<int, OpCommandData> OpCommandsPtr
		{
			get
			{
				return myValue.OpCommands;
			}
		}

		public void ChangedOnOpCommands()
		{
			ChangedOn("OpCommands");
		}

		#endregion OpCommands

		#region  Dissipative export

		public Dictionary<int, DissipativeItemData> DissipativeZonesPtr
		{
			get
			{
				return myValue.DissipativeZones;
			}
		}

		public void ChangedOnDissipativeZones()
		{
			ChangedOn("DissipativeZones");
		}

		#endregion Dissipative export

		#region  Clipping box

		public Dictionary<int, ClippingBoxData> ClippingBoxPtr
		{
			get
			{
				return myValue.ClippingBox;
			}
		}

		public void ChangedOnClippingBox()
		{
			ChangedOn("ClippingBox");
		}

		#endregion Clipping box

		#region  DesignSubcode

		public AmericanSubcode DesignSubcode
		{
			get
			{
				return myValue.Header.DesignSubcode;
			}
			set
			{
				if (myValue.Header.DesignSubcode == value) return;
				myValue.Header.DesignSubcode = value;

				ChangedOn("DesignSubcode");
			}
		}

		#endregion DesignSubcode

		#region  Header

		internal ConnectionHeaderData HeaderDataPtr
		{
			get
			{
				return myValue.Header;
			}
		}

		public ConnectionHeaderData HeaderData
		{
			get
			{
				// Starts from ConnectionHeaderData.Default and copies the stored header over it
				// when one exists. With a null Header the default values come back.
				ConnectionHeaderData ret = ConnectionHeaderData.Default;
				if (myValue.Header != null)
				{
					ConnectionHeaderData.Copy(myValue.Header, ret);
				}
				return ret;
			}
			set
			{
				// Equal headers return here, so re-assigning an unchanged header fires no
				// "HeaderData" notification.
				if (ConnectionHeaderData.IsEqual(myValue.Header, value, true)) return;

				// ConnectionID is saved before Copy and restored after it. A header taken from
				// another connection then brings its fields but not its identity.
				Guid guidm = myValue.Header.ConnectionID;
				ConnectionHeaderData.Copy(value, myValue.Header);
				myValue.Header.ConnectionID = guidm;

				ChangedOn("HeaderData");
			}
		}


		/// <summary>
		/// get Guid of connection
		/// </summary>
		public Guid ConnectionId
		{
			get
			{
				// Reads through HeaderDataPtr, the live header, so the value follows
				// GenerateNewConnectionID at once.
				return HeaderDataPtr.ConnectionID;
			}
		}

		/// <summary>
		/// Generate new Guid of connection
		/// </summary>
		public void GenerateNewConnectionID()
		{
			// Replaces the identity with a fresh Guid and raises the unnamed ChangedOn.
			myValue.Header.ConnectionID = Guid.NewGuid();
			ChangedOn();
		}

		#endregion Header

		/// <summary>
		/// GetID and SetID tie the wrapper's identity to ConnData.Id, and Copy hands the work to
		/// ConnData.Copy.
		/// </summary>
		public override int GetID(ConnData from)
		{
			return from.Id;
		}
		public override void SetID(ConnData to, int id)
		{
			to.Id = id;
		}
		public override void Copy(ConnData from, ConnData to)
		{
			ConnData.Copy(from, to);
		}

		public string ReportCommentary
		{
			get
			{
				// Unlike Name and Description, this string is read and stored directly, without
				// CopyString.
				return myValue.Header.ReportCommentary;
			}
			set
			{
				if (myValue.Header.ReportCommentary == value) return;
				myValue.Header.ReportCommentary = value;

				ChangedOn("ReportCommentary");
			}
		}

	}
}
