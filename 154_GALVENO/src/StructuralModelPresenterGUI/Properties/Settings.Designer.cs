namespace GALVENO.StructuralModelPresenterGUI.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9" +
        ".0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<DockingManager version=\"1.3.0\">\r\n    <ResizingPanel ResizeWidth=\"*\" ResizeHeight=\"" +
            "*\" EffectiveSize=\"0,0\" Orientation=\"Horizontal\">\r\n        <DockablePane ResizeWidth=\"20" +
            "0\" ResizeHeight=\"*\" EffectiveSize=\"200,536\" ID=\"4490644a-96b4-494b-a73e-7e4f1fb79bda\" An" +
            "chor=\"Left\" IsAutoHidden=\"false\">\r\n            <DockableContent Name=\"navigatorHostCtrl\" F" +
            "loatingWindowSize=\"250,400\" />\r\n        </DockablePane>\r\n        <ResizingPanel ResizeWid" +
            "th=\"*\" ResizeHeight=\"*\" EffectiveSize=\"424,536\" Orientation=\"Vertical\">\r\n            <Docume" +
            "ntPane ResizeWidth=\"*\" ResizeHeight=\"*\" EffectiveSize=\"424,380\" ID=\"8385db18-8530-40ea-b3f8-87" +
            "e7bb38dc59\" Anchor=\"Left\" IsAutoHidden=\"false\">\r\n                <DocumentContent Name=\"m" +
            "ainHostCtrl\" FloatingWindowSize=\"250,400\" />\r\n            </DocumentPane>\r\n            <Docka" +
            "blePane ResizeWidth=\"*\" ResizeHeight=\"150\" EffectiveSize=\"424,150\" ID=\"aa4e33e0-cca4-4464-b145-" +
            "9f5ac77d742d\" Anchor=\"Left\" IsAutoHidden=\"false\">\r\n                <DockableContent Name=\"" +
            "dockInternalForces\" FloatingWindowSize=\"250,400\" />\r\n            </DockablePane>\r\n        </" +
            "ResizingPanel>\r\n        <DockablePane ResizeWidth=\"250\" ResizeHeight=\"*\" EffectiveSize=\"250,53" +
            "6\" ID=\"580d1f84-93eb-4b1e-af62-6c6cc9089ec0\" Anchor=\"Left\" IsAutoHidden=\"false\">\r\n          " +
            "  <DockableContent Name=\"propertyHostCtrl\" FloatingWindowSize=\"250,400\" />\r\n        </Dockab" +
            "lePane>\r\n    </ResizingPanel>\r\n    <Hidden />\r\n    <Windows />\r\n</DockingManager>")]
        public string AppLayout {
            get {
                return ((string)(this["AppLayout"]));
            }
            set {
                this["AppLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<DockingManager version=\"1.3.0\">\r\n    <ResizingPanel ResizeWidth=\"*\" ResizeHeight=\"" +
            "*\" EffectiveSize=\"0,0\" Orientation=\"Horizontal\">\r\n        <DockablePane ResizeWidth=\"20" +
            "0\" ResizeHeight=\"*\" EffectiveSize=\"200,536\" ID=\"4490644a-96b4-494b-a73e-7e4f1fb79bda\" An" +
            "chor=\"Left\" IsAutoHidden=\"false\">\r\n            <DockableContent Name=\"navigatorHostCtrl\" F" +
            "loatingWindowSize=\"250,400\" />\r\n        </DockablePane>\r\n        <ResizingPanel ResizeWid" +
            "th=\"*\" ResizeHeight=\"*\" EffectiveSize=\"424,536\" Orientation=\"Vertical\">\r\n            <Docume" +
            "ntPane ResizeWidth=\"*\" ResizeHeight=\"*\" EffectiveSize=\"424,380\" ID=\"8385db18-8530-40ea-b3f8-87" +
            "e7bb38dc59\" Anchor=\"Left\" IsAutoHidden=\"false\">\r\n                <DocumentContent Name=\"m" +
            "ainHostCtrl\" FloatingWindowSize=\"250,400\" />\r\n            </DocumentPane>\r\n            <Docka" +
            "blePane ResizeWidth=\"*\" ResizeHeight=\"150\" EffectiveSize=\"424,150\" ID=\"aa4e33e0-cca4-4464-b145-" +
            "9f5ac77d742d\" Anchor=\"Left\" IsAutoHidden=\"false\">\r\n                <DockableContent Name=\"" +
            "dockInternalForces\" FloatingWindowSize=\"250,400\" />\r\n            </DockablePane>\r\n        </" +
            "ResizingPanel>\r\n        <DockablePane ResizeWidth=\"250\" ResizeHeight=\"*\" EffectiveSize=\"250,53" +
            "6\" ID=\"580d1f84-93eb-4b1e-af62-6c6cc9089ec0\" Anchor=\"Left\" IsAutoHidden=\"false\">\r\n          " +
            "  <DockableContent Name=\"propertyHostCtrl\" FloatingWindowSize=\"250,400\" />\r\n        </Dockab" +
            "lePane>\r\n    </ResizingPanel>\r\n    <Hidden />\r\n    <Windows />\r\n</DockingManager>")]
        public string AppLayoutDefault {
            get {
                return ((string)(this["AppLayoutDefault"]));
            }
            set {
                this["AppLayoutDefault"] = value;
            }
        }
    }
}
