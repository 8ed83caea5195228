/*
 * Registers two Advance Steel commands, ConCheck and ConCheckRUS, which differ only in the design
 * code they hand to the shared base class before both call its RunCheck.
 */
using Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
	using SyneLin.WsLibCssService;
	
		
	public class IdeaConCheckCommand : IdeaConCheckCmdBase
	{
		public IdeaConCheckCommand() : base (CodeType.EUROCODE)
		{

		}

		[CommandMethod("TEST_GROUP", "ConCheck", "ConCheck", CommandFlags.Modal | CommandFlags.UsePickSet | CommandFlags.Redraw)]
		public void Create()
		{
			RunCheck();
		}

	}
	public class IdeaConCheckRUSCommand : IdeaConCheckCmdBase
	{
		/// <summary>
		/// SNiPCode makes the base class use the SNiP resource file.
		/// </summary>
		public IdeaConCheckRUSCommand() : base(CodeType.SNiPCode)
		{

		}

		[CommandMethod("TEST_GROUP", "ConCheckRUS", "ConCheckRUS", CommandFlags.Modal | CommandFlags.UsePickSet | CommandFlags.Redraw)]
		public void Create()
		{
			RunCheck();
		}

	}
		
}
