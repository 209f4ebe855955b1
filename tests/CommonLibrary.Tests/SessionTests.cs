/*
 * Exercises the library's session store both by direct calls and by HTTP requests through the
 * shared RequestHost. Tokens come from CreateToken or CreateForgotToken and are then checked with
 * VerifyToken, GetUserRole, RemoveToken and the forgot-password counterparts. An empty string or
 * "False" stands for "no session". The store keeps its state in Singleton across tests, so the
 * tests create the tokens they check instead of assuming an empty store. They expect a newer login
 * to displace the older one, and background timers to drop sessions whose LastAccessedTime is old
 * enough.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using com.honeywell.usp.Fog.CommonLibrary.Authentication;
using Xunit;
using LibraryAuthentication = com.honeywell.usp.Fog.CommonLibrary.Authentication.Authentication;

namespace CommonLibrary.Tests
{
    [Collection("Sessions")]
    public class SessionTests
    {
        readonly RequestHost host;

        /// <summary>
        /// xUnit injects the collection fixture, so all these tests share one host.
        /// </summary>
        public SessionTests(RequestHost host)
        {
            this.host = host;
        }

        [Fact]
        public void LoginTokenVerifiesToItsUserUntilRemoved()
        {
            var token = LibraryAuthentication.CreateToken("alice", "Administrator");

            Assert.Equal("alice", host.Call("VerifyToken", token));
            // Verifying through the overload that takes the token string must give the same user
            // as the request-based path.
            Assert.Equal("alice", LibraryAuthentication.VerifyToken(token));
            Assert.Equal(token, host.Call("GetAccessToken", token));
            Assert.Equal("Administrator", host.Call("GetUserRole", token));
            Assert.Equal("True", host.Call("RemoveToken", token));
            // After removal the token no longer verifies, and a second removal reports False, so
            // RemoveToken's result tells whether a session was found.
            Assert.Equal(string.Empty, host.Call("VerifyToken", token));
            Assert.Equal("False", host.Call("RemoveToken", token));
        }

        [Fact]
        public void NewerLoginDropsTheOlderToken()
        {
            var older = LibraryAuthentication.CreateToken("alice", "Administrator");
            var newer = LibraryAuthentication.CreateToken("bob", "Worker");

            // Once a second user logs in, the first token is expected to be gone from the store,
            // not just unverifiable.
            Assert.Equal(string.Empty, LibraryAuthentication.VerifyToken(older));
            Assert.Null(LibraryAuthentication.GetUserCredential(older));
            Assert.Equal("bob", LibraryAuthentication.GetUserCredential(newer).UserName);
        }

        [Fact]
        public void MissingHeaderOrEmptyTokenGivesNoUser()
        {
            LibraryAuthentication.CreateToken("alice", "Administrator");

            // With null no AccessToken header is sent, and each operation must answer "no user"
            // instead of failing.
            Assert.Equal(string.Empty, host.Call("VerifyToken", null));
            Assert.Equal(string.Empty, host.Call("GetUserRole", null));
            Assert.Equal(string.Empty, host.Call("GetAccessToken", null));
            Assert.Equal("False", host.Call("RemoveToken", null));
            // An empty token gives no user even though a session exists in the store.
            Assert.Equal(string.Empty, LibraryAuthentication.VerifyToken(string.Empty));
            // A well-formed token that was never issued also gives no user.
            Assert.Equal(string.Empty, host.Call("VerifyToken", Guid.NewGuid().ToString()));
        }

        [Fact]
        public void ExpiredSessionsAreRemovedByTheTimers()
        {
            var token = LibraryAuthentication.CreateToken("alice", "Administrator");
            var forgotToken = LibraryAuthentication.CreateForgotToken("carol", "Standard User");
            // Backdating the session by two minutes assumes the idle limit is shorter than that
            // and that the timer runs within the 2.5 second sleep.
            LibraryAuthentication.GetUserCredential(token).LastAccessedTime = DateTime.Now.AddMinutes(-2);

            Thread.Sleep(2500);

            Assert.Null(LibraryAuthentication.GetUserCredential(token));
            // The forgot-password session was not backdated, so it must survive the same timer
            // run.
            Assert.Equal("carol", host.Call("VerifyForgotToken", forgotToken));

            // Forgot-password sessions live in their own list, so they are backdated there
            // directly.
            Singleton.UserCredentialForgotList.Find(user => user.AccessToken == forgotToken).LastAccessedTime = DateTime.Now.AddMinutes(-2);
            Thread.Sleep(2500);

            Assert.Equal(string.Empty, host.Call("VerifyForgotToken", forgotToken));
        }

        [Fact]
        public void LoginsWhileSessionsAreRemovedLeaveAWholeList()
        {
            // A worker thread logs in repeatedly for one second. Meanwhile the main thread adds 50
            // credentials and removes them again, and any exception from these concurrent changes
            // is counted as a failure.
            var failures = 0;
            var until = DateTime.Now.AddSeconds(1);
            var logins = Task.Run(() =>
            {
                while (DateTime.Now < until)
                {
                    LibraryAuthentication.CreateToken("alice", "Administrator");
                }
            });
            while (DateTime.Now < until)
            {
                try
                {
                    for (var index = 0; index < 50; index++)
                    {
                        Singleton.Instance.AddCredential(new UserAccessCredential { UserName = "bob", AccessToken = "expired" });
                    }
                    // Removes by the token value that the 50 added entries share.
                    Singleton.Instance.RemoveUserCredential("expired");
                }
                catch (Exception)
                {
                    failures++;
                }
            }
            logins.Wait();

            Assert.Equal(0, failures);
            // A fresh login must still verify afterwards, which shows the list was not left
            // broken.
            Assert.Equal("alice", LibraryAuthentication.VerifyToken(LibraryAuthentication.CreateToken("alice", "Administrator")));
        }

        [Fact]
        public void ForgotPasswordTokenVerifiesUntilRemoved()
        {
            var token = LibraryAuthentication.CreateForgotToken("carol", "Standard User");

            Assert.Equal("carol", host.Call("VerifyForgotToken", token));
            // VerifyToken does not accept a forgot-password token, yet GetUserRole still finds its
            // role.
            Assert.Equal(string.Empty, host.Call("VerifyToken", token));
            Assert.Equal("Standard User", host.Call("GetUserRole", token));
            Assert.Equal("True", host.Call("RemoveForgotToken", token));
            Assert.Equal(string.Empty, host.Call("VerifyForgotToken", token));
            Assert.Equal(string.Empty, host.Call("GetUserRole", token));
        }

        [Fact]
        public void IsUserForgedComparesTheTrimmedIncomingName()
        {
            // Only the second argument is trimmed and the comparison keeps letter case. So a name
            // with surrounding spaces matches, a change of case does not, and a leading space on
            // the first argument makes otherwise equal strings differ.
            Assert.False(LibraryAuthentication.IsUserForged("alice", "  alice "));
            Assert.True(LibraryAuthentication.IsUserForged("alice", "Alice"));
            Assert.True(LibraryAuthentication.IsUserForged(" alice", " alice"));
        }
    }
}
