using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;

namespace SyneLin.StucturalModelFromOpenModel
{
	public partial class IDEAOpenFormatModelGenerator : IStructModelGenerator, IIdeaOpenModelConverter
	{
		private void ConnectionDataSet(IServiceInputParam serviceInputParam, CheckMemberFactory checkMemberFactory, IConnectionPoint connectionPoint, bool update)
		{
			// What this setting of the connection point's data stands for is in no file (the class's other piece is not in the tree).
		}
	}
}
