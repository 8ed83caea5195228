using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using Media3D = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// What the operations ask of a connected member and its plates: whether the member runs
	/// through the connection or ends in it, whether an operation added it, its plates parallel
	/// to a plane, the welds an operation made on it, and the names its plates are shown by.
	/// </summary>
	public static class ConnectedBeamTools
	{
		/// <summary>The tolerance on the relative position of the connection point on the member's reference line.</summary>
		private const double PositionTolerance = 0.001;

		/// <summary>Operation ids of added members carry this bit (see <see cref="AddedParamWrapper"/>).</summary>
		private const int AddedMemberFlag = 1 << 30;

		/// <summary>A member runs through the connection when the connection point lies inside its reference line, not at an end.</summary>
		public static bool IsContinuous(this IConnectedBeam beam)
		{
			double position = beam.PositionOnRefLine;
			return Math.Abs(position) > PositionTolerance && Math.Abs(position - 1.0) > PositionTolerance;
		}

		/// <summary>The member meets the connection with the end of its reference line.</summary>
		public static bool IsConnectedByEndPoint(this IConnectedBeam beam)
		{
			return Math.Abs(beam.PositionOnRefLine - 1.0) <= PositionTolerance;
		}

		/// <summary>A member that an operation added to the connection, not one of the connection's own members.</summary>
		public static bool IsAddedMember(this IConnectedBeam beam)
		{
			return (beam.OperationId & AddedMemberFlag) != 0;
		}

		/// <summary>
		/// The angles that turn the global x axis into the direction: alpha about the global z
		/// axis (in the x-y plane), then beta, the direction's elevation above the x-y plane.
		/// </summary>
		public static void GetAngles(Vector3D direction, ref double alpha, ref double beta)
		{
			GetAngles(direction.X, direction.Y, direction.Z, ref alpha, ref beta);
		}

		public static void GetAngles(Media3D.Vector3D direction, ref double alpha, ref double beta)
		{
			GetAngles(direction.X, direction.Y, direction.Z, ref alpha, ref beta);
		}

		private static void GetAngles(double x, double y, double z, ref double alpha, ref double beta)
		{
			double horizontal = Math.Sqrt(x * x + y * y);
			if (horizontal > 1e-12)
			{
				alpha = Math.Atan2(y, x);
			}
			beta = Math.Atan2(z, horizontal);
		}

		/// <summary>The member's plates whose normal is parallel to the given one, in the member's order; false when it has none.</summary>
		public static bool GetParallelPlates(IConnectedBeam beam, Media3D.Vector3D normal, out List<IPlate> parallelPlates, double precision)
		{
			parallelPlates = (beam.Plates?.Values ?? Enumerable.Empty<IPlate>())
				.Where(p => p.CenterPlane != null && GeomOperation.IsCollinear(p.CenterPlane.NormalVector.ToIndoVector3D(), normal.ToIndoVector3D(), precision))
				.ToList();
			return parallelPlates.Count > 0;
		}

		/// <summary>
		/// The welds that the operation made on the part (a plate, or any plate of a member). For
		/// a member they come split into the welds on its web and the others, unless all are
		/// asked for together; a plate's welds all come first.
		/// </summary>
		public static WeldsOfPart GetWeldsForOperationAndMember(this IConnectionModel model, int operationId, IConnectionPart part, bool allTogether = false)
		{
			List<IWeld> first = new List<IWeld>();
			List<IWeld> second = new List<IWeld>();
			if (model?.Welds == null || part == null)
			{
				return new WeldsOfPart(first, second);
			}
			ICompoundConnectionPart member = part as ICompoundConnectionPart;
			List<IConnectionPart> ownParts = member != null
				? (member.Plates?.Values ?? Enumerable.Empty<IPlate>()).Cast<IConnectionPart>().ToList()
				: new List<IConnectionPart> { part };
			foreach (IWeld weld in model.Welds.Values.Where(w => w.OperationId == operationId && w.ConnectedParts != null))
			{
				List<IWeldable> joined = weld.ConnectedParts.Where(c => ownParts.Contains(c)).ToList();
				if (joined.Count == 0)
				{
					continue;
				}
				bool onWeb = joined.OfType<IPlate>().Any(p => p.PartType == ConnectionPartType.Web);
				if (member == null || allTogether || onWeb)
				{
					first.Add(weld);
				}
				else
				{
					second.Add(weld);
				}
			}
			return new WeldsOfPart(first, second);
		}

		/// <summary>The parameters of the segment operation that made the member.</summary>
		public static ICreateSegmentParam GetParameters(this IConnectedBeam beam)
		{
			return beam?.Parameters as ICreateSegmentParam;
		}

		/// <summary>Whether the two plates' planes are parallel (their normals lie on one line).</summary>
		public static bool IsParallelTo(this IPlate plate, IPlate other)
		{
			Media3D.Vector3D a = plate.CenterPlane.NormalVector;
			Media3D.Vector3D b = other.CenterPlane.NormalVector;
			a.Normalize();
			b.Normalize();
			return Media3D.Vector3D.CrossProduct(a, b).Length < 1e-6;
		}

		/// <summary>Whether the plate is a flange of its member's cross-section.</summary>
		public static bool IsFlange(this IPlate plate)
		{
			return plate != null && (plate.PartType == ConnectionPartType.Flange || plate.PartType == ConnectionPartType.FlangeTop
				|| plate.PartType == ConnectionPartType.FlangeBottom || plate.PartType == ConnectionPartType.Prof_Flange);
		}

		/// <summary>The plate's part type and its sequence number ("EndPlate 2"); the type alone when it has no number.</summary>
		public static string GetPartTypeNameWithSequence(IPlate plate)
		{
			string name = plate.PartType.ToString();
			return plate.PartTypeSequenceNum < 1 ? name : $"{name} {plate.PartTypeSequenceNum}";
		}

		/// <summary>The capitals of the plate's part type and its sequence number ("EP2").</summary>
		public static string GetPartTypeNameShortWithSequence(IPlate plate)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in plate.PartType.ToString())
			{
				if (char.IsUpper(c) || char.IsDigit(c))
				{
					sb.Append(c);
				}
			}
			if (plate.PartTypeSequenceNum >= 1)
			{
				sb.Append(plate.PartTypeSequenceNum);
			}
			return sb.ToString();
		}

		/// <summary>A member's plate is named by its part type and number, any other plate by its own name.</summary>
		public static string GetPlateName(this IPlate plate)
		{
			if (plate.Assembly is IConnectedBeam || string.IsNullOrEmpty(plate.Name))
			{
				return GetPartTypeNameWithSequence(plate);
			}
			return plate.Name;
		}
	}
}
