namespace GALVENO.UI.Geometry.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::PrideZa.Translation.KeyResourceManager("GALVENO.UI.Geometry.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CssVertex {
            get {
                return ResourceManager.GetString("CssVertex", resourceCulture);
            }
        }
        
        public static string GeneralShapeCollinearPoints {
            get {
                return ResourceManager.GetString("GeneralShapeCollinearPoints", resourceCulture);
            }
        }
        
        public static string GeneralShapeMin3Points {
            get {
                return ResourceManager.GetString("GeneralShapeMin3Points", resourceCulture);
            }
        }
        
        public static string OpeningNotInsideCss {
            get {
                return ResourceManager.GetString("OpeningNotInsideCss", resourceCulture);
            }
        }
        
        public static string OpeningShiftMsgBoxText {
            get {
                return ResourceManager.GetString("OpeningShiftMsgBoxText", resourceCulture);
            }
        }
        
        public static string OpeningsCrossing {
            get {
                return ResourceManager.GetString("OpeningsCrossing", resourceCulture);
            }
        }
        
        public static string ReadCoordinatesFromFileError {
            get {
                return ResourceManager.GetString("ReadCoordinatesFromFileError", resourceCulture);
            }
        }
        
        public static string ReadCoordinatesFromFileFilter {
            get {
                return ResourceManager.GetString("ReadCoordinatesFromFileFilter", resourceCulture);
            }
        }
        
        public static string ReadCoordinatesFromFileTitle {
            get {
                return ResourceManager.GetString("ReadCoordinatesFromFileTitle", resourceCulture);
            }
        }
        
        public static string RectangleControlTitleBeam {
            get {
                return ResourceManager.GetString("RectangleControlTitleBeam", resourceCulture);
            }
        }
        
        public static string RectangleControlTitleCompression {
            get {
                return ResourceManager.GetString("RectangleControlTitleCompression", resourceCulture);
            }
        }
        
        public static string RectangleControlTitleSlab {
            get {
                return ResourceManager.GetString("RectangleControlTitleSlab", resourceCulture);
            }
        }
        
        public static string RectangleControlTitleTwoWaySlab {
            get {
                return ResourceManager.GetString("RectangleControlTitleTwoWaySlab", resourceCulture);
            }
        }
        
        public static string RectangleControlTooltipBeamDepth {
            get {
                return ResourceManager.GetString("RectangleControlTooltipBeamDepth", resourceCulture);
            }
        }
        
        public static string RectangleControlTooltipBeamWidth {
            get {
                return ResourceManager.GetString("RectangleControlTooltipBeamWidth", resourceCulture);
            }
        }
        
        public static string RectangleControlTooltipSlabDepth {
            get {
                return ResourceManager.GetString("RectangleControlTooltipSlabDepth", resourceCulture);
            }
        }
        
        public static string RectangleControlTooltipSlabWidth {
            get {
                return ResourceManager.GetString("RectangleControlTooltipSlabWidth", resourceCulture);
            }
        }
        
        public static string ShapeEdgesCrossing {
            get {
                return ResourceManager.GetString("ShapeEdgesCrossing", resourceCulture);
            }
        }
        
        public static string ShapeMinMaxSize {
            get {
                return ResourceManager.GetString("ShapeMinMaxSize", resourceCulture);
            }
        }
        
        public static string ShapeMinMaxSizeDialogCaption {
            get {
                return ResourceManager.GetString("ShapeMinMaxSizeDialogCaption", resourceCulture);
            }
        }
        
        public static string ShapeMinMaxSizeDialogMessage {
            get {
                return ResourceManager.GetString("ShapeMinMaxSizeDialogMessage", resourceCulture);
            }
        }
        
        public static string ShapeShiftMsgBoxCaption {
            get {
                return ResourceManager.GetString("ShapeShiftMsgBoxCaption", resourceCulture);
            }
        }
        
        public static string ShapeShiftMsgBoxText {
            get {
                return ResourceManager.GetString("ShapeShiftMsgBoxText", resourceCulture);
            }
        }
    }
}
