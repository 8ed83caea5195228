/*
 * Models a 2D prestressing tendon as a polyline path with a prestress-steel material, strand
 * counts and per-point stresses. Diameter and the area values are read through the material, so
 * Material must be assigned before they are used. Validation reports each missing or bad input as
 * a nonconformity issue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;

namespace SyneLin.DRDesign;

[CLSCompliant(false)]
public abstract class Tendon2D : Model2DBase, ITendon2D, IBaseBar2D
{
	private int _LoadCaseId;

	private IPolyLine2D _Geometry;

	private DRMaterialPrestressSteel _Material;

	private int _Number;

	private int _NumberInLayer;

	private readonly IDictionary<Point, double> _Stresses;

	public int LoadCaseId
	{
		get
		{
			return _LoadCaseId;
		}
		set
		{
			_LoadCaseId = value;
		}
	}

	public IPolyLine2D Geometry
	{
		get
		{
			return _Geometry;
		}
		set
		{
			_Geometry = value;
		}
	}

	public IDictionary<Point, double> Stresses => _Stresses;

	[CLSCompliant(false)]
	public DRMaterialPrestressSteel Material
	{
		get
		{
			return _Material;
		}
		set
		{
			_Material = value;
		}
	}

	public double Diameter => _Material.Diameter;

	public virtual int Number
	{
		get
		{
			return _Number;
		}
		set
		{
			_Number = value;
		}
	}

	public virtual int NumberInLayer
	{
		get
		{
			return _NumberInLayer;
		}
		set
		{
			_NumberInLayer = value;
		}
	}

	/// <summary>
	/// Area of one strand times both counts: area 100 with Number 2 and NumberInLayer 3 gives 600.
	/// </summary>
	public double TotalArea => _Material.Area * (double)Number * (double)NumberInLayer;

	/// <summary>
	/// Diameter of one circle whose area equals Number strands, sqrt(4A/π), with NumberInLayer left
	/// out: area 100 and Number 4 give about 22.57.
	/// </summary>
	public double TotalDiameter => Math.Sqrt(_Material.Area * (double)Number * 4.0 / Math.PI);

	[BrowsableAttribute(false)]
	public int UniqueId => Id + (CrossSection.Id << 16);

	public abstract double BondDiameter { get; }

	/// <summary>
	/// Counts start at 1, so a new tendon counts as one strand rather than having zero area.
	/// </summary>
	protected Tendon2D()
	{
		_LoadCaseId = 0;
		_Geometry = null;
		_Material = null;
		_Number = 1;
		_NumberInLayer = 1;
		_Stresses = new Dictionary<Point, double>();
	}

	public IList<MemberPart2D> GetOwnerMemberParts(DRMember2D member)
	{
		return ReinforcementHelper.GetOwnerMemberParts(member, Id);
	}

	public IList<SegmentInfo> GetOwnerMemberPartPoints(DRMember2D member)
	{
		return ReinforcementHelper.GetOwnerMemberPartPoints(member, Id);
	}

	/// <summary>
	/// Every check runs without stopping at the first failure, so all issues are recorded in one
	/// pass. A load case id below 1 makes the result false without adding an issue.
	/// </summary>
	protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
	{
		bool result = true;
		if (_Material == null)
		{
			result = false;
			AddNonconformity(nonconformities, typeof(IssueNoMaterial));
		}
		else
		{
			result = _Material.IsValid(nonconformities);
		}
		if (_Geometry == null || _Geometry.Points.Count == 0)
		{
			result = false;
			AddNonconformity(nonconformities, typeof(IssueNoGeometry));
		}
		// A zero diameter is tested against a 0.0001 tolerance because the value is a double.
		if (_Material != null && Math.Abs(_Material.Diameter - 0.0) < 0.0001)
		{
			result = false;
			AddNonconformity(nonconformities, typeof(IssueReinforcementDiameter));
		}
		if (Number < 0)
		{
			result = false;
			AddNonconformity(nonconformities, typeof(IssueReinforcementNumber));
		}
		if (_LoadCaseId < 1)
		{
			result = false;
		}
		return result;
	}
}
