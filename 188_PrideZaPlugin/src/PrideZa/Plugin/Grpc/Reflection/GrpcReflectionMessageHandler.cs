namespace PrideZa.Plugin.Grpc.Reflection
{
	using System;
	using System.Linq;
	using System.Reflection;
	using System.Threading.Tasks;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// Runs the other end's calls of the hosted service: a call names a method of the service (or of
	/// an interface it implements) and gives its arguments as JSON; the reply is the method's result
	/// as JSON (a task is awaited first).
	/// </summary>
	public class GrpcReflectionMessageHandler : IGrpcMessageHandler
	{
		private readonly object hostedService;

		private readonly IPluginLogger logger;

		public GrpcReflectionMessageHandler(object hostedService, IPluginLogger logger)
		{
			this.hostedService = hostedService;
			this.logger = logger;
		}

		/// <summary>How calls and results are written; a value of a derived type keeps its type.</summary>
		public static JsonSerializerSettings JsonSettings { get; } = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

		public async Task<string> HandleAsync(string data)
		{
			JObject call = JObject.Parse(data);
			string methodName = (string)call["Method"];
			string[] arguments = call["Arguments"].ToObject<string[]>();
			Type type = hostedService.GetType();
			MethodInfo method = type.GetInterfaces().SelectMany(i => i.GetMethods()).Concat(type.GetMethods())
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length)
				?? throw new MissingMethodException(type.Name, methodName);
			logger?.LogTrace($"Calling {type.Name}.{methodName}");
			object[] values = method.GetParameters().Select((p, i) => JsonConvert.DeserializeObject(arguments[i], p.ParameterType, JsonSettings)).ToArray();
			object result = method.Invoke(hostedService, values);
			if (result is Task task)
			{
				await task.ConfigureAwait(false);
				result = method.ReturnType.IsGenericType ? task.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(task) : null;
			}

			return JsonConvert.SerializeObject(result, JsonSettings);
		}
	}
}
