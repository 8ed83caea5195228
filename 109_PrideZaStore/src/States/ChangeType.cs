/*
 * A Flags enum for how an entity changed. Each nonzero value is its own power of two, so values
 * combine with bitwise OR; for example, Delete | Modified is 6.
 */
using System;
using CI.DataModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Node;
using PrideZa.Plugin.Extensions;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using GALVENO.StructModel.Loading;
using CI.Geometry3D;
using SyneLin.OpenModel.BimModel;
using SyneLin.OpenModel.Visitors;
using CI.Associations;
using SyneLin.OpenModel.Loading;
using PrideZa.Store.Mapper;
using CI.DataProvider;
using CI.ProjectData;
using PrideZa.Store.Utilities;
using SyneLin.OpenModel.Extensions;
using GALVENO.StructModel;
using CrossSection = GALVENO.StructModel.CrossSection;
using CI.CrossSection;
using SyneLin.BimToConnectionsService;
using GALVENO.StructModel.Material;
using GALVENO.StructModel.CrossSection;

namespace PrideZa.Store.States
{
	/// <summary>
	/// Entity changed type.
	/// </summary>
	[Flags]
	public enum ChangeType 
	{
		/// <summary>
		/// Because None is zero, HasFlag(None) is true for any value, so test for None with
		/// equality.
		/// </summary>
		None = 0,
		All = 1,
		Delete = 2,
		// Values that a file of another version names (026's ProjectService): appended, so stored numbers keep theirs.
		Modified = 4,
		/// <summary>
		/// Delete (2) and Deleted (8) are separate bits, so a check for one of them does not match
		/// the other.
		/// </summary>
		Deleted = 8,
	}
}
