/*
 * Decides whether the caller's role may send a message class by reading the role from the request
 * and testing the class name against that role's list in Roles.cs.
 */
using com.honeywell.usp.Fog.CommonLibrary.Authentication;
using com.honeywell.usp.message.operations.communication.prisaren;
using com.honeywell.usp.message.operations.database;
using com.honeywell.usp.message.operations.deviceupload;
using com.honeywell.usp.message.operations.devicemanagement;
using com.honeywell.usp.message.operations.systemsettings;
using com.honeywell.usp.message.operations.user;
using System;
using System.ServiceModel.Web;
using com.honeywell.usp.message.models.device.generic;

namespace com.honeywell.usp.Fog.CommonLibrary.RolesAndPermission
{
    public partial class RolePermissionMapping
    {
        public static bool RolePermissionCheck(string messageClass, IncomingWebRequestContext request)
        {
            var userRole = Authentication.Authentication.GetUserRole(request);
            // Stays false for Worker or any unrecognised role, because no branch matches them.
            var isAllow = false;
            if (userRole == Roles.Administrator)
            {
                // Contains needs an exact, case-sensitive match. For example, "GetUser" passes for
                // all three roles, while "getuser" passes for none.
                if (rolePermissionAdministrator.permissions.Contains(messageClass))
                {
                    isAllow = true;
                }
            }
            else if (userRole == Roles.AdvancedUser)
            {
                if (rolePermissionAdvancedUser.permissions.Contains(messageClass))
                {
                    isAllow = true;
                }
            }
            else if (userRole == Roles.StandardUser)
            {
                if (rolePermissionStandardUser.permissions.Contains(messageClass))
                {
                    isAllow = true;
                }
            }
            return isAllow;
        }
    }
}
