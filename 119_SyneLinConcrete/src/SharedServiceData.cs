/*
 * Process-wide static state; IdeaConcreteService lazily creates MprlManager once here.
 */
namespace SyneLin.Concrete
{
   public static class SharedServiceData
   {
      public static SyneLin.MPRL.IMprlManager MprlManager { get; set; }
      public static string AppWorkingDir { get; set; }

   }
}
