/*
 * Builds the quote navigation list. It always contains one entry linking to the old site's quote
 * index page, added without any permission check.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;

namespace mellevan.web.shared.navigation.Helpers
{
    public static class QuoteNavigationItemHelper
    {
        public static async Task<IList<NavigationItemModel>> GetQuoteItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> quoteChildren = new List<NavigationItemModel>();

            // "quotes", "mp" and "quotes" fill GlyphName, GlyphSet and ClassName in that order.
            // Tags are requested for the Quote area only, and SortOrder stays null.
            quoteChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                languageService,
                getTagsAsync,
                ApplicationArea.Quote,
                cultureInfo,
                "page.shared.nav.quote.quoteLabel",
                $"{oldWebsiteUrl}Quote/Index",
                "quotes",
                "mp",
                "quotes",
                applicationAreas: new[] { ApplicationArea.Quote }));

            return quoteChildren;
        }
    }
}
