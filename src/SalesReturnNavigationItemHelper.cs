/*
 * Builds the sales and returns menu entries, one for each permission check that passes, each made
 * by an awaited NavigationItemHelper.CreateNavigationItemModelAsync call and appended in the order
 * of the checks. Every entry passes SalesAndReturns both as its area and as its only
 * applicationAreas value, along with the "sales" argument and a path appended to oldWebsiteUrl.
 * Unlike the reporting items, nothing is added unconditionally, so a user with none of these flags
 * gets an empty list.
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
    public static class SalesReturnNavigationItemHelper
    {
        public static async Task<IList<NavigationItemModel>> GetSalesReturnItems(UserPermissionModel userPermissions,
            CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService,
            Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            // Returned as is; when no check below passes it stays empty rather than null.
            IList<NavigationItemModel> salesReturnChildren = new List<NavigationItemModel>();
            NavigationItemModel item;

            // Each check is independent; for example, HasOrdersAccess and HasPriceSheetAccess
            // alone yield two entries, orders then price sheets.
            if (userPermissions.HasOrdersAccess)
            {
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.SalesAndReturns, cultureInfo,
                    "page.shared.nav.salesAndReturns.order.orderLabel", $"{oldWebsiteUrl}Order/Index", "icon-sales-orders",
                    "mp", "sales", applicationAreas: new[] { ApplicationArea.SalesAndReturns });
                salesReturnChildren.Add(item);
            }

            if (userPermissions.HasProductsAccess)
            {
                // Products and categories use separate flags, so the categories entry can appear
                // without the products entry.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.SalesAndReturns, cultureInfo,
                    "page.shared.nav.salesAndReturns.product.productLabel", $"{oldWebsiteUrl}Product/Index",
                    "icon-sales-products", "mp", "sales", applicationAreas: new[] { ApplicationArea.SalesAndReturns });
                salesReturnChildren.Add(item);
            }

            if (userPermissions.HasCategoriesAccess)
            {
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.SalesAndReturns, cultureInfo,
                    "page.shared.nav.salesAndReturns.product.categoryLabel",
                    $"{oldWebsiteUrl}ProductCategory/Index", "icon-sales-products-categories", "mp",
                    "sales", applicationAreas: new[] { ApplicationArea.SalesAndReturns });
                salesReturnChildren.Add(item);
            }

            // The only entry that needs two flags: the vendor module must be enabled and the user
            // must be able to read vendors, and either one being false skips it.
            if (userPermissions.IsProductVendorModuleEnabled && userPermissions.CanReadVendors)
            {
                // Uses the icon-CRM-site class instead of an icon-sales-* one.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.SalesAndReturns, cultureInfo,
                    "page.shared.nav.salesAndReturns.vendor.vendorLabel", $"{oldWebsiteUrl}Vendor/Index",
                    "icon-CRM-site", "mp", "sales", applicationAreas: new[] { ApplicationArea.SalesAndReturns });
                salesReturnChildren.Add(item);
            }

            if (userPermissions.HasPriceSheetAccess)
            {
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.SalesAndReturns, cultureInfo,
                    "page.shared.nav.salesAndReturns.pricesheetLabel", $"{oldWebsiteUrl}Pricesheet/Index",
                    "icon-sales-price-sheets", "mp", "sales", applicationAreas: new[] { ApplicationArea.SalesAndReturns });
                salesReturnChildren.Add(item);
            }

            if (userPermissions.HasOrderFormAccess)
            {
                // No call in this file passes sortOrder, so every entry keeps whatever default the
                // creation method applies.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.SalesAndReturns, cultureInfo,
                    "page.shared.nav.salesAndReturns.order.formLabel",
                    $"{oldWebsiteUrl}OrderForm/Index", "icon-sales-order-forms", "mp", "sales",
                    applicationAreas: new[] { ApplicationArea.SalesAndReturns });
                salesReturnChildren.Add(item);
            }

            // The order matches the order of the checks above.
            return salesReturnChildren;
        }
    }
}
