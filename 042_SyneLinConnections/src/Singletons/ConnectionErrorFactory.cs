namespace Singletons
{
	internal static class ConnectionErrorFactory
	{
		public static SyneLin.Connections.ConnectionCmdException CreateBeamPairException(SyneLin.Connections.Model.IConnectedBeam firstBeam, SyneLin.Connections.Model.IConnectedBeam secondBeam)
		{
			// The format gets the two beam names as its arguments, first beam then second.
			string format = StaticHolder1032.Invoke();
			string firstName = InstanceHolder1163.Apply(firstBeam);
			if (firstName == null)
			{
				// A beam without a name is shown with a resource string instead of null, and the
				// second beam gets its own fallback in the same way.
				firstName = ResourceLookup.GetString(4442);
			}
			return InstanceHolder895.Invoke(SpinnerGlyph.Invoke(format, firstName, InstanceHolder1163.Apply(secondBeam) ?? ResourceLookup.GetString(4445)));
		}

		/// <summary>
		/// NoInlining keeps this method as its own stack frame, so skipFrames counts from here and
		/// skipFrames = 1 names the direct caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static SyneLin.Connections.ConnectionCmdException CreateFromCallerMethod(int skipFrames = 1)
		{
			System.Reflection.MethodBase method = SingletonHolder1087.Apply(InstanceHolder636.Apply(InstanceHolder313.Invoke(), skipFrames));
			return InstanceHolder895.Invoke(InstanceHolder794.Invoke(ResourceLookup.GetString(4448), InstanceHolder10712.Invoke(), InstanceHolder0727.Apply(method), TypeNameProvider.Apply(method)));
		}

		public static SyneLin.Connections.ConnectionCmdException CreateDefaultException()
		{
			return InstanceHolder895.Invoke(InstanceHolder10712.Invoke());
		}
	}
}
