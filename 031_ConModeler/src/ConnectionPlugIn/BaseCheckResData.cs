namespace ConModeler.ConnectionPlugIn
{
	using System.Linq;
	using System.Linq.Expressions;

	using ConModeler.DataProviderService;

	using PrideZa.ConnectionBasicTypes;

	/// <summary>
	/// Class for BaseCheckResData
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class BaseCheckResData : IBaseCheckResData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BaseCheckResData" /> class.
		/// </summary>
		public BaseCheckResData()
		{
		}

		/// <summary>
		/// Id
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public int Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public string Name { get; set; }

		/// <summary>
		/// CheckStatus
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public bool CheckStatus { get; set; }

		/// <summary>
		/// LoadCaseId
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public int LoadCaseId { get; set; }

		/// <summary>
		/// LoadCase
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public string LoadCase { get; set; }

		/// <summary>
		/// MaxUnityCheck
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public double MaxUnityCheck { get; set; }

		/// <summary>
		/// LimitCheckStatus
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public bool LimitCheckStatus { get; set; }

		/// <summary>
		/// Form
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public string Form { get; set; }

		/// <summary>
		/// Static wrapper so callers can copy between two instances without holding either as the
		/// receiver. The target keeps its own identity and receives the source's values, so Id,
		/// Name, status, load case, MaxUnityCheck and Form are overwritten rather than merged.
		/// </summary>
		public static void Copy(BaseCheckResData from, BaseCheckResData to)
		{
			// CopyPropertiesFrom is an extension method, so argument order matters: swapping from
			// and to copies in the wrong direction.
			to.CopyPropertiesFrom(from);
		}
	}
}
