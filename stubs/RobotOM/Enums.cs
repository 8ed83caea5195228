// Plain stand-in for the RobotOM COM interop of the Robot analysis program: the kinds of labels,
// materials and objects that the link asks for.
namespace RobotOM
{
	public enum IRobotLabelType { I_LT_BAR_SECTION, I_LT_BAR_MATERIAL }

	public enum IRobotMaterialType { I_MT_STEEL, I_MT_CONCRETE }

	public enum IRobotObjectType { I_OT_BAR }
}
