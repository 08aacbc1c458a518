/*
 * Builds the Invoicing menu entries as four fixed items, each awaited from
 * NavigationItemHelper.CreateNavigationItemModelAsync with ApplicationArea.Invoicing and appended
 * in turn. Unlike the Asset and CRM helpers, nothing here reads userPermissions, so every call
 * returns the same four entries. The method itself does not filter anything by user.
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
    public static class InvoiceNavigationItemHelper
    {
        /// <summary>
        /// Will gather all navigation links relating to the Invoice menu
        /// </summary>
        /// <param name="userPermissions">Current user permissions</param>
        /// <param name="cultureInfo">Current culture</param>
        /// <param name="oldWebsiteUrl">URL path to the current MPro installation</param>
        /// <param name="newWebsiteUrl">Url path to the current MProNext installation</param>
        /// <param name="languageService">Service to get strings from resource table</param>
        /// <param name="getTagsAsync">Function to get tags</param>
        /// <returns>List of navigation models</returns>
        public static async Task<IList<NavigationItemModel>> GetInvoiceItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            // The list is never empty on return, because all four calls always run: ready to
            // invoice, search, line types, status, in that order.
            IList<NavigationItemModel> invoicingChildren = new List<NavigationItemModel>();
            // Declared and assigned at once because the first item is unconditional; the later
            // items reuse the same variable.
            NavigationItemModel invoicingItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Invoicing, cultureInfo, "page.shared.nav.invoicing.readyToInvoiceLabel", $"{oldWebsiteUrl}Invoice/ReadyForInvoice", "icon-invoicing-ready-to-invoice", "mp", "invoicing", null, null, null, new[] { ApplicationArea.Invoicing });
            invoicingChildren.Add(invoicingItemChild);

            // Each call is awaited before the next one starts, so an exception in any of them
            // faults the returned task and no partial list is handed back.
            invoicingItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Invoicing, cultureInfo, "page.shared.nav.invoicing.searchLabel", $"{oldWebsiteUrl}Invoice/Index", "icon-invoicing-search", "mp", "invoicing", null, null, null, new[] { ApplicationArea.Invoicing });
            invoicingChildren.Add(invoicingItemChild);

            // As with the other items, the path is appended directly to oldWebsiteUrl, so the base
            // must end in a slash.
            invoicingItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Invoicing, cultureInfo, "page.shared.nav.invoicing.lineTypeLabel", $"{oldWebsiteUrl}InvoiceLineTypes/Index", "icon-invoicing-line-types", "mp", "invoicing", null, null, null, new[] { ApplicationArea.Invoicing });
            invoicingChildren.Add(invoicingItemChild);

            invoicingItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Invoicing, cultureInfo, "page.shared.nav.invoicing.statusLabel", $"{oldWebsiteUrl}InvoiceStatus/Index", "icon-invoicing-status", "mp", "invoicing", null, null, null, new[] { ApplicationArea.Invoicing });
            invoicingChildren.Add(invoicingItemChild);
            // Each call builds a new list, so a caller can add to the result without affecting
            // what later calls return.
            return invoicingChildren;
        }
    }
}
