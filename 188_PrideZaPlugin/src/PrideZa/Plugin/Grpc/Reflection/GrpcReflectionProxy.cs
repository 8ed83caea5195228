namespace PrideZa.Plugin.Grpc.Reflection
{
	using System;
	using System.Linq;
	using System.Reflection;
	using System.Threading.Tasks;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using PrideZa.Public;

	/// <summary>
	/// The other end's service as this end calls it: each call of the interface goes over the
	/// channel to the other end's <see cref="GrpcReflectionMessageHandler"/>. A method that gives a
	/// task gives it at once; any other waits for the reply.
	/// </summary>
	public class GrpcReflectionProxy : DispatchProxy
	{
		private static readonly MethodInfo ReadResultMethod = typeof(GrpcReflectionProxy).GetMethod(nameof(ReadResultAsync), BindingFlags.NonPublic | BindingFlags.Static);

		private IGrpcCommunicator communicator;

		public static T Create<T>(IGrpcCommunicator communicator)
			where T : class
		{
			T proxy = Create<T, GrpcReflectionProxy>();
			((GrpcReflectionProxy)(object)proxy).communicator = communicator;
			return proxy;
		}

		protected override object Invoke(MethodInfo targetMethod, object[] args)
		{
			ParameterInfo[] parameters = targetMethod.GetParameters();
			var call = new JObject
			{
				["Method"] = targetMethod.Name,
				["Arguments"] = new JArray(parameters.Select((p, i) => JsonConvert.SerializeObject(args[i], p.ParameterType, GrpcReflectionMessageHandler.JsonSettings)).ToArray<object>()),
			};
			Task<string> reply = communicator.SendMessageAsync(Constants.GRPC_REFLECTION_HANDLER_MESSAGE, call.ToString(Formatting.None));
			Type returnType = targetMethod.ReturnType;
			if (returnType == typeof(Task))
			{
				return reply;
			}

			if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
			{
				return ReadResultMethod.MakeGenericMethod(returnType.GetGenericArguments()[0]).Invoke(null, new object[] { reply });
			}

			string result = reply.GetAwaiter().GetResult();
			return returnType == typeof(void) ? null : JsonConvert.DeserializeObject(result, returnType, GrpcReflectionMessageHandler.JsonSettings);
		}

		private static async Task<T> ReadResultAsync<T>(Task<string> reply)
		{
			return JsonConvert.DeserializeObject<T>(await reply.ConfigureAwait(false), GrpcReflectionMessageHandler.JsonSettings);
		}
	}
}
