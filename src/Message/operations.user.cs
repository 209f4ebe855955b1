/*
 * Empty request types for user, role, session and security question operations. None declares a
 * member, so each instance carries only its type.
 */
namespace com.honeywell.usp.message.operations.user
{
    // Request messages that only Permission names; their class names are the permission strings.
    public class ActivateUser
    {
    }

    public class AddUser
    {
    }

    /// <summary>
    /// AddUserToRole and AddUserToRoles are two distinct types that differ only by the final s.
    /// </summary>
    public class AddUserToRole
    {
    }

    public class AddUserToRoles
    {
    }

    public class ChangePassword
    {
    }

    public class CheckUserSecurityQuestions
    {
    }

    public class CreateRole
    {
    }

    public class DeleteUser
    {
    }

    public class DeleteUserGroup
    {
    }

    public class ExtendSession
    {
    }

    public class GetAllRoles
    {
    }

    public class GetAllUserName
    {
    }

    public class GetAllWorker
    {
    }

    public class GetRolesForUser
    {
    }

    public class GetSecurityQuestions
    {
    }

    public class GetUser
    {
    }

    public class GetUserList
    {
    }

    public class GetUserSecurityQuestions
    {
    }

    public class IsUserExisted
    {
    }

    /// <summary>
    /// Login, Logout and ExtendSession hold no credentials or session data of their own.
    /// </summary>
    public class Login
    {
    }

    public class Logout
    {
    }

    /// <summary>
    /// The only removal counterpart to the role-adding types here; there is no singular
    /// RemoveUserFromRole type.
    /// </summary>
    public class RemoveUserFromRoles
    {
    }

    public class ResetPassword
    {
    }

    public class SetUserSecurityQuestions
    {
    }

    public class UnlockUser
    {
    }

    public class UpdateBasicUserProfile
    {
    }

    public class UpdateUser
    {
    }

    public class UpdateUserGroup
    {
    }
}
