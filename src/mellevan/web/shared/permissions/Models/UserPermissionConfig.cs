namespace mellevan.web.shared.permissions.Models
{
    /// <summary>
    /// Settings that the web application passes through to IUserPermissionService when it asks
    /// for a user's permissions.
    /// </summary>
    public class UserPermissionConfig
    {
    }
}
