#pragma warning disable 1591

namespace DRDModeler.Properties {
    
    
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<PaletteSettingData xmlns:xsi=\"htt" +
            "p://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSc" +
            "hema\">\r\n  <TransparencySetting>AllSolid</TransparencySetting>\r\n  <Background1" +
            ">\r\n    <A>255</A>\r\n    <R>255</R>\r\n    <G>255</G>\r\n    <B>255</B>\r\n    <ScA" +
            ">1</ScA>\r\n    <ScR>1</ScR>\r\n    <ScG>1</ScG>\r\n    <ScB>1</ScB>\r\n  </Background" +
            "1>\r\n  <Background2>\r\n    <A>255</A>\r\n    <R>255</R>\r\n    <G>255</G>\r\n    <B>25" +
            "5</B>\r\n    <ScA>1</ScA>\r\n    <ScR>1</ScR>\r\n    <ScG>1</ScG>\r\n    <ScB>1</ScB>\r\n" +
            "  </Background2>\r\n  <Concrete>\r\n    <A>255</A>\r\n    <R>200</R>\r\n    <G>200</G>\r" +
            "\n    <B>200</B>\r\n    <ScA>1</ScA>\r\n    <ScR>0.577580452</ScR>\r\n    <ScG>0.577580" +
            "452</ScG>\r\n    <ScB>0.577580452</ScB>\r\n  </Concrete>\r\n  <Current>\r\n    <A>255</A>" +
            "\r\n    <R>255</R>\r\n    <G>102</G>\r\n    <B>0</B>\r\n    <ScA>1</ScA>\r\n    <ScR>1</Sc" +
            "R>\r\n    <ScG>0.13286832</ScG>\r\n    <ScB>0</ScB>\r\n  </Current>\r\n  <Support>\r\n   " +
            " <A>255</A>\r\n    <R>0</R>\r\n    <G>0</G>\r\n    <B>102</B>\r\n    <ScA>1</ScA>\r\n    <Sc" +
            "R>0</ScR>\r\n    <ScG>0</ScG>\r\n    <ScB>0.13286832</ScB>\r\n  </Support>\r\n  <Load>\r\n " +
            "   <A>255</A>\r\n    <R>0</R>\r\n    <G>128</G>\r\n    <B>0</B>\r\n    <ScA>1</ScA>\r\n    <" +
            "ScR>0</ScR>\r\n    <ScG>0.2158605</ScG>\r\n    <ScB>0</ScB>\r\n  </Load>\r\n  <Reinforcem" +
            "entBar>\r\n    <A>255</A>\r\n    <R>165</R>\r\n    <G>42</G>\r\n    <B>42</B>\r\n    <ScA>1<" +
            "/ScA>\r\n    <ScR>0.376262128</ScR>\r\n    <ScG>0.0231533665</ScG>\r\n    <ScB>0.0231533" +
            "665</ScB>\r\n  </ReinforcementBar>\r\n  <ReinforcementStirrup>\r\n    <A>255</A>\r\n    <R>" +
            "165</R>\r\n    <G>42</G>\r\n    <B>42</B>\r\n    <ScA>1</ScA>\r\n    <ScR>0.376262128</ScR>" +
            "\r\n    <ScG>0.0231533665</ScG>\r\n    <ScB>0.0231533665</ScB>\r\n  </ReinforcementStirru" +
            "p>\r\n  <BearingPlate>\r\n    <A>255</A>\r\n    <R>0</R>\r\n    <G>0</G>\r\n    <B>102</B>\r" +
            "\n    <ScA>1</ScA>\r\n    <ScR>0</ScR>\r\n    <ScG>0</ScG>\r\n    <ScB>0.13286832</ScB>\r" +
            "\n  </BearingPlate>\r\n</PaletteSettingData>")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PaletteSettingsDefault {
            get {
                return ((string)(global::DRDModeler.ProcessQueue.QuotePlugin(this, global::DRDModeler.OutlineTree.QuotePlugin(13257))));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<PaletteSettingData xmlns:xsi=\"htt" +
            "p://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSc" +
            "hema\">\r\n  <TransparencySetting>AllSolid</TransparencySetting>\r\n  <Background1" +
            ">\r\n    <A>255</A>\r\n    <R>255</R>\r\n    <G>255</G>\r\n    <B>255</B>\r\n    <ScA" +
            ">1</ScA>\r\n    <ScR>1</ScR>\r\n    <ScG>1</ScG>\r\n    <ScB>1</ScB>\r\n  </Background" +
            "1>\r\n  <Background2>\r\n    <A>255</A>\r\n    <R>255</R>\r\n    <G>255</G>\r\n    <B>25" +
            "5</B>\r\n    <ScA>1</ScA>\r\n    <ScR>1</ScR>\r\n    <ScG>1</ScG>\r\n    <ScB>1</ScB>\r\n" +
            "  </Background2>\r\n  <Concrete>\r\n    <A>255</A>\r\n    <R>200</R>\r\n    <G>200</G>\r" +
            "\n    <B>200</B>\r\n    <ScA>1</ScA>\r\n    <ScR>0.577580452</ScR>\r\n    <ScG>0.577580" +
            "452</ScG>\r\n    <ScB>0.577580452</ScB>\r\n  </Concrete>\r\n  <Current>\r\n    <A>255</A>" +
            "\r\n    <R>255</R>\r\n    <G>102</G>\r\n    <B>0</B>\r\n    <ScA>1</ScA>\r\n    <ScR>1</Sc" +
            "R>\r\n    <ScG>0.13286832</ScG>\r\n    <ScB>0</ScB>\r\n  </Current>\r\n  <Support>\r\n   " +
            " <A>255</A>\r\n    <R>0</R>\r\n    <G>0</G>\r\n    <B>102</B>\r\n    <ScA>1</ScA>\r\n    <Sc" +
            "R>0</ScR>\r\n    <ScG>0</ScG>\r\n    <ScB>0.13286832</ScB>\r\n  </Support>\r\n  <Load>\r\n " +
            "   <A>255</A>\r\n    <R>0</R>\r\n    <G>128</G>\r\n    <B>0</B>\r\n    <ScA>1</ScA>\r\n    <" +
            "ScR>0</ScR>\r\n    <ScG>0.2158605</ScG>\r\n    <ScB>0</ScB>\r\n  </Load>\r\n  <Reinforcem" +
            "entBar>\r\n    <A>255</A>\r\n    <R>165</R>\r\n    <G>42</G>\r\n    <B>42</B>\r\n    <ScA>1<" +
            "/ScA>\r\n    <ScR>0.376262128</ScR>\r\n    <ScG>0.0231533665</ScG>\r\n    <ScB>0.0231533" +
            "665</ScB>\r\n  </ReinforcementBar>\r\n  <ReinforcementStirrup>\r\n    <A>255</A>\r\n    <R>" +
            "165</R>\r\n    <G>42</G>\r\n    <B>42</B>\r\n    <ScA>1</ScA>\r\n    <ScR>0.376262128</ScR>" +
            "\r\n    <ScG>0.0231533665</ScG>\r\n    <ScB>0.0231533665</ScB>\r\n  </ReinforcementStirru" +
            "p>\r\n  <BearingPlate>\r\n    <A>255</A>\r\n    <R>0</R>\r\n    <G>0</G>\r\n    <B>102</B>\r" +
            "\n    <ScA>1</ScA>\r\n    <ScR>0</ScR>\r\n    <ScG>0</ScG>\r\n    <ScB>0.13286832</ScB>\r" +
            "\n  </BearingPlate>\r\n</PaletteSettingData>")]
        public string PaletteSettings {
            get {
                return ((string)(global::DRDModeler.ProcessQueue.QuotePlugin(this, global::DRDModeler.OutlineTree.QuotePlugin(13226))));
            }
            set {
                global::DRDModeler.MenuItemConverter.QuotePlugin(this, global::DRDModeler.OutlineTree.QuotePlugin(13226), value);
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<WizardData xmlns:xsi=\"http://www.w3" +
            ".org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n " +
            " <Code>ECEN</Code>\r\n  <Material>\r\n    <IdMprl>\r\n      <Id>0</Id>\r\n      <Type>Co" +
            "ncrete</Type>\r\n      <Name>C30/37</Name>\r\n      <CountryCode>ECEN</CountryCode>\r" +
            "\n      <UserEdit>false</UserEdit>\r\n    </IdMprl>\r\n    <Id>0</Id>\r\n  </Material>\r\n" +
            "  <Name />\r\n  <Description />\r\n  <IsMatEditable>true</IsMatEditable>\r\n</WizardData" +
            ">")]
        public string DefaultWizardSetting {
            get {
                return ((string)(global::DRDModeler.ProcessQueue.QuotePlugin(this, global::DRDModeler.OutlineTree.QuotePlugin(13302))));
            }
            set {
                global::DRDModeler.MenuItemConverter.QuotePlugin(this, global::DRDModeler.OutlineTree.QuotePlugin(13302), value);
            }
        }
    }
}
