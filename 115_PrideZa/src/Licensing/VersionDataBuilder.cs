/*
 * Builds one VersionData for this assembly from claims read through Code.GetClaimClass. It appends
 * the entry to the given list, creating the list if it is null, and returns that list.
 */
using System.Collections.Generic;
using System.Reflection;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;

namespace Licensing
{
	internal static class VersionDataBuilder
	{
		internal static List<VersionData> AddVersionData(List<VersionData> shortList, string ProductIdent = "")
		{
			VersionData versionData = new VersionData();
			versionData.productid = (int)Code.Productid;
			versionData.productnameinternal = ProductIdent;
			versionData.productname = Assembly.GetExecutingAssembly().GetName().Name;
			VersionData versionData2 = versionData;
			object ldata = null;
			// A claim that stays null leaves its field at the default.
			Code.GetClaimClass(868, ref ldata);
			object text = null;
			object text2 = null;
			object text3 = null;
			object text4 = null;
			object text5 = null;
			object text6 = null;
			if (ldata != null)
			{
				versionData2.associatedcrossconsumption = Code.Decode((LData)ldata);
			}
			Code.GetClaimClass(867, ref text);
			if (text != null)
			{
				versionData2.fullproductlimiation = (string)text;
			}
			Code.GetClaimClass(864, ref text2);
			if (text2 != null)
			{
				// Appended after the decoded 868 value. If the field is still null, string.Concat
				// treats it as empty.
				versionData2.associatedcrossconsumption = string.Concat(versionData2.associatedcrossconsumption, (string)text2);
			}
			Code.GetClaimClass(877, ref text3);
			if (text3 != null)
			{
				versionData2.familiesexcludelimiations = (string)text3;
			}
			Code.GetClaimClass(878, ref text4);
			if (text4 != null)
			{
				versionData2.versexcludelimitations = (string)text4;
			}
			Code.GetClaimClass(879, ref text5);
			if (text5 != null)
			{
				versionData2.versincludelimitations = (string)text5;
			}
			Code.GetClaimClass(875, ref text6);
			// A missing claim gives false.
			versionData2.proventoplevel = text6 != null && (bool)text6;
			// Callers must keep the returned list, since a null input is replaced.
			if (shortList == null)
			{
				shortList = new List<VersionData>();
			}
			shortList.Add(versionData2);
			return shortList;
		}
	}
}
