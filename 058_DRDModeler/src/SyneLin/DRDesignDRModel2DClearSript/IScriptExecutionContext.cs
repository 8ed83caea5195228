/*
 * Bundles read-only access to a script console, a 2D model, a result control and a classes loader.
 */
using SyneLin.DRDesign;

namespace SyneLin.DRDesignDRModel2DClearSript
{
	public interface IScriptExecutionContext
	{
		IScriptConsole Console
		{
			get;
		}

		IDRModel2D DRModel2D
		{
			get;
		}

		IScriptResultControl ResultControl
		{
			get;
		}

		IScriptClassesLoader ClassesLoader
		{
			get;
		}
	}
}
