/*
 * Holds licensing settings in plain mutable fields exposed through IConfig properties; the
 * constructor starts with empty lists, type zero, a null key and both flags off.
 */
using System.Collections.Generic;

namespace Licensing{
    internal class SettingsConfig:SyneLin.LTools.IConfig{
        int type;
        List<int>disabled;
        List<int>customModules;
        bool useCustomModules;
        bool showDialog;
        string key;
        /// <summary>
        /// Not set in the constructor, so it stays null until assigned.
        /// </summary>
        string haspKeyAddress;
        internal SettingsConfig(){
            disabled=new List<int>();
            customModules=new List<int>();
            type=0;
            key=null;
            useCustomModules=false;
            showDialog=false;
        }
        public int LType{get{return type;}set{type=value;}}
        /// <summary>
        /// The getter hands out the stored list itself, so callers can change it in place.
        /// </summary>
        public List<int>Disabled{get{return disabled;}set{disabled=value;}}
        public List<int>CModules{get{return customModules;}set{customModules=value;}}
        public bool UseCModules{get{return useCustomModules;}set{useCustomModules=value;}}
        public bool ShowDlg{get{return showDialog;}set{showDialog=value;}}
        public string Key{get{return key;}set{key=value;}}
        public string HaspKeyAddress{get{return haspKeyAddress;}set{haspKeyAddress=value;}}
    }
}
