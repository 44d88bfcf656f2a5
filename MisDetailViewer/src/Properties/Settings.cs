using System;
using System.Configuration;

namespace MisDetailViewer.Properties
{
    /// <summary>
    /// The viewer's filters, kept per user between runs (restored on load, saved on close).
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // The default dates are the Designer's picker dates: a picker refuses DateTime.MinValue.
        [UserScopedSetting]
        [DefaultSettingValue("2011-07-08")]
        public DateTime FromDate
        {
            get { return ((DateTime)(this["FromDate"])); }
            set { this["FromDate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2011-07-08")]
        public DateTime ToDate
        {
            get { return ((DateTime)(this["ToDate"])); }
            set { this["ToDate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IncludeVat
        {
            get { return ((bool)(this["IncludeVat"])); }
            set { this["IncludeVat"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExclusiveVat
        {
            get { return ((bool)(this["ExclusiveVat"])); }
            set { this["ExclusiveVat"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ReferenceNumber
        {
            get { return ((string)(this["ReferenceNumber"])); }
            set { this["ReferenceNumber"] = value; }
        }
    }
}
