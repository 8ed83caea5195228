using System.Runtime.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
  public class ProjectCheckResData: BaseCheckResData
  {

    [DataMember]
    public string Item { get; set; }

    [DataMember]
    public string ItemInfo { get; set; }

		public enum Context { Nothing, WeldModel, Code };
		
    /// <summary>
    /// This member has no DataMember attribute, so it is not serialized. After deserialization it
    /// reads Nothing.
    /// </summary>
    public Context CheckContext { get; set; }

    /// <summary>
    /// Data copy from ProjectCheckResData object (from) to ProjectCheckResData object (to).
    /// </summary>
    public static void Copy(ProjectCheckResData from, ProjectCheckResData to)
    {
      to.CopyPropertiesFrom(from);
    }
  }
}
