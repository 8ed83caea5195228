// Plain stand-in for the RobotOM COM interop of the Robot analysis program: the kinds of labels,
// materials, objects and load case natures that the link asks for.
namespace RobotOM
{
	public enum IRobotLabelType { I_LT_BAR_SECTION, I_LT_BAR_MATERIAL }

	public enum IRobotMaterialType { I_MT_STEEL, I_MT_CONCRETE }

	public enum IRobotObjectType { I_OT_BAR }

	public enum IRobotCaseNature { I_CN_PERMANENT, I_CN_EXPLOATATION, I_CN_WIND, I_CN_SNOW, I_CN_TEMPERATURE, I_CN_ACCIDENTAL, I_CN_SEISMIC }
}
