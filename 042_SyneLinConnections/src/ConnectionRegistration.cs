using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Wrapper;
using Unity;

namespace SyneLin.Connections
{
	/// <summary>
	/// The connection's commands in a container, each under its id's string as the command factory
	/// resolves them: the command, its default data (what its library command fills) and its
	/// parameters (made of the data and the script engine running it).
	/// </summary>
	public static class ConnectionRegistration
	{
		private static readonly (Guid Id, Type Command, Type Parameter, Func<ConnectionCmdData> DefaultData)[] Commands =
		{
			(ConnectionCmdTypes.EndPlateCommandGuid, typeof(EndPlateCommand), typeof(EndPlateParamWrp),
				() => new EndPlateData { IsWeld = true, Fastening = new FasteningData(), MemberWeld = new WeldData(), PlateWeld = new WeldData(), MemberFlangesWeld = new WeldData() }),
		};

		/// <summary>The commands' data types, which a stored connection's commands may be of.</summary>
		public static IEnumerable<Type> CommandDataTypes => Commands.Select(c => c.DefaultData().GetType()).Distinct().ToList();

		public static void RegisterAll(IUnityContainer container)
		{
			foreach (var command in Commands)
			{
				string name = command.Id.ToString();
				container.RegisterType(typeof(IConnectionCommand), command.Command, name);
				container.RegisterFactory<ConnectionCmdData>(name, c => command.DefaultData());
				container.RegisterType(typeof(object), command.Parameter, name);
			}
		}

		/// <summary>The id of the command whose data is of the data's type.</summary>
		public static Guid GetCommandId(ConnectionCmdData data)
		{
			return Commands.FirstOrDefault(c => c.DefaultData().GetType() == data.GetType()).Id;
		}
	}
}
