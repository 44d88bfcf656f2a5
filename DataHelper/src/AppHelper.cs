using System.Linq;
using System.Configuration;
using System.Dynamic;

namespace DataHelper
{
    /// <summary>
    /// Encapsulates AppSettings Web.Config to enable the setting to be accessed from a class library that is not running under ASP.NET
    /// The use of this increases the performance of the calls to AppSettings also. 
    /// 
    /// To call this, you write: AppHelper.AppSettings.MyKey
    /// </summary>
    public static class AppHelper
    {
        /// <summary>
        /// Each key is read as a member, as in AppHelper.AppSettings.MyKey, and resolved at run
        /// time through TryGetMember.
        /// </summary>
        public static dynamic AppSettings = new AppSettingsWrapper();

        public class AppSettingsWrapper : DynamicObject
        {
            System.Collections.Specialized.NameValueCollection _items;

            public AppSettingsWrapper()
            {
                _items = ConfigurationManager.AppSettings;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                result = _items[binder.Name];
                // Returning false for a missing key makes the dynamic member access throw a binder
                // exception instead of yielding null.
                return result != null;
            }
        }
    }
}
