namespace CI.ControlLibraryWpf.WpfPresenterScene2D
{
	/// <summary>
	/// How <see cref="PresenterScene2D.ZoomAll(int)"/> fits a scene into the control.
	/// </summary>
	public enum PresenterMode
	{
		/// <summary>The whole scene, with a margin.</summary>
		Standard = 0,

		/// <summary>The whole scene, with no margin.</summary>
		Tight = 1,

		/// <summary>The whole scene, the view keeping the scene's own bounds.</summary>
		CoordinateFix = 2,

		/// <summary>The whole scene, with a wide margin for labels.</summary>
		Labels = 3,
	}
}
