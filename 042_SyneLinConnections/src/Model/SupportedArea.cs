/*
 * Describes where a plate in a connection rests on a support: the plate, the polyline along which
 * it is supported, whether that support is continuous or discrete with a spacing, separate
 * torsional and lateral restraints, and which plate sides face toward and away from the support.
 * Each value sits in a plain settable property with no validation or link between them. The
 * constructor fills in defaults, and a private property formats the plate details for the debugger
 * attribute on the class.
 */
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Connection;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using System.Linq;
using System.Diagnostics;
namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The debugger shows the DebuggerDisplay property's text, and nq drops its surrounding quotes.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay, nq}")]
	public class SupportedArea : ConnectionPartBase, ISupportedArea, IConnectionPart
	{
		private IPlate supportedPlate;
		private IPolyLine3D supportedLine;
		private SupportType lineSupportType;
		/// <summary>
		/// Starts at 0 while the type is Continuous; no code here checks the spacing against the
		/// type.
		/// </summary>
		private double discreteSpacing;
		private ISupportGeneral torsionalRestraint;
		private ISupportGeneral lateralRestraint;
		public IPlate SupportedPlate
		{
			get
			{
				return supportedPlate;
			}
			set
			{
				supportedPlate = value;
			}
		}
		public IPolyLine3D SupportedLine
		{
			get
			{
				return supportedLine;
			}
			set
			{
				supportedLine = value;
			}
		}
		public SupportType LineSupportType
		{
			get
			{
				return lineSupportType;
			}
			set
			{
				lineSupportType = value;
			}
		}
		public double DiscreteSpacing
		{
			get
			{
				return discreteSpacing;
			}
			set
			{
				discreteSpacing = value;
			}
		}
		public ISupportGeneral TorsionalRestraint
		{
			get
			{
				return torsionalRestraint;
			}
			set
			{
				torsionalRestraint = value;
			}
		}
		public ISupportGeneral LateralRestraint
		{
			get
			{
				return lateralRestraint;
			}
			set
			{
				lateralRestraint = value;
			}
		}
		/// <summary>
		/// The side of the supported plate that lies on the support.
		/// </summary>
		public PlateSideCode SupportedSide { get; set; }

		/// <summary>
		/// The side of the supported plate away from the support.
		/// </summary>
		public PlateSideCode OppositeSide { get; set; }

		public SupportedArea()
		{
			this.LineSupportType = SupportType.Continuous;
			this.DiscreteSpacing = 0.0;
			// Each instance gets its own new restraint objects, so two areas do not share one by
			// default.
			this.TorsionalRestraint = new PointSupportNode();
			this.LateralRestraint = new PointSupportNode();
		}
		private string DebuggerDisplay
		{
			get
			{
				string plate = string.Concat(this.Name, " ", this.SupportedPlate.ToString());
				var value = this.SupportedPlate.PartType;
				// The cast to int shows the position as its number rather than its enum name.
				int num = (int)this.SupportedPlate.Position;
				var compoundConnectionPart = this.SupportedPlate.CompoundPart;
				string str;
				// A plate with no compound part yields null, which string.Format prints as empty
				// between the quotes.
				if (compoundConnectionPart == null)
				{
					str = null;
				}
				else
				{
					str = compoundConnectionPart.ToString();
				}
				string compoundPart = str;
				string supportedSide = string.Format("{0}", SupportedSide);
				string oppositeSide = string.Format("{0}", OppositeSide);
				return string.Format("Plate: {0}, Type: '{1}' position={2}, CompoundPart : '{3}', SuportedSide: '{4}', OppositeSide: '{5}'", new object[]
				{
					plate,
					value,
					num,
					compoundPart,
					supportedSide,
					oppositeSide
				});
			}
		}
	}
}
