/*
 * Declares the menu operations: reading a user's permissions, building the user and configuration
 * sections from a permission model, filtering and flattening them by a search query, turning areas
 * into tag texts, and finding an area's parent section. The overloads that take a config and
 * identity, or a web user id, first obtain a permission model; the others take one ready-made.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.permissions.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Claims;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.services.interfaces
{
    /// <summary>
    /// Builds, flattens and searches the menu that a web user sees.
    /// </summary>
    public interface INavigationService
    {
        Task<UserPermissionModel> GetUserPermissionsAsync(UserPermissionConfig permissionConfig, ClaimsIdentity claimsIdentity);

        Task<UserPermissionModel> GetUserPermissionsAsync(Guid webUserId);

        /// <summary>
        /// The tests show this overload asks the permission service for the model with the given
        /// config and identity, then builds the menu from it.
        /// </summary>
        Task<IList<NavigationItemModel>> GetNavigationItemsBySearchQueryAsync(CultureInfo cultureInfo, UserPermissionConfig userPermissionConfig, string searchQuery, string oldWebsiteUrl, string newWebsiteUrl, ClaimsIdentity claimsIdentity = null, bool flattenList = false, bool getUserNavigationItems = true, bool getConfigurationNavigationItems = true, bool getParentNavigationItems = true);

        /// <summary>
        /// With flattenList, every item comes back in one list with null Children.
        /// getParentNavigationItems then also keeps the section items, whose Url is empty.
        /// </summary>
        Task<IList<NavigationItemModel>> GetNavigationItemsBySearchQueryAsync(UserPermissionModel userPermissions, CultureInfo cultureInfo, string searchQuery, string oldWebsiteUrl, string newWebsiteUrl, bool flattenList = false, bool getUserNavigationItems = true, bool getConfigurationNavigationItems = true, bool getParentNavigationItems = true);

        /// <summary>
        /// The tests expect ArgumentNullException, named after the parameter, when userPermissions,
        /// oldWebsiteUrl or newWebsiteUrl is null; the same holds for the configuration builder
        /// below.
        /// </summary>
        Task<IList<NavigationItemModel>> GetUserNavigationItemsByApplicationAndRelativePathAsync(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl);

        Task<IList<NavigationItemModel>> GetConfigurationNavigationItemsByApplicationAndRelativePathAsync(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl);

        Task<string> GetTagAsync(ApplicationArea applicationArea);

        /// <summary>
        /// Order and duplicates are kept, and a null array gives null.
        /// </summary>
        Task<IList<string>> GetTagsAsync(params ApplicationArea[] applicationAreas);

        /// <summary>
        /// True only when each space-separated word of the query appears, ignoring case, in the
        /// name or in a tag. The words may be split between the two.
        /// </summary>
        bool MatchesSearchQuery(string searchQuery, NavigationItemModel navigationItemModel);

        /// <summary>
        /// Gives the first section in list order that belongs to the area and has entries. A
        /// section with an empty Children list is passed over.
        /// </summary>
        Task<NavigationItemModel> GetParentNavigationItemModelAsync(ApplicationArea applicationArea, IList<NavigationItemModel> navigationItemModels);

        Task<bool> HasParentNavigationItemModelAsync(ApplicationArea applicationArea, IList<NavigationItemModel> navigationItemModels);
    }
}
