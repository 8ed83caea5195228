/*
 * Two DiWrapper subclasses let the rest of the program edit a model header record and a material
 * record only through properties. Each setter writes into the wrapped myValue and then calls
 * ManageChange. Header setters pass a DrdPageOutline constant naming the edited field and skip the
 * call when the value is unchanged. Material setters pass null. The overrides of GetID, SetID and
 * Copy tell the base wrapper how to identify and duplicate the wrapped records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.OptimizationModelCSS;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibMat;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Header wrapper: every setter compares before writing, so reassigning the current value
	/// neither writes nor calls ManageChange.
	/// </summary>
	public class DRDHeaderDataWr : DiWrapper<DRDHeaderData>
	{
		public string Name
		{
			get
			{
				return myValue.Name;
			}
			set
			{
				if (myValue.Name != value)
				{
					myValue.Name = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_NAME);
				}
			}
		}

		public string Description
		{
			get
			{
				return myValue.Description;
			}
			set
			{
				if (myValue.Description != value)
				{
					myValue.Description = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_DESCRIPTION);
				}
			}
		}

		public bool? IsCalculated
		{
			get
			{
				return myValue.IsCalculated;
			}
			set
			{
				// The test counts a change when the values differ or when only one side is null.
				// For example, going from null to false is a change even though GetValueOrDefault
				// returns false for both.
				bool? value2 = myValue.IsCalculated;
				bool? value3 = value;
				if (!((value2.GetValueOrDefault() == value3.GetValueOrDefault()) & (value2 != null == (value3 != null))))
				{
					myValue.IsCalculated = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_ISCALCULATED);
				}
			}
		}

		public bool? IsCalculatedDesign
		{
			get
			{
				return myValue.IsCalculatedDesign;
			}
			set
			{
				bool? value2 = myValue.IsCalculatedDesign;
				bool? value3 = value;
				if (!((value2.GetValueOrDefault() == value3.GetValueOrDefault()) & (value2 != null == (value3 != null))))
				{
					myValue.IsCalculatedDesign = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_ISCALCULATED_DESIGN);
				}
			}
		}

		public bool? IsCalculatedTopo
		{
			get
			{
				return myValue.IsCalculatedTopo;
			}
			set
			{
				bool? value2 = myValue.IsCalculatedTopo;
				bool? value3 = value;
				if (!((value2.GetValueOrDefault() == value3.GetValueOrDefault()) & (value2 != null == (value3 != null))))
				{
					myValue.IsCalculatedTopo = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_ISCALCULATED_TOPOLOGY);
				}
			}
		}

		public bool? IsCalculatedNonlinTopo
		{
			get
			{
				return myValue.IsCalculatedNonlinTopo;
			}
			set
			{
				bool? value2 = myValue.IsCalculatedNonlinTopo;
				bool? value3 = value;
				if (!((value2.GetValueOrDefault() == value3.GetValueOrDefault()) & (value2 != null == (value3 != null))))
				{
					myValue.IsCalculatedNonlinTopo = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_ISCALCULATED_NONLIN_TOPOLOGY);
				}
			}
		}

		public bool? IsCalculatedArea
		{
			get
			{
				return myValue.IsCalculatedArea;
			}
			set
			{
				bool? value2 = myValue.IsCalculatedArea;
				bool? value3 = value;
				if (!((value2.GetValueOrDefault() == value3.GetValueOrDefault()) & (value2 != null == (value3 != null))))
				{
					myValue.IsCalculatedArea = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_ISCALCULATED_AREA);
				}
			}
		}

		public bool NotAppliedAllLoad
		{
			get
			{
				return myValue.NotAppliedAllLoad;
			}
			set
			{
				if (myValue.NotAppliedAllLoad != value)
				{
					myValue.NotAppliedAllLoad = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_NOT_APPLIED_ALL_LOAD);
				}
			}
		}

		public double CheckValue
		{
			get
			{
				return myValue.CheckValue;
			}
			set
			{
				if (myValue.CheckValue != value)
				{
					myValue.CheckValue = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_CHECKVALUE);
				}
			}
		}

		public double LimitCheckValue
		{
			get
			{
				return myValue.LimitCheckValue;
			}
			set
			{
				if (myValue.LimitCheckValue != value)
				{
					myValue.LimitCheckValue = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_LIMITCHECKVALUE);
				}
			}
		}

		public double Weight
		{
			get
			{
				return myValue.Weight;
			}
			set
			{
				if (myValue.Weight != value)
				{
					myValue.Weight = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_WEIGHT);
				}
			}
		}

		public bool CheckEquilibrium
		{
			get
			{
				return myValue.CheckEquilibrium;
			}
			set
			{
				if (myValue.CheckEquilibrium != value)
				{
					myValue.CheckEquilibrium = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_CHECKEVILIBRIUM);
				}
			}
		}

		public DRDType DetailType
		{
			get
			{
				return myValue.DetailType;
			}
			set
			{
				if (value != myValue.DetailType)
				{
					myValue.DetailType = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_DESIGN_TYPE);
				}
			}
		}

		public AmericanSubcode DesignSubcode
		{
			get
			{
				return myValue.DesignSubcode;
			}
			set
			{
				if (myValue.DesignSubcode != value)
				{
					myValue.DesignSubcode = value;
					base.ManageChange(DrdPageOutline.DRD_HEADER_MODIF_DESIGN_SUBCODE);
				}
			}
		}

		/// <summary>
		/// Read-only here; the design code can't be changed through this wrapper.
		/// </summary>
		public CodeType DesignCode => myValue.DesignCode;

		[InjectionConstructor]
		public DRDHeaderDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary>
		/// Every header gets ID 1, and SetID below ignores the ID it is given, so the base wrapper
		/// always sees the same identity for a header.
		/// </summary>
		public override int GetID(DRDHeaderData from)
		{
			return 1;
		}

		public override void SetID(DRDHeaderData to, int id)
		{
		}

		public override void Copy(DRDHeaderData from, DRDHeaderData to)
		{
			from.CopyTo(to);
		}

		/// <summary>
		/// The assignments go through the property setters, so only fields whose value actually
		/// changes call ManageChange. With the defaults, a header that is already false, false, 0.0
		/// and 1.0 reports nothing.
		/// </summary>
		internal void ResetIsCalculated(double checkValue = 0.0, double limitCheckValue = 1.0, bool isCalculated = false, bool notAppliedAllLoad = false)
		{
			IsCalculated = isCalculated;
			NotAppliedAllLoad = notAppliedAllLoad;
			CheckValue = checkValue;
			LimitCheckValue = limitCheckValue;
		}

		internal void ResetIsCalculatedDesign(bool isCalculated = false)
		{
			IsCalculatedDesign = isCalculated;
		}

		internal void ResetIsCalculatedTopo(bool isCalculated = false)
		{
			IsCalculatedTopo = isCalculated;
		}

		internal void ResetIsCalculatedArea(bool isCalculated = false)
		{
			IsCalculatedArea = isCalculated;
		}

		internal void ResetIsCalculatedNonlinTopo(bool isCalculated = false)
		{
			IsCalculatedNonlinTopo = isCalculated;
		}
	}
	/// <summary>
	/// Material wrapper: unlike the header, the TypeId, Name and MaterialId setters call
	/// ManageChange on every assignment, even when the value is the same.
	/// </summary>
	public class DRDMaterialDataWr : DiWrapper<DRDMaterialData>
	{
		public Guid TypeId
		{
			get
			{
				return myValue.TypeId;
			}
			// Changing the type drops the cached library data, so LibData reads null until it is
			// assigned again.
			set
			{
				myValue.TypeId = value;
				myValue.LibData = null;
				base.ManageChange(null);
			}
		}

		public string Name
		{
			get
			{
				return myValue.Name;
			}
			set
			{
				myValue.Name = value;
				base.ManageChange(null);
			}
		}

		public List<int> MaterialId
		{
			get
			{
				return myValue.GetMaterialIds;
			}
			// Calls ToArray on the list, so assigning null throws before ManageChange runs.
			set
			{
				myValue.SetMaterialIds(value.ToArray());
				base.ManageChange(null);
			}
		}

		/// <summary>
		/// The getter returns a clone and the setter stores a clone, so callers never hold the
		/// instance kept in myValue. Changes made to a returned object have no effect until it is
		/// assigned back.
		/// </summary>
		public LibItemData LibData
		{
			get
			{
				if (myValue.LibData == null)
				{
					return null;
				}
				return myValue.LibData.Clone();
			}
			set
			{
				// This early return compares with ==. Because the getter always returns a fresh
				// clone, writing back an object read from this property still goes on to store it
				// and call ManageChange.
				if (myValue.LibData == value)
				{
					return;
				}
				if (value != null)
				{
					myValue.LibData = value.Clone();
				}
				else
				{
					myValue.LibData = null;
				}
				base.ManageChange(null);
			}
		}

		[InjectionConstructor]
		public DRDMaterialDataWr(IUnityContainer unity)
			: base(unity)
		{
		}

		public override int GetID(DRDMaterialData from)
		{
			return from.Id;
		}

		public override void SetID(DRDMaterialData to, int id)
		{
			to.Id = id;
		}

		protected override void ClearTempData()
		{
		}

		public override void Copy(DRDMaterialData from, DRDMaterialData to)
		{
			from.CopyTo(to);
		}

		/// <summary>
		/// Tries the new library data first. If CheckNullOrDefaultElasto then returns false, it
		/// puts back the clone saved before the change and runs the check again on that data. Each
		/// assignment through LibData calls ManageChange, so a rejected update reports two changes.
		/// </summary>
		internal void OnUpdate(LibItemData newData)
		{
			LibItemData libData = LibData;
			LibData = newData;
			if (!CheckNullOrDefaultElasto())
			{
				LibData = libData;
				CheckNullOrDefaultElasto();
			}
		}

		/// <summary>
		/// Calls GetVerifiedMaterialData for its effect; result is true on every path that does not
		/// throw.
		/// </summary>
		public bool Commit()
		{
			bool result = true;
			GetVerifiedMaterialData();
			return result;
		}

		/// <summary>
		/// Lets callers report a change on the material without editing any property.
		/// </summary>
		public void SetChangedOn()
		{
			base.ManageChange(null);
		}

		public override void BeforeDelete()
		{
		}
	}
}
