/*
 * Builds the quote configuration list: five entries for statuses, types, areas, categories and
 * issues, always in that order. There is no permission check, so userPermissions is never read.
 * Each entry is made by awaiting NavigationItemHelper.CreateNavigationItemModelAsync under
 * ApplicationArea.Quote, with a Quote-prefixed route appended to oldWebsiteUrl, and is added to
 * one list.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    public static class QuoteConfigItemHelper
    {

        public static async Task<IList<NavigationItemModel>> GetQuoteConfigItems(UserPermissionModel userPermissions, System.Globalization.CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {

            IList<NavigationItemModel> quoteConfigurationChildren = new List<NavigationItemModel>();
            // Shared by all five calls. Every entry also uses the same icon-config-quotes class,
            // so the entries differ only in key and route.
            ApplicationArea[] applicationAreas = new ApplicationArea[] { ApplicationArea.Quote };

            // Statuses
            NavigationItemModel quoteConfigurationStatus = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Quote, cultureInfo, "page.shared.nav.quote.config.statusLabel", oldWebsiteUrl + "QuoteStatus/Index", "icon-config-quotes", "mp", "config", null, null, null, applicationAreas);
            // Calls are awaited one at a time, so statuses is built and added before types starts.
            // An exception from any call stops the method, and the partly filled list is never
            // returned.
            quoteConfigurationChildren.Add(quoteConfigurationStatus);

            // Types
            NavigationItemModel quoteConfigurationType = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Quote, cultureInfo, "page.shared.nav.quote.config.typeLabel", oldWebsiteUrl + "QuoteType/Index", "icon-config-quotes", "mp", "config", null, null, null, applicationAreas);
            quoteConfigurationChildren.Add(quoteConfigurationType);

            // Areas
            NavigationItemModel quoteConfigurationArea = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Quote, cultureInfo, "page.shared.nav.quote.config.areaLabel", oldWebsiteUrl + "QuoteArea/Index", "icon-config-quotes", "mp", "config", null, null, null, applicationAreas);
            quoteConfigurationChildren.Add(quoteConfigurationArea);

            // Category
            NavigationItemModel quoteConfigurationCategory = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Quote, cultureInfo, "page.shared.nav.quote.config.categoryLabel", oldWebsiteUrl + "QuoteCategory/Index", "icon-config-quotes", "mp", "config", null, null, null, applicationAreas);
            quoteConfigurationChildren.Add(quoteConfigurationCategory);

            // Issues
            NavigationItemModel quoteConfigurationIssue = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Quote, cultureInfo, "page.shared.nav.quote.config.issueLabel", oldWebsiteUrl + "QuoteIssue/Index", "icon-config-quotes", "mp", "config", null, null, null, applicationAreas);
            // Issues is the fifth and last entry, so a completed call always returns a list with a
            // count of 5.
            quoteConfigurationChildren.Add(quoteConfigurationIssue);

            // Return
            return quoteConfigurationChildren;

        }

    }
}
