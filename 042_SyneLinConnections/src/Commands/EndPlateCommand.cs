using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// The end plate: a plate across the end of a member, at its end in the connection, as large as
	/// the member's cross-section and the offsets beyond it, welded to each plate of the member (the
	/// flanges by the flange weld where the data has one).
	/// </summary>
	[Guid("e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f")]
	public class EndPlateCommand : IConnectionCommand
	{
		public object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			if (!(param is IEndPlateParam endPlate))
			{
				throw new ConnectionCmdException($"The end plate's parameters are of another kind ({param?.GetType().Name}).");
			}

			IConnectedBeam member = endPlate.Member1
				?? throw new ConnectionCmdException($"The end plate of operation {endPlate.OperationId} names no member of the connection.");
			Rect section = member.CrossSection?.Bounds ?? Rect.Empty;
			if (section.IsEmpty)
			{
				throw new ConnectionCmdException($"The end plate's member {member.Name} has no cross-section.");
			}

			// The plate's x and y are the section's (the member's local y and z), its z the
			// member's axis into the connection; the plate's outer face lies at the member's end.
			StraightLine axis = member.GetToConnectionDir();
			Vector3D z = axis.Direction.GetNormalized();
			Vector3D y = member.LCS?.AxisZ ?? (System.Math.Abs(z.Z) > 0.999 ? new Vector3D(1, 0, 0) : new Vector3D(0, 0, 1));
			Vector3D x = Vector3D.CrossProduct(y, z).GetNormalized();
			y = Vector3D.CrossProduct(z, x);
			var origin = new Point3D(axis.Point.X, axis.Point.Y, axis.Point.Z);
			origin.Translate(z * (-endPlate.Thickness / 2));
			var lcs = new Matrix44(origin, x, y, z);

			double left = section.Left - endPlate.OffsetLeft + endPlate.HorizontalShift;
			double right = section.Right + endPlate.OffsetRight + endPlate.HorizontalShift;
			double bottom = section.Top - endPlate.OffsetBottom;
			double top = section.Bottom + endPlate.OffsetTop;
			var outline = new PolyLine2D(new Polygon2D(new[] { new Point(left, bottom), new Point(right, bottom), new Point(right, top), new Point(left, top) }));
			outline.Close();

			IPlate plate = model.Factory.CreatePlate(context);
			plate.Name = "EP" + endPlate.OperationId;
			plate.OperationId = endPlate.OperationId;
			plate.PartType = ConnectionPartType.EndPlateConnectionPlate;
			plate.Thickness = endPlate.Thickness;
			plate.Material = (string.IsNullOrEmpty(endPlate.PlateMaterialName) ? null : context.GetMaterialByName(endPlate.PlateMaterialName)) ?? member.Material;
			plate.LCS = lcs;
			plate.ResetGeometry(lcs.TransformToGCS(GeomOperation.ConvertTo3D(new Region2D(outline))));
			plate.Parameters = param;
			AddPart(model, plate);

			if (endPlate.IsWeld && endPlate.MemberWeld != null)
			{
				foreach (IPlate memberPlate in member.Plates.Values.ToList())
				{
					WeldData weldData = memberPlate.IsFlange() && endPlate.MemberFlangesWeld != null ? endPlate.MemberFlangesWeld : endPlate.MemberWeld;
					if (weldData.WeldType == WeldTypeCode.None || weldData.Size <= 0)
					{
						continue;
					}

					IWeld weld = model.Factory.CreateWeld(context, plate, memberPlate, weldData);
					weld.OperationId = endPlate.OperationId;
					weld.Material = string.IsNullOrEmpty(weldData.WeldMaterialName) ? null : context.GetMaterialByName(weldData.WeldMaterialName);
					AddPart(model, weld);
				}
			}

			return model;
		}

		/// <summary>A part under its identifier: the operation id in the low 16 bits, the part's id within it above them.</summary>
		private static void AddPart(IConnectionModel model, IConnectionPart part)
		{
			model.AddPart((int)ConnectionModelTools.GetIdentifier((uint)part.OperationId, (uint)part.Id), part);
		}
	}
}
