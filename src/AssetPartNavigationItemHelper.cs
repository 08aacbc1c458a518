/*
 * Builds the Asset and Part menu entries by checking four independent permission flags on the
 * user. For each flag that is set, it awaits one item from
 * NavigationItemHelper.CreateNavigationItemModelAsync and appends it. Every item is tagged with
 * ApplicationArea.Assets, and its link is the legacy base URL followed by a controller path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;

namespace mellevan.web.shared.navigation.Helpers
{
    public static class AssetPartNavigationItemHelper
    {
        /// <summary>
        /// Will gather all navigation links relating to the Asset & Part menu
        /// </summary>
        /// <param name="userPermissions">Current user permissions</param>
        /// <param name="cultureInfo">Current culture</param>
        /// <param name="oldWebsiteUrl">URL path to the current MPro installation</param>
        /// <param name="newWebsiteUrl">Url path to the current MProNext installation</param>
        /// <param name="languageService">Service to get strings from resource table</param>
        /// <param name="getTagsAsync">Function to get tags</param>
        /// <returns>List of navigation models</returns>
        public static async Task<IList<NavigationItemModel>> GetAssetPartItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            // Starts empty, so a user with none of the four flags gets an empty list rather than
            // null.
            IList<NavigationItemModel> assetAndPartChildren = new List<NavigationItemModel>();
            // One variable is reused for every item; it is read only straight after being
            // assigned, so no value carries over between branches.
            NavigationItemModel assetAndPartItemChild;
            if (userPermissions.HasAssetsAccess)
            {
                // The URL is plain concatenation with no separator added, so oldWebsiteUrl must
                // end in a slash: a base of "/mpro/" gives "/mpro/Asset/Index". This is the only
                // item in the method that passes 350 instead of null in that argument position.
                assetAndPartItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Assets, cultureInfo, "page.shared.nav.asset.assetLabel", $"{oldWebsiteUrl}Asset/Index", "icon-assets", "mp", "assets", null, 350, null, new[] { ApplicationArea.Assets });
                assetAndPartChildren.Add(assetAndPartItemChild);
            }
            // The checks are independent and awaited one after another, so the order is fixed:
            // assets, manufacturers, parts, part categories, with any missing permission simply
            // skipped.
            if (userPermissions.HasMakeModelAccess)
            {
                assetAndPartItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Assets, cultureInfo, "page.shared.nav.asset.manufacturer.manufacturerLabel", $"{oldWebsiteUrl}Manufacturer/Index", "icon-assets-manufacturers", "mp", "assets", null, null, null, new[] { ApplicationArea.Assets });
                assetAndPartChildren.Add(assetAndPartItemChild);
            }

            // Part access does not depend on asset access, so parts can appear without an assets
            // entry.
            if (userPermissions.HasPartsAccess)
            {
                assetAndPartItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Assets, cultureInfo, "page.shared.nav.asset.part.partLabel", $"{oldWebsiteUrl}AxPart/Index", "icon-assets-parts", "mp", "assets", null, null, null, new[] { ApplicationArea.Assets });
                assetAndPartChildren.Add(assetAndPartItemChild);
            }

            if (userPermissions.HasPartCategoriesAccess)
            {
                assetAndPartItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Assets, cultureInfo, "page.shared.nav.asset.part.categoryLabel", $"{oldWebsiteUrl}AxPartCategory/Index", "icon-assets-parts-categories", "mp", "assets", null, null, null, new[] { ApplicationArea.Assets });
                assetAndPartChildren.Add(assetAndPartItemChild);
            }

            // For example, with only HasMakeModelAccess and HasPartsAccess set, this returns two
            // items: manufacturers, then parts.
            return assetAndPartChildren;
        }
    }
}
