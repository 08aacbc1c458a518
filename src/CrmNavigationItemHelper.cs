/*
 * Builds the CRM menu entries for a user from permission flags, feature switches and installation
 * flags on UserPermissionModel. Each branch that matches awaits one
 * NavigationItemHelper.CreateNavigationItemModelAsync call and appends the result, so items appear
 * in the order the checks run. Several items sit behind more than one condition: locations also
 * need customer access, import needs both the feature switch and the permission, and service
 * credit needs the admin role plus a particular installation. All items carry ApplicationArea.CRM,
 * and the service credit item also adds Maintenance and WorkOrders.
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
    public static class CrmNavigationItemHelper
    {
        /// <summary>
        /// Will gather all navigation links relating to the CRM menu
        /// </summary>
        /// <param name="userPermissions">Current user permissions</param>
        /// <param name="cultureInfo">Current culture</param>
        /// <param name="oldWebsiteUrl">URL path to the current MPro installation</param>
        /// <param name="newWebsiteUrl">Url path to the current MProNext installation</param>
        /// <param name="languageService">Service to get strings from resource table</param>
        /// <param name="getTagsAsync">Function to get tags</param>
        /// <returns>List of navigation models</returns>
        public static async Task<IList<NavigationItemModel>> GetCrmItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            // Starts empty; a user who passes no check gets an empty list, not null.
            IList<NavigationItemModel> crmChildren = new List<NavigationItemModel>();

            NavigationItemModel crmItemChild;
            // Customer access adds two items together, customers and then sites; sites have no
            // separate flag here.
            if (userPermissions.HasCustomerAccess)
            {
                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.customer.customerLabel", $"{oldWebsiteUrl}Customer/Index", "icon-CRM-customer", "mp", "crm", null, 500, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);

                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.site.siteLabel", $"{oldWebsiteUrl}Site/Index", "icon-CRM-site", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);

                // Nested inside the customer check, so HasLocationAccess alone adds nothing:
                // locations and sub-locations appear only when customer access is also set.
                if (userPermissions.HasLocationAccess)
                {
                    crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.location.locationLabel", $"{oldWebsiteUrl}Location/Index", "icon-CRM-location", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                    crmChildren.Add(crmItemChild);

                    crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.subLocation.subLocationLabel", $"{oldWebsiteUrl}SubLocation/Index", "icon-CRM-sublocation", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                    crmChildren.Add(crmItemChild);
                }
            }

            // Region access always adds parent regions first and regions second, as a pair.
            if (userPermissions.HasRegionAccess)
            {
                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.region.parentRegionLabel", $"{oldWebsiteUrl}ParentRegion/Index", "icon-CRM-parent-regions", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);

                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.region.regionLabel", $"{oldWebsiteUrl}Region/Index", "icon-CRM-regions", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);
            }

            if (userPermissions.HasDepotAccess)
            {
                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.depotLabel", $"{oldWebsiteUrl}Depot/Index", "icon-CRM-depots", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);
            }

            // Both the installation-wide switch and the user permission must be true; if either is
            // false, the import entry and both summary entries are hidden.
            if (userPermissions.IsImportDataEnabled && userPermissions.HasImportAccess)
            {
                // Passes 150 in the argument slot where most items here pass null; both summary
                // entries below pass the same value.
                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.import.importLabel", $"{oldWebsiteUrl}Import/Index", "icon-CRM-import", "mp", "crm", null, 150, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);

                // Installations that match here get the generic import summary. Because of the
                // else-if, Evderen gets its own entry only when neither of these matches, so an
                // installation never shows both summaries.
                if (userPermissions.IsWelviTroInstallation || userPermissions.IsGaltatiaInstallation)
                {
                    crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.import.summaryLabel", $"{oldWebsiteUrl}Import/ImportSummary", "icon-CRM-importSummary", "mp", "crm", null, 150, null, new[] { ApplicationArea.CRM });
                    crmChildren.Add(crmItemChild);
                }
                else if (userPermissions.IsEvderenInstallation)
                {
                    // The enum value is interpolated with its default formatting, so the query
                    // string carries the member name, giving
                    // "Import/ImportSummary?SummaryType=EvderenJobs" after the base URL.
                    crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.customerSpecific.evderen.jobImportSummaryLabel", $"{oldWebsiteUrl}Import/ImportSummary?SummaryType={ImportSummaryType.EvderenJobs}", "icon-CRM-importSummary", "mp", "crm", null, 150, null, new[] { ApplicationArea.CRM });
                    crmChildren.Add(crmItemChild);
                }
            }

            // Like import, requests need the feature switch and the user permission together.
            if (userPermissions.IsRequestsEnabled && userPermissions.HasRequestsAccess)
            {
                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.request.requestLabel", $"{oldWebsiteUrl}Request/Index", "icon-account", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);
            }

            // HasCustomerAccess is checked again here rather than inside the first block, so
            // contacts land after requests in the list even though both blocks share the customer
            // condition.
            if (userPermissions.HasCustomerAccess && userPermissions.HasCrmContactsEnabled)
            {
                crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.contactLabel", $"{oldWebsiteUrl}CRMContact/Index", "icon-account", "mp", "crm", null, null, null, new[] { ApplicationArea.CRM });
                crmChildren.Add(crmItemChild);
            }

            // Admins on other installations get nothing from this block, and Elvonia or Galtatia
            // users outside the admin role get nothing either.
            if (userPermissions.UserIsInAdminRole)
            {
                if (userPermissions.IsElvoniaInstallation || userPermissions.IsGaltatiaInstallation)
                {
                    // The only item here that lists three areas in its last argument, and it
                    // points at ServiceCredit/CheckVoids rather than an Index page.
                    crmItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.CRM, cultureInfo, "page.shared.nav.crm.serviceCreditLabel", $"{oldWebsiteUrl}ServiceCredit/CheckVoids", "icon-reporting-custom-dashboard", "mp", "crm", null, 50, null, new[] { ApplicationArea.CRM, ApplicationArea.Maintenance, ApplicationArea.WorkOrders });
                    crmChildren.Add(crmItemChild);
                }
            }

            // For example, a user with customer and location access and nothing else gets four
            // items in order: customers, sites, locations, sub-locations.
            return crmChildren;
        }
    }
}
