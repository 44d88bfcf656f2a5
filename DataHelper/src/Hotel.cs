using System;

namespace OnlineSettings
{
    /// <summary>
    /// The hotel chosen on the web site, kept in the web session under "hotel".
    /// </summary>
    [Serializable]
    public class Hotel
    {
    }
}
