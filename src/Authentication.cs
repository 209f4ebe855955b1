using com.honeywell.usp.common.applicationlogger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Timers;

namespace com.honeywell.usp.Fog.CommonLibrary
{
    #region RESTAuthentication

    public delegate void DelegateRestart();

    #endregion
}

namespace com.honeywell.usp.Fog.CommonLibrary.Authentication
{
    /// <summary>
    /// Lowest level class for manaing The user tokem and users.
    /// </summary>
    public sealed class Singleton
    {
        private readonly Timer _timerSessionCheck;
        private readonly Timer _timerForgetPasswordSessionCheck;
        /// <summary>
        /// Created eagerly by the static initializer, so both cleanup timers start the first time
        /// the class is touched.
        /// </summary>
        private static readonly Singleton instance = new Singleton();
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// The list is public, but changes go through SyncRoot. Code that touches the list directly
        /// skips that lock.
        /// </summary>
        public static readonly List<UserAccessCredential> UserAccessCredentialList = new List<UserAccessCredential>();

        private static readonly object syncRootForgot = new object();
        public static readonly List<UserAccessCredential> UserCredentialForgotList = new List<UserAccessCredential>();
        /// <summary>
        /// The value is read once at type load, so a config change needs a restart. Null converts
        /// to 0 minutes, which expires sessions on the first check, while text that is not a number
        /// makes every check throw.
        /// </summary>
        static readonly string SessionTimeout = Configuration.SessionTimeout;

        static readonly string ForgotSessionTimeout = Configuration.ForgotSessionTimeout;

        /// <summary>
        /// Prevents a default instance of the <see cref="Singleton"/> class from being created.
        /// </summary>
        private Singleton()
        {
            this._timerSessionCheck = new Timer();
            this.StartTimerForCleaningExpiredSessions();
            this._timerForgetPasswordSessionCheck = new Timer();
            this.StartTimerForCleaningExpiredForgetPasswordSessions();
        }

        /// <summary>
        /// Begin executing timer for remove expired user session from the user access credential list.
        /// </summary>
        private void StartTimerForCleaningExpiredSessions()
        {
            int durationInSeconds;
            if (!int.TryParse(Configuration.UserSessionExpiryCheckTimerDurationInSeconds, out durationInSeconds))
            {
                // For example, with no config value the check runs every 60 * 1000 = 60000 ms.
                durationInSeconds = 60; // if app config value is invalid set default timer value as 60 seconds.
            }

            // A large configured value overflows int when multiplied by 1000, and the timer throws
            // on the result if it is not positive.
            this._timerSessionCheck.Interval = durationInSeconds * 1000; //Millseconds
            this._timerSessionCheck.Elapsed += this._TimerSessionCheck_Elapsed;
            this._timerSessionCheck.Start();
        }

        /// <summary>
        /// Timers the session check elapsed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
        private void _TimerSessionCheck_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                var dateCurrent = DateTime.Now;
                lock (SyncRoot)
                {
                    // A session survives while LastAccessedTime plus SessionTimeout minutes is not
                    // earlier than now. For example, with a 20-minute timeout, one last touched at
                    // 10:00 is removed on the first check after 10:20.
                    UserAccessCredentialList.RemoveAll(user => user.LastAccessedTime.AddMinutes(Convert.ToDouble(SessionTimeout)) < dateCurrent);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogError(ex);
            }
        }

        private void StartTimerForCleaningExpiredForgetPasswordSessions()
        {
            int durationInSeconds;
            if (!int.TryParse(Configuration.UserForgetPasswordSessionExpiryCheckTimerDurationInSeconds, out durationInSeconds))
            {
                durationInSeconds = 60; // if app config value is invalid set default timer value as 60 seconds.
            }

            this._timerForgetPasswordSessionCheck.Interval = durationInSeconds * 1000; //Millseconds
            this._timerForgetPasswordSessionCheck.Elapsed += this._TimerForgetPasswordSessionCheck_Elapsed;
            this._timerForgetPasswordSessionCheck.Start();
        }

        /// <summary>
        /// There is no try/catch here, unlike the user-session handler, so a bad
        /// ForgotSessionTimeout raises its exception on the timer thread on every tick.
        /// </summary>
        private void _TimerForgetPasswordSessionCheck_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (syncRootForgot)
            {
                UserCredentialForgotList.RemoveAll(user => user.LastAccessedTime.AddMinutes(Convert.ToDouble(ForgotSessionTimeout)) < DateTime.Now);
            }
        }


        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static Singleton Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Adds the credential.
        /// </summary>
        /// <param name="userAccessCredential">The user access credential.</param>
        /// <returns></returns>
        public List<UserAccessCredential> AddCredential(UserAccessCredential userAccessCredential)
        {
            lock (SyncRoot)
            {
                UserAccessCredentialList.Add(userAccessCredential);
            }
            // Returns the live shared list rather than a copy, so callers reading it do so outside
            // the lock.
            return UserAccessCredentialList;
        }

        /// <summary>
        /// Adds the credential of a forgot password session.
        /// </summary>
        /// <param name="userAccessCredential">The user access credential.</param>
        /// <returns></returns>
        public List<UserAccessCredential> AddFogotCredential(UserAccessCredential userAccessCredential)
        {
            lock (syncRootForgot)
            {
                UserCredentialForgotList.Add(userAccessCredential);
            }
            return UserCredentialForgotList;
        }

        /// <summary>
        /// Check if exists for user the specified credentials.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns>
        /// The user name of the token, or empty if the token is unknown
        /// </returns>
        public string IsExistsUserCredential(string accessToken)
        {
            try
            {
                string fetchUser = String.Empty;
                lock (SyncRoot)
                {
                    // A hit also slides the expiry window by refreshing LastAccessedTime, so every
                    // successful check keeps the session alive.
                    var user = UserAccessCredentialList.FirstOrDefault(p => (p.AccessToken == accessToken));
                    if (user != null)
                    {
                        fetchUser = user.UserName;
                        //Updating LastAccessedTime
                        user.LastAccessedTime = DateTime.Now;
                    }
                }
                return fetchUser;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                throw;
            }
        }

        /// <summary>
        /// Get the user details from cached user creditionals, if the specified access token  present in the list.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        public UserAccessCredential GetUserCredential(string accessToken)
        {
            lock (SyncRoot)
            {
                var user = UserAccessCredentialList.FirstOrDefault(p => (p.AccessToken == accessToken));
                return user;
            }
        }

        /// <summary>
        /// Removed the user credential.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        public bool RemoveUserCredential(string accessToken)
        {
            bool isRemoved = false;
            int removed = 0;
            lock (SyncRoot)
            {
                removed = UserAccessCredentialList.RemoveAll(user => user.AccessToken == accessToken);
            }
            if (removed > 0)
            {
                isRemoved = true;
            }
            return isRemoved;
        }

        /// <summary>
        /// Check if exists for user the specified credentials.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns>
        /// The user name of the token, or empty if the token is unknown
        /// </returns>
        public string IsExistsForgotUserCredential(string accessToken)
        {
            string fetchUser = String.Empty;
            UserAccessCredential user = null;
            lock (syncRootForgot)
            {
                user = UserCredentialForgotList.FirstOrDefault(p => (p.AccessToken == accessToken));
                if (user != null)
                {
                    fetchUser = user.UserName;
                    //Updating LastAccessedTime
                    user.LastAccessedTime = DateTime.Now;
                }
            }

            return fetchUser;
        }

        /// <summary>
        /// Removed the user credential.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        public bool RemoveForgotUserCredential(string accessToken)
        {
            bool isRemoved = false;
            int removed = 0;
            lock (syncRootForgot)
            {
                removed = UserCredentialForgotList.RemoveAll(user => user.AccessToken == accessToken);
            }
            if (removed > 0)
            {
                isRemoved = true;
            }
            return isRemoved;
        }

        /// <summary>
        /// Removes all tokens.
        /// </summary>
        public void RemoveAllToken()
        {
            lock (SyncRoot)
            {
                UserAccessCredentialList.Clear();
            }
        }

        public void RemoveAllForgetUserToken()
        {
            lock (syncRootForgot)
            {
                UserCredentialForgotList.Clear();
            }
        }

        /// <summary>
        /// Searches the user sessions first and then the forgot-password sessions, each under its
        /// lock, and does not refresh LastAccessedTime. It returns empty when no entry matches.
        /// </summary>
        public string GetUserRole(string accessToken)
        {
            var role = string.Empty;

            var user = new UserAccessCredential();
            lock (SyncRoot)
            {
                user = UserAccessCredentialList.Find(item => item.AccessToken == accessToken);
            }
            if (user == null)
            {
                lock (syncRootForgot)
                {
                    user = UserCredentialForgotList.Find(item => item.AccessToken == accessToken);
                }
            }
            if (user != null)
            {
                role = user.Role;
            }
            return role;
        }
    }

    /// <summary>
    /// High level class to manage users's authentication
    /// </summary>
    public class Authentication
    {
        static Authentication()
        {
        }

        /// <summary>Creates the token for the user. </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="userRole">The user Role.</param>
        public static string CreateToken(string userName, string userRole)
        {
            var accessToken = Guid.NewGuid().ToString();
            try
            {
                //service instance
                var singleton = Singleton.Instance;

                //Remove token
                singleton.RemoveAllToken();

                //Add access token
                UserAccessCredential userAccessIdentity = new UserAccessCredential();
                userAccessIdentity.UserName = userName;
                userAccessIdentity.AccessToken = accessToken;
                userAccessIdentity.LastAccessedTime = DateTime.Now;
                userAccessIdentity.Role = userRole;
                singleton.AddCredential(userAccessIdentity);

            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogError(ex);
            }
            // The token is returned even if storing it failed, so it may not verify later.
            return accessToken;
        }


        /// <summary>
        /// Verify the incoming web request for valid user 
        /// </summary>
        /// <param name="request"></param>
        /// <returns>string: user name of the token, or empty</returns>
        public static string VerifyToken(System.ServiceModel.Web.IncomingWebRequestContext request)
        {
            string accessToken = string.Empty;
            string fetchUser = string.Empty;
            if (request.Headers["AccessToken"] != null)
            {
                accessToken = request.Headers["AccessToken"].ToString();
                try
                {
                    fetchUser = Singleton.Instance.IsExistsUserCredential(accessToken);
                }
                catch (Exception ex)
                {
                    ApplicationLogger.Instance.LogError(ex);
                }
            }
            return fetchUser;
        }

        /// <summary>
        /// Get the AccessToken 
        /// </summary>
        /// <param name="request"></param>
        /// <returns>string: accessToken</returns>
        public static string GetAccessToken(System.ServiceModel.Web.IncomingWebRequestContext request)
        {
            var accessToken = string.Empty;
            if (request.Headers["AccessToken"] != null)
            {
                accessToken = request.Headers["AccessToken"].ToString();
            }
            return accessToken;
        }

        /// <summary>
        /// Remove accessToken from the existing list, if it exists
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static bool RemoveToken(System.ServiceModel.Web.IncomingWebRequestContext request)
        {
            string accessToken = string.Empty;
            bool isRemoved = false;
            // This reads "accessToken" while the other methods read "AccessToken". WCF header
            // lookup ignores case, so both names reach the same header.
            if (request.Headers["accessToken"] != null)
            {
                accessToken = request.Headers["accessToken"].ToString();
                try
                {
                    isRemoved = Singleton.Instance.RemoveUserCredential(accessToken);
                }
                catch (Exception ex)
                {
                    ApplicationLogger.Instance.LogError(ex);
                }
            }
            return isRemoved;
        }

        /// <summary>Creates the forgot password token for the user. </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="userRole">The user Role.</param>
        public static string CreateForgotToken(string userName, string userRole)
        {
            var accessToken = Guid.NewGuid().ToString();
            try
            {
                //service instance
                var singleton = Singleton.Instance;

                //Remove token
                singleton.RemoveAllForgetUserToken();

                //Add access token
                UserAccessCredential userAccessIdentity = new UserAccessCredential();
                userAccessIdentity.UserName = userName;
                userAccessIdentity.AccessToken = accessToken;
                userAccessIdentity.LastAccessedTime = DateTime.Now;
                userAccessIdentity.Role = userRole;
                singleton.AddFogotCredential(userAccessIdentity);

            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogError(ex);
            }
            return accessToken;
        }

        /// <summary>
        /// Verify the incoming web request for valid user 
        /// </summary>
        /// <param name="request"></param>
        /// <returns>string: user name of the token, or empty</returns>
        public static string VerifyForgotToken(System.ServiceModel.Web.IncomingWebRequestContext request)
        {
            string accessToken = string.Empty;
            string fetchUser = string.Empty;
            if (request.Headers["AccessToken"] != null)
            {
                accessToken = request.Headers["AccessToken"].ToString();
                try
                {
                    fetchUser = Singleton.Instance.IsExistsForgotUserCredential(accessToken);
                }
                catch (Exception ex)
                {
                    ApplicationLogger.Instance.LogError(ex);
                }
            }
            return fetchUser;
        }

        /// <summary>
        /// Remove accessToken from the existing list, if it exists
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static bool RemoveForgotToken(System.ServiceModel.Web.IncomingWebRequestContext request)
        {
            string accessToken = string.Empty;
            bool isRemoved = false;
            if (request.Headers["AccessToken"] != null)
            {
                accessToken = request.Headers["AccessToken"].ToString();
                try
                {
                    isRemoved = Singleton.Instance.RemoveForgotUserCredential(accessToken);
                }
                catch (Exception ex)
                {
                    ApplicationLogger.Instance.LogError(ex);
                }
            }
            return isRemoved;
        }

        /// <summary>
        /// Verify the incoming web request for valid accessToken
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns>string: user name of the token, or empty</returns>
        public static string VerifyToken(string accessToken)
        {
            string fetchUser = string.Empty;
            // A null or empty token returns empty without a lookup.
            if (!string.IsNullOrEmpty(accessToken))
            {
                try
                {
                    fetchUser = Singleton.Instance.IsExistsUserCredential(accessToken);
                }
                catch (Exception ex)
                {
                    ApplicationLogger.Instance.LogError(ex);
                }
            }
            return fetchUser;
        }

        /// <summary>
        /// Get the user details from cached user creds if it present.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        public static UserAccessCredential GetUserCredential(string accessToken)
        {
            return Singleton.Instance.GetUserCredential(accessToken);
        }

        /// <summary>
        /// Get the user details From access token
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static string GetUserRole(System.ServiceModel.Web.IncomingWebRequestContext request)
        {
            string accessToken = string.Empty;
            string userRole = string.Empty;
            if (request.Headers["AccessToken"] != null)
            {
                accessToken = request.Headers["AccessToken"].ToString();
                try
                {
                    userRole = Singleton.Instance.GetUserRole(accessToken);
                }
                catch (Exception ex)
                {
                    ApplicationLogger.Instance.LogError(ex);
                }
            }
            return userRole;
        }

        /// <summary>
        /// Check user is change or not during login.
        /// </summary>
        /// <param name="principleUser">The principle user.</param>
        /// <param name="incomingUser">The incoming user.</param>
        /// <returns></returns>
        public static bool IsUserForged(string principleUser, string incomingUser)
        {
            bool isForged = true;
            // incomingUser is trimmed but principleUser is not, and the comparison is
            // case-sensitive. A null incomingUser throws.
            if (principleUser == incomingUser.Trim())
            {
                return isForged = false;
            }
            return isForged;
        }
    }
}
