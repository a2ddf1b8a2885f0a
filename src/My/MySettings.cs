/*
 * Holds one user-scoped setting, the form size, defaulting to 800 by 600, and exposes it through
 * one shared instance that Program saves after the form closes.
 */
namespace TrainingInv2014.My
{
    internal sealed class MySettings : System.Configuration.ApplicationSettingsBase
    {
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("800, 600")]
        public System.Drawing.Size Form_Size
        {
            get
            {
                return (System.Drawing.Size)this["Form_Size"];
            }

            set
            {
                this["Form_Size"] = value;
            }
        }
    }

    internal static class MySettingsProperty
    {
        internal static readonly MySettings Settings = new MySettings();
    }
}
