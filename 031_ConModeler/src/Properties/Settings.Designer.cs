using System.Configuration;
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ConModeler.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.3.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ConModeler.DataProviderService.ConFemSolverService,ConModeler.DataProviderService")]
        public string ConnectionSolverType {
            get {
                return ((string)(this["ConnectionSolverType"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<PaletteSettingData xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
		<Background1>
		<A>255</A>
		<R>255</R>
		<G>255</G>
		<B>255</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>1</ScG>
		<ScB>1</ScB>
		</Background1>
		<Background2>
		<A>255</A>
		<R>255</R>
		<G>255</G>
		<B>255</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>1</ScG>
		<ScB>1</ScB>
		</Background2>
		<Members>
		<A>255</A>
		<R>150</R>
		<G>190</G>
		<B>240</B>
		<ScA>1</ScA>
		<ScR>0.3049873</ScR>
		<ScG>0.5149177</ScG>
		<ScB>0.8713671</ScB>
		</Members>
		<Plates>
		<A>255</A>
		<R>50</R>
		<G>75</G>
		<B>140</B>
		<ScA>1</ScA>
		<ScR>0.0318960324</ScR>
		<ScG>0.0703600943</ScG>
		<ScB>0.262250662</ScB>
		</Plates>
		<Bolts>
		<A>255</A>
		<R>255</R>
		<G>210</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>0.6444797</ScG>
		<ScB>0</ScB>
		</Bolts>
		<Welds>
		<A>255</A>
		<R>255</R>
		<G>210</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>0.6444797</ScG>
		<ScB>0</ScB>
		</Welds>
		<Concrete>
		<A>255</A>
		<R>180</R>
		<G>180</G>
		<B>180</B>
		<ScA>1</ScA>
		<ScR>0.456411034</ScR>
		<ScG>0.456411034</ScG>
		<ScB>0.456411034</ScB>
		</Concrete>
		<TransparencySetting>AllSolid</TransparencySetting>
		<Current>
		<A>255</A>
		<R>243</R>
		<G>110</G>
		<B>34</B>
		<ScA>1</ScA>
		<ScR>0.8962694</ScR>
		<ScG>0.155926466</ScG>
		<ScB>0.0159962941</ScB>
		</Current>
		<Support>
		<A>255</A>
		<R>255</R>
		<G>0</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>0</ScG>
		<ScB>0</ScB>
		</Support>
		<Load>
		<A>255</A>
		<R>124</R>
		<G>252</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>0.20155625</ScR>
		<ScG>0.9734453</ScG>
		<ScB>0</ScB>
		</Load>
		<Timber>
		<A>255</A>
		<R>244</R>
		<G>164</G>
		<B>96</B>
		<ScA>1</ScA>
		<ScR>0.9046612</ScR>
		<ScG>0.3712377</ScG>
		<ScB>0.116970673</ScB>
		</Timber>
<LeaderLineText>
    <A>255</A>
    <R>196</R>
    <G>50</G>
    <B>208</B>
    <ScA>1</ScA>
    <ScR>0.55201143</ScR>
    <ScG>0.0318960324</ScG>
    <ScB>0.630757153</ScB>
  </LeaderLineText>
  <Section>
    <A>255</A>
    <R>0</R>
    <G>112</G>
    <B>192</B>
    <ScA>1</ScA>
    <ScR>0</ScR>
    <ScG>0.162029386</ScG>
    <ScB>0.527115166</ScB>
  </Section>
</PaletteSettingData>")]
        public string PaletteSettings {
            get {
                return ((string)(this["PaletteSettings"]));
            }
            set {
                this["PaletteSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<PaletteSettingData xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
		<Background1>
		<A>255</A>
		<R>255</R>
		<G>255</G>
		<B>255</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>1</ScG>
		<ScB>1</ScB>
		</Background1>
		<Background2>
		<A>255</A>
		<R>255</R>
		<G>255</G>
		<B>255</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>1</ScG>
		<ScB>1</ScB>
		</Background2>
		<Members>
		<A>255</A>
		<R>150</R>
		<G>190</G>
		<B>240</B>
		<ScA>1</ScA>
		<ScR>0.3049873</ScR>
		<ScG>0.5149177</ScG>
		<ScB>0.8713671</ScB>
		</Members>
		<Plates>
		<A>255</A>
		<R>50</R>
		<G>75</G>
		<B>140</B>
		<ScA>1</ScA>
		<ScR>0.0318960324</ScR>
		<ScG>0.0703600943</ScG>
		<ScB>0.262250662</ScB>
		</Plates>
		<Bolts>
		<A>255</A>
		<R>255</R>
		<G>210</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>0.6444797</ScG>
		<ScB>0</ScB>
		</Bolts>
		<Welds>
		<A>255</A>
		<R>255</R>
		<G>210</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>0.6444797</ScG>
		<ScB>0</ScB>
		</Welds>
		<Concrete>
		<A>255</A>
		<R>180</R>
		<G>180</G>
		<B>180</B>
		<ScA>1</ScA>
		<ScR>0.456411034</ScR>
		<ScG>0.456411034</ScG>
		<ScB>0.456411034</ScB>
		</Concrete>
		<TransparencySetting>AllSolid</TransparencySetting>
		<Current>
		<A>255</A>
		<R>243</R>
		<G>110</G>
		<B>34</B>
		<ScA>1</ScA>
		<ScR>0.8962694</ScR>
		<ScG>0.155926466</ScG>
		<ScB>0.0159962941</ScB>
		</Current>
		<Support>
		<A>255</A>
		<R>255</R>
		<G>0</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>1</ScR>
		<ScG>0</ScG>
		<ScB>0</ScB>
		</Support>
		<Load>
		<A>255</A>
		<R>124</R>
		<G>252</G>
		<B>0</B>
		<ScA>1</ScA>
		<ScR>0.20155625</ScR>
		<ScG>0.9734453</ScG>
		<ScB>0</ScB>
		</Load>
		<Timber>
		<A>255</A>
		<R>244</R>
		<G>164</G>
		<B>96</B>
		<ScA>1</ScA>
		<ScR>0.9046612</ScR>
		<ScG>0.3712377</ScG>
		<ScB>0.116970673</ScB>
		</Timber>
<LeaderLineText>
    <A>255</A>
    <R>196</R>
    <G>50</G>
    <B>208</B>
    <ScA>1</ScA>
    <ScR>0.55201143</ScR>
    <ScG>0.0318960324</ScG>
    <ScB>0.630757153</ScB>
  </LeaderLineText>
  <Section>
    <A>255</A>
    <R>0</R>
    <G>112</G>
    <B>192</B>
    <ScA>1</ScA>
    <ScR>0</ScR>
    <ScG>0.162029386</ScG>
    <ScB>0.527115166</ScB>
  </Section>
</PaletteSettingData>")]
        public string PaletteSettingsDefault {
            get {
                return ((string)(this["PaletteSettingsDefault"]));
            }
            set {
                this["PaletteSettingsDefault"] = value;
            }
        }
    }
}
