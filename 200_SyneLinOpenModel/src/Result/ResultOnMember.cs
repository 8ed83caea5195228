using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Result
{

	public class ResultOnMember
	{
		public ResultOnMember() { }
		public ResultOnMember(Member member, ResultType resultType) { Member = member; ResultType = resultType; }
		public Member Member { get; set; }
		public ResultType ResultType { get; set; }
		public ResultLocalSystemType LocalSystemType { get; set; }
		[XmlIgnore] public ResultLocalSystemType ResultLocalSystemType => LocalSystemType;
		public List<ResultBase> Results { get; set; } = new List<ResultBase>();
		[XmlIgnore] public List<ResultBase> ResultOnSection_List => Results;
	}
}
