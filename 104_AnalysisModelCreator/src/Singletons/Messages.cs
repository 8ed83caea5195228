namespace Singletons {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Messages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Messages() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((resourceMan == null)) {
					global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager(StringPool.ReadPooledString(876), typeof(Messages).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static string ButtWeldWarning {
			get {
				return global::Singletons.Messages.ResourceManager.GetString(StringPool.ReadPooledString(947), resourceCulture);
			}
		}

		internal static string ErrMesh {
			get {
				return global::Singletons.Messages.ResourceManager.GetString(StringPool.ReadPooledString(978), resourceCulture);
			}
		}

		internal static string ErrTopology {
			get {
				return global::Singletons.Messages.ResourceManager.GetString(StringPool.ReadPooledString(993), resourceCulture);
			}
		}

		internal static string Loads {
			get {
				return global::Singletons.Messages.ResourceManager.GetString(StringPool.ReadPooledString(1016), resourceCulture);
			}
		}

		internal static string NumElement1D {
			get {
				return global::Singletons.Messages.ResourceManager.GetString(StringPool.ReadPooledString(1027), resourceCulture);
			}
		}

		internal static string NumElement2D {
			get {
				return global::Singletons.Messages.ResourceManager.GetString(StringPool.ReadPooledString(1052), resourceCulture);
			}
		}

		internal static string NumNodes {
			get {
				return global::Singletons.Messages.ResourceManager.GetString(StringPool.ReadPooledString(1077), resourceCulture);
			}
		}
	}
}
