using System.Collections.Generic;

using CI.Geometry3D;

using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Code;
using SyneLin.OpenModel.Model;

namespace AnalysisModelCreator
{
	/// <summary>
	/// Class responsible for arc segment retrieved from dll
	/// </summary>
	public class LinkArcSegnent
	{
		/// <summary>
		/// Fields start null; the constructor assigns all four, so they stay null only if null is
		/// passed in or a setter is later given null. No check is made here.
		/// </summary>
		private IPoint3D segPoint = null;
		private IList<IPlate> uncoiledPlates = null;
		private IPlate plateArea = null;
		/// <summary>
		/// When not set, the link type defaults to Mpc, the first enum value.
		/// </summary>
		private LinkTypeEnum linkType;

		/// <summary>
		/// Link type for analysis model
		/// </summary>
		public enum LinkTypeEnum
		{
			/// <summary>
			/// Types of links
			/// </summary>
			Mpc,

			/// <summary>
			/// type of links
			/// </summary>
			Rbe3
		}

		/// <summary>
		/// Constructor for arc segment
		/// </summary>
		/// <param name="segPoint">Arc segment core point</param>
		/// <param name="uncoiledPlates">Coiled plates of segment</param>
		/// <param name="plateArea">Area of segment plate</param>
		/// <param name="linkType">Link typ for analysis model</param>
		public LinkArcSegnent(IPoint3D segPoint, IList<IPlate> uncoiledPlates, IPlate plateArea, LinkTypeEnum linkType)
		{
			// The constructor goes through the public setters, so every value is stored as given:
			// the list is kept by reference, not copied, and later changes by the caller show
			// through UncoiledPlates.
			SegPoint = segPoint;
			UncoiledPlates = uncoiledPlates;
			PlateArea = plateArea;
			LinkType = linkType;
		}

		/// <summary>
		/// Segment core point
		/// </summary>
		public IPoint3D SegPoint
		{
			get
			{
				return segPoint;
			}

			set
			{
				segPoint = value;
			}
		}

		/// <summary>
		/// Coiled plates
		/// </summary>
		public IList<IPlate> UncoiledPlates
		{
			get
			{
				return uncoiledPlates;
			}

			set
			{
				uncoiledPlates = value;
			}
		}

		/// <summary>
		/// plate area
		/// </summary>
		public IPlate PlateArea
		{
			get
			{
				return plateArea;
			}

			set
			{
				plateArea = value;
			}
		}

		/// <summary>
		/// Link type for analysis model
		/// </summary>
		public LinkTypeEnum LinkType
		{
			get
			{
				return linkType;
			}

			set
			{
				linkType = value;
			}
		}
	}
}
