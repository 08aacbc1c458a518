using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.permissions.Models;
using System;
using System.Security.Claims;
using System.Threading.Tasks;

namespace mellevan.web.shared.permissions.Services.Interfaces
{
    /// <summary>
    /// Gives the permissions of a web user. The web application that uses this library hands in
    /// its implementation.
    /// </summary>
    public interface IUserPermissionService
    {
        Task<UserPermissionModel> GetPermissionsAsync(UserPermissionConfig permissionConfig, ClaimsIdentity claimsIdentity);

        Task<UserPermissionModel> GetPermissionsAsync(Guid webUserId);
    }
}
