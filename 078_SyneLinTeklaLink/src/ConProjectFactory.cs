/*
 * Turns each member of a Tekla connection into an added-member command and registers it on the
 * connection data. For each member the beam's profile and material are read and resolved into a
 * MemberResult. Members that fail to resolve are logged and skipped. For the rest, an
 * AddedMemberData is filled from the member and from an offset built out of the result's vector,
 * stored under the current operation id, and handed to AddMemberOperations, which returns the next
 * free operation id.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using Singletons;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
    public partial class ConProjectFactory
    {
		/// <summary>
		/// operationId and memberIndex are passed by ref, so the caller sees how far both moved and
		/// can continue numbering after this connection.
		/// </summary>
		private void AddMembersToConnection(ConnectionObject connection, GALVENO.StructModel.Libraries.CrossSection.CssFactory cssFactory, ConDataContract conData, Dictionary<string, MemberResult> memberResults, ConnData connData, ref int operationId, ref int memberIndex, IConnectionEditorContextProvider contextProvider)
		{
			SingletonHolder52.Invoke(logger, StringResources.GetString(3407), null);
			// Passed by ref to AddMemberOperations on every pass, so a change made there carries
			// into the next member.
			Point3D connectionPoint = PointConversion.ToMediaPoint(SingletonHolder0582.Invoke(connection));
			// Unlike memberIndex, this count restarts at 1 for each connection and only names the
			// operation command.
			int memberNumber = 1;
			foreach (MemberReference item in ConnectionMembers.Invoke(connection))
			{
				Tekla.Structures.Model.Beam beam = SingletonHolder119.Invoke(item);
				string profileName = ValueHolder124.Invoke(SingletonHolder202.Invoke(beam));
				string materialName = ValueHolder005.Invoke(BeamMaterial.Invoke(beam));
				string profileString = TextFormat.Call(StringResources.GetString(3051), profileName, materialName);
				SingletonHolder52.Invoke(logger, SingletonHolder93.Call(StringResources.GetString(3066), IdentifierId.Invoke(ValueHolder077.Invoke(beam)), profileName, materialName), null);
				MemberResult memberResult;
				try
				{
					memberResult = GetMemberResult(cssFactory, conData, memberResults, FactoryModel.Call(this), profileName, materialName, profileString, SingletonHolder0802.Call(this));
				}
				catch (System.Exception ex)
				{
					// Any exception while resolving the cross-section drops only this member,
					// is logged, and no counter moves.
					SingletonHolder55.Invoke(logger, SingletonHolder93.Call(StringResources.GetString(3448), IdentifierId.Invoke(ValueHolder077.Invoke(beam)), profileName, materialName), ex);
					continue;
				}
				// A null result is handled like a thrown exception: it is logged with the same
				// message, and no counter or id advances.
				if (memberResult == null)
				{
					SingletonHolder55.Invoke(logger, SingletonHolder93.Call(StringResources.GetString(3448), IdentifierId.Invoke(ValueHolder077.Invoke(beam)), profileName, materialName), null);
					continue;
				}
				OpCommandData commandData = CommandDataCreation.Call();
				CommandName.Invoke(commandData, TextFormat.Call(StringResources.GetString(3351), MemberCommandPrefix.Call(), memberIndex));
				SingletonHolder1093.Invoke(commandData, memberIndex);
				SingletonHolder1110.Invoke(commandData, ConnectionCmdTypes.AddedMemberCommandGuid);
				AddedMemberCmd addedMemberCmd = SingletonHolder1463.Call(contextProvider);
				AddedMemberData addedMemberData = ValueHolder114.Call();
				AddedMemberData addedMemberData2 = addedMemberData;
				string nameFormat = StringResources.GetString(3348);
				int resultIndex = SingletonHolder0912.Invoke(memberResult);
				ValueHolder062.Invoke(addedMemberData2, SingletonHolder0232.Call(nameFormat, IntFormatting.Call(ref resultIndex)));
				InstanceHolder140.Invoke(addedMemberData, SingletonHolder086.Invoke(item));
				AddedMemberPropertyA.Invoke(addedMemberData, MemberPropertyA.Invoke(item));
				SingletonHolder080.Invoke(addedMemberData, SingletonHolder0932.Invoke(item));
				SingletonHolder133.Invoke(addedMemberData, MemberPropertyB.Invoke(item));
				SingletonHolder0242.Invoke(addedMemberData, 0.0);
				ValueHolder139.Invoke(addedMemberData, SingletonHolder086.Invoke(item));
				InstanceHolder104.Invoke(addedMemberData, false);
				// The flag ends up as the negation of SingletonHolder65(item); for example, if
				// that call returns true the flag is false and y below is -1.
				AddedMemberFlagSetter.Invoke(addedMemberData, true);
				if (SingletonHolder65.Invoke(item))
				{
					AddedMemberFlagSetter.Invoke(addedMemberData, !AddedMemberFlagGetter.Invoke(addedMemberData));
				}
				// d is (0, y·a, y2·b), where a and b are read from the result's vector t and each
				// sign comes from a flag; with y = -1 and a = 0.1 the second component is -0.1.
				Vector3D d = default(Vector3D);
				double x = 0.0;
				double y = (AddedMemberFlagGetter.Invoke(addedMemberData) ? 1 : (-1));
				System.Windows.Vector t = ValueHolder082.Invoke(memberResult);
				double x2 = y * ValueHolder126.Call(ref t);
				double y2 = (SingletonHolder502.Invoke(addedMemberData) ? 1 : (-1));
				t = ValueHolder082.Invoke(memberResult);
				InstanceHolder131.Call(ref d, x, x2, y2 * SingletonHolder27.Call(ref t));
				SingletonHolder1352.Invoke(addedMemberData, ValueHolder045.Invoke(item) + SingletonHolder0712.Call(ref d));
				SingletonHolder56.Invoke(addedMemberData, SingletonHolder051.Invoke(item) + VectorComponent.Call(ref d));
				SingletonHolder030.Invoke(item, ValueHolder122.Invoke(MemberOrigin.Invoke(item), d));
				// The point is fetched again before each coordinate call because those calls take
				// it by ref and could alter the local copy.
				Point3D memberPoint = SingletonHolder13.Invoke(item);
				InstanceHolder063.Invoke(addedMemberData, PointCoordinateX.Call(ref memberPoint));
				memberPoint = SingletonHolder13.Invoke(item);
				AddedMemberCoordinateSetter.Invoke(addedMemberData, PointCoordinateY.Call(ref memberPoint));
				memberPoint = SingletonHolder13.Invoke(item);
				SingletonHolder148.Invoke(addedMemberData, SingletonHolder128.Call(ref memberPoint));
				global::SyneLin.WsLib.LibItemData libItemData = SingletonHolder027.Invoke(addedMemberCmd);
				AddedMemberCmdFill.Invoke(addedMemberCmd, libItemData, addedMemberData, null);
				CommandLibItemSetter.Invoke(commandData, libItemData);
				SingletonHolder1093.Invoke(commandData, operationId);
				CommandName.Invoke(commandData, TextFormat.Call(StringResources.GetString(3351), OperationPrefix.Call(), memberNumber));
				// The command is stored under operationId before the id is advanced, so each
				// member occupies one id.
				SingletonHolder61.Invoke(SingletonHolder90.Invoke(connData), operationId, commandData);
				// The offset keeps member keys apart from plain operation ids; operationId 5 gives
				// key 1073741829.
				int memberKey = operationId + 1073741824;
				ConnectionMemberMap.Invoke(SingletonHolder001.Invoke(connection), ValueHolder077.Invoke(SingletonHolder119.Invoke(item)), memberKey);
				memberIndex = memberIndex + 1;
				operationId = operationId + 1;
				memberNumber = memberNumber + 1;
				// The id after this member's own command is passed on, and the returned value
				// becomes the start for the next member; memberCounter is a field shared across
				// calls.
				operationId = AddMemberOperations(ref connectionPoint, connData, operationId, item, memberKey, contextProvider, ref memberCounter);
			}
		}
	}
}
