/*
 * Supplies row objects for the design member, design group and "not assigned" tables. DGViewModel
 * wraps a check member: it builds the member-name list once in its constructor and reads the name,
 * count and type from the wrapped object whenever they are asked for. DMViewModel does all of its
 * work in the constructor, collecting member names, summing volume, weight and length, and
 * gathering distinct cross-section and material names, so its getters only return stored values.
 * NotAssignedMembergarvoToowViewModel scans every design member in the model and lists those that
 * belong to no check member. All three join names with ", ", so an empty input gives an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Windows.Media;
using System.Windows;

using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using CI.Common.CheckMember;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Services.Common;
using CI.Geometry3D;
using StructuralModelTools;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables
{
	#region DGViewModel
	/// <summary>
	/// The wrapped check member must also implement IDesignGroup, because the constructor, Number
	/// and Type cast it to that interface; any other object throws InvalidCastException.
	/// </summary>
	public class DGViewModel : IDGViewModel
	{
		private ICheckMember chm;
		/// <summary>
		/// Filled only by the constructor, so assigning DesignGroup afterwards changes Name, Number
		/// and Type but leaves Content describing the original group.
		/// </summary>
		private StringBuilder bldContent = new StringBuilder();
		public string Name
		{
			get 
			{
				return chm.Name;
			}
		}

		public string Content
		{
			get 
			{
				return bldContent.ToString();
			}
		}

		public ICheckMember DesignGroup
		{
			get { return chm; }
			set { chm = value; }
		}	

		public int Number
		{
			get 
			{ 

				return ((IDesignGroup)chm).MemberCount;
			}	
		}

		public string Type
		{
			get 
			{ 
				// For a 1D compound member, the member type is mapped to its localized label. A
				// type with no case falls out of the switch and gives an empty string.
				if(chm is ICompoundCheckMember1D)
				{
					switch (((ICompoundCheckMember1D)chm).MemberType)
					{
						case Member1DType.Beam:
							return Properties.Resources.Beam;							
						case Member1DType.BeamSlab:
							return Properties.Resources.BeamSlab;
						case Member1DType.Column:
							return Properties.Resources.Column;
						case Member1DType.Rib:
							return Properties.Resources.Rib;
						case Member1DType.Truss:
							return Properties.Resources.Truss;
						default:							
							break;
					}
				}
				else
				{
					// Only the first group member is examined. If it is an IMember2D the result is
					// the Slab label; otherwise the loop breaks and the result is empty. An empty
					// group also gives an empty string.
					if(((IDesignGroup)chm).MemberCount>0)
					{
						foreach (IModelItem item in ((IDesignGroup)chm).GroupMembers)
						{
							if(!(item is IMember2D))
								break;
							return Properties.Resources.Slab; 							
						}						
					}
				}
				return string.Empty;
			}
		}
		#region Constructors
		public DGViewModel(ICheckMember chm)
		{
			this.chm = chm;
			// The loop runs up to MemberCount over the materialized list, so MemberCount must not
			// exceed the number of group members. For members A, B and C it appends "A, ", then
			// "B, ", then "C".
			int count = ((IDesignGroup)chm).MemberCount;
			IList<IModelItem> list = ((IDesignGroup)chm).GroupMembers.ToList();

			for(int i=0; i<count; i++)
			{
				IModelItem item=list[i];
				if(i==count-1)
				{
					bldContent.Append(item.Name);
				}
				else
				{
					bldContent.AppendFormat("{0}, ",item.Name);
				}
			}
		}
		#endregion

	}
	#endregion

	#region DMViewModel
	/// <summary>
	/// Every member of the design member is cast to IMember1D in the constructor, so a member that
	/// is not 1D throws InvalidCastException during construction.
	/// </summary>
	public class DMViewModel
	{
		private IDesignMember dm;
		private StringBuilder bldContent = new StringBuilder();
		private StringBuilder bldCSSs = new StringBuilder();
		private StringBuilder bldMaterials = new StringBuilder();

		/// <summary>
		/// Running totals start at zero and add up every member, so an empty member list leaves all
		/// three at 0.
		/// </summary>
		private double length = 0;
		private double weight = 0;
		private double volume=0;

		public string Name
		{
			get 
			{
				return dm.Name;
			}
		}

		public string IdDM
		{
			get 
			{ 
				return dm.Id.ToString();
			}
		}

		public string Content
		{
			get 
			{
				return bldContent.ToString();
			}
		}

		public string CSSs
		{
			get 
			{ 
				return bldCSSs.ToString();
			}
		}

		public double Length
		{
			get { return length; }
		}

		public double Weight
		{
			get { return weight; }
		}

		
        public double Volume
		{
			get { return volume; }
		}

		public string Material
		{
			get { return bldMaterials.ToString(); }
		}

		#region Constructors
		public DMViewModel(IDesignMember dm)
		{
			this.dm = dm;
			int count = dm.Members.Count();
			List<int> intCSSs = new List<int>();
			List<int> intMaterials = new List<int>();
			List<string> stringCSSs = new List<string>();
			List<string> stringMaterials = new List<string>();

			for(int i=0; i<count; i++)
			{
				IModelItem item = dm.Members[i];
				if(i==count-1)
				{
					this.bldContent.Append(item.Name);
				}
				else
				{
					this.bldContent.AppendFormat("{0}, ",item.Name);
				}

				// Adds every Value returned for the member, whatever its key, so all entries count
				// toward one total volume. The weight loop below works the same way.
				foreach (var volumeElement in BOMHelper.GetMemberVolume((IMember1D)item, null))
				{
					volume += volumeElement.Value;
				}
					
				var weights=BOMHelper.GetMemberWeight((IMember1D)item, null);
				foreach (var weightOfMaterial in weights)
				{
					weight += weightOfMaterial.Value;
				}

				// Length is the geometric length of each member's geometry, summed over all
				// members.
				length += GeomOperation.GetLength(((IMember1D)item).Geometry);
				
				int num=((IMember1D)item).Elements1D.Count;
									
				for(int j=0; j<num; j++)
				{
					IElement1D el=((IMember1D)item).Elements1D[j];

					// Cross-sections are de-duplicated by Id and kept in the order first seen. For
					// example, elements running 5→5 and then 5→7 add 5 and then 7. Materials are
					// gathered only from cross-sections added for the first time and are
					// de-duplicated by material Id.
					if(!intCSSs.Contains(el.CrossSectionBegin.Id))
					{
						stringCSSs.Add(el.CrossSectionBegin.Name);
						intCSSs.Add(el.CrossSectionBegin.Id);
						foreach (ICssComponent component in el.CrossSectionBegin.Components.Items)
						{
							if(!intMaterials.Contains(component.Material.Id))
							{
								stringMaterials.Add(component.Material.Name);
								intMaterials.Add(component.Material.Id);
							}
						}
						
					}

					// The end section is checked on its own, so an element with different begin
					// and end sections adds both.
					if(!intCSSs.Contains(el.CrossSectionEnd.Id))
					{
						stringCSSs.Add(el.CrossSectionEnd.Name);
						intCSSs.Add(el.CrossSectionEnd.Id);
						foreach (ICssComponent component in el.CrossSectionEnd.Components.Items)
						{
							if(!intMaterials.Contains(component.Material.Id))
							{
								stringMaterials.Add(component.Material.Name);
								intMaterials.Add(component.Material.Id);
							}
						}
						
					}
				}
			}
			// Same joining rule as Content: a ", " after every name except the last.
			for (int i = 0, count1 = stringCSSs.Count; i<count1; i++)
			{
				string val = stringCSSs[i];
				if (i == count1 - 1)
				{
					this.bldCSSs.Append(val);
				}
				else
				{
					this.bldCSSs.AppendFormat("{0}, ", val);
				}
			}

			for(int i=0, count1=stringMaterials.Count; i<count1; i++)
			{
				string val = stringMaterials[i];
				if (i == count1 - 1)
				{
					this.bldMaterials.Append(val);
				}
				else
				{
					this.bldMaterials.AppendFormat("{0}, ", val);
				}
			}
		}
		#endregion
	}

	#endregion

	#region NotAssignedMembergarvoToowViewModel
	/// <summary>
	/// A single summary row for design members that belong to no check member. DesignGroup is
	/// always null and Name is the localized "NotAssigned" text.
	/// </summary>
	public class NotAssignedMembergarvoToowViewModel : IDGViewModel
	{
		private string rowTitle;
		private string content;
		public string Name
		{
			get 
			{
				return rowTitle;
			}
		}

		public string Content
		{
			get { return content; }
		}

		public int Count { get; set; }

		public ICheckMember DesignGroup
		{
			get { return null; }
		}

		#region Constructors
		public NotAssignedMembergarvoToowViewModel(IStructuralModel structModel)
		{
			rowTitle = Properties.Resources.NotAssigned;
			// Collected into a list before the loop, so the scan works on a snapshot of the
			// container's design members.
			IList<IDesignMember> dmList = structModel.ContainerStorage.GetContainer<IDesignMember>().ToList();
			StringBuilder s = new StringBuilder();			
			this.Count = 0;
			foreach (IDesignMember item in dmList)
			{
				// A null result from GetCheckMember means the member belongs to no group. Count is
				// both the row total and the separator flag: for X and Y it writes "X", then ",
				// Y", and leaves Count at 2.
				if (MemberDesignGroupTools.GetCheckMember(structModel, item) == null)
				{		
					if(Count==0)
					{
						s.Append(item.Name);
					}
					else
					{
						s.AppendFormat(", {0}",item.Name);
					}
					this.Count++;
				}
			}
			content = s.ToString();
		}
		#endregion
	}

	#endregion
}
