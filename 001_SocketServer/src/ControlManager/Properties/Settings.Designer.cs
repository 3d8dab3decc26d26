namespace ControlManager.Properties {
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
		
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
		
		// Xml keeps the leading spaces of "  5x5 1 Page", which Mono trims from a String setting.
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.SettingsSerializeAs(global::System.Configuration.SettingsSerializeAs.Xml)]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DisplayMode {
			get {
				return ((string)(this["DisplayMode"]));
			}
			set {
				this["DisplayMode"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int CapacityUnit {
			get {
				return ((int)(this["CapacityUnit"]));
			}
			set {
				this["CapacityUnit"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string Prefix {
			get {
				return ((string)(this["Prefix"]));
			}
			set {
				this["Prefix"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string LogPath {
			get {
				return ((string)(this["LogPath"]));
			}
			set {
				this["LogPath"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string ComPort {
			get {
				return ((string)(this["ComPort"]));
			}
			set {
				this["ComPort"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool WithDate {
			get {
				return ((bool)(this["WithDate"]));
			}
			set {
				this["WithDate"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool WithTime {
			get {
				return ((bool)(this["WithTime"]));
			}
			set {
				this["WithTime"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("5")]
		public int BaudRate {
			get {
				return ((int)(this["BaudRate"]));
			}
			set {
				this["BaudRate"] = value;
			}
		}
	}
}
