using System;

namespace com.honeywell.usp.Fog.CommonLibrary.Authentication
{
    /// <summary>
    /// One cached session entry. LastAccessedTime is the reference point the expiry timers compare
    /// against.
    /// </summary>
    public class UserAccessCredential
    {
        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the last accessed time.
        /// </summary>
        /// <value>
        /// The last accessed time.
        /// </value>
        public DateTime LastAccessedTime { get; set; }

        public string Role { get; set; }
    }
}
