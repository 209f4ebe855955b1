/*
 * Checks the Permission call served by the RequestHost fixture shared by the Sessions collection.
 * A token created for a user and role gets True or False for each permission name, and a missing
 * or unknown token is denied. Role names must match exactly, so AdvancedUser without a space and
 * an unknown role get nothing.
 */
using com.honeywell.usp.Fog.CommonLibrary.RolesAndPermission;
using Xunit;
using LibraryAuthentication = com.honeywell.usp.Fog.CommonLibrary.Authentication.Authentication;

namespace CommonLibrary.Tests
{
    [Collection("Sessions")]
    public class PermissionTests
    {
        readonly RequestHost host;

        public PermissionTests(RequestHost host)
        {
            this.host = host;
        }

        [Theory]
        [InlineData("Administrator", "True", "True")]
        [InlineData("Advanced User", "False", "True")]
        [InlineData("Standard User", "False", "True")]
        [InlineData("Worker", "False", "False")]
        [InlineData("AdvancedUser", "False", "False")]
        public void EachRoleGetsItsOwnList(string role, string addUser, string getDeviceList)
        {
            var token = LibraryAuthentication.CreateToken("alice", role);

            // Call returns the answer as the text True or False.
            Assert.Equal(addUser, host.Call("Permission", token, Permission.AddUser));
            Assert.Equal(getDeviceList, host.Call("Permission", token, Permission.GetDeviceList));
        }

        [Fact]
        public void RequestWithoutAKnownTokenIsDenied()
        {
            LibraryAuthentication.CreateToken("alice", Roles.Administrator);

            // The token created above is never sent, so null and an unknown value are both
            // refused.
            Assert.Equal("False", host.Call("Permission", null, Permission.GetDeviceList));
            Assert.Equal("False", host.Call("Permission", "unknown", Permission.GetDeviceList));
            // The permission constant is its own name as a string.
            Assert.Equal("GetDeviceList", Permission.GetDeviceList);
        }
    }
}
