/*
 * Builds the two child entries of the invoicing configuration menu, each created by awaiting
 * NavigationItemHelper.CreateNavigationItemModelAsync under the InvoicingConfig area, with a page
 * path appended to oldWebsiteUrl. No entry depends on userPermissions, so the result is always
 * line types followed by statuses.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.resources.Services.Interfaces;
using mellevan.web.shared.navigation.models;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    public static class InvoiceConfigItemHelper
    {
        public static async Task<IList<NavigationItemModel>> GetInvoiceConfigItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> invoiceConfigurationChildren = new List<NavigationItemModel>();
            // Unlike the other configuration helpers, each call here gets its own new one-element
            // application areas array rather than a shared one.
            invoiceConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                            ApplicationArea.InvoicingConfig,
                            cultureInfo,
                            "page.shared.nav.invoicing.lineTypeLabel",
                            oldWebsiteUrl + "InvoiceLineTypes/Index",
                            "icon-invoicing-line-types",
                            "mp",
                            "config",
                            children: null,
                            sortOrder: null,
                            onClickEvent: null,
                            applicationAreas: new[] { ApplicationArea.InvoicingConfig },
                            isParent: false));
            // The status page URL is oldWebsiteUrl plus "InvoiceStatus/Index", so the base must
            // end with a separator. If this second await throws, the first item is lost too.
            invoiceConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                             ApplicationArea.InvoicingConfig,
                             cultureInfo,
                             "page.shared.nav.invoicing.statusLabel",
                             oldWebsiteUrl + "InvoiceStatus/Index",
                             "icon-invoicing-status",
                             "mp",
                             "config",
                             children: null,
                             sortOrder: null,
                             onClickEvent: null,
                             applicationAreas: new[] { ApplicationArea.InvoicingConfig },
                             isParent: false));

            // The returned list holds exactly two items, in the order they were added.
            return invoiceConfigurationChildren;
        }
    }
}
