namespace CrmDemo.Properties {
    
    
    /// <summary>
    /// The project's settings. crm_demoConnectionString is read from the CRM_DEMO_CONNECTION
    /// environment variable and defaults to the crm_demo database on this machine.
    /// </summary>
    internal sealed partial class Settings {
        
        private static Settings defaultInstance = new Settings();
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        public string crm_demoConnectionString {
            get {
                string value = global::System.Environment.GetEnvironmentVariable("CRM_DEMO_CONNECTION");
                return string.IsNullOrEmpty(value) ? "Host=localhost;Port=5432;User Id=postgres;Password=postgres;Database=crm_demo" : value;
            }
        }
    }
}
