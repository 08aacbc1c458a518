/*
 * Builds one NavigationItemModel. It fetches tags for the given areas, looks up localized display
 * text, and copies the remaining arguments onto the model.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers
{
    public static class NavigationItemHelper
    {
        /// <summary>
        /// resourceKey is a resource key, not display text; applicationAreas is passed straight to
        /// getTagsAsync, including when left null.
        /// </summary>
        public static async Task<NavigationItemModel> CreateNavigationItemModelAsync(ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync, ApplicationArea applicationArea, CultureInfo cultureInfo, string resourceKey, string url, string iconName = "", string projectName = "", string controllerName = "", IList<NavigationItemModel> children = null, int? sortOrder = null, string onClickEvent = null, ApplicationArea[] applicationAreas = null, bool isParent = false)
        {
            // Tags are fetched before the name, and the two awaits run in sequence. If
            // getTagsAsync throws, the resource lookup never happens.
            var tags = await getTagsAsync(applicationAreas);
            var description = await languageService.GetResourceByNameAsync(resourceKey, cultureInfo);
            // iconName becomes GlyphName, projectName becomes GlyphSet and controllerName becomes
            // ClassName. Children and the other optional values are assigned as given, so any left
            // out keep their defaults: null, empty string or false.
            return new NavigationItemModel
            {
                ApplicationArea = applicationArea,
                Name = description,
                Url = url,
                GlyphName = iconName,
                GlyphSet = projectName,
                ClassName = controllerName,
                Children = children,
                Tags = tags,
                SortOrder = sortOrder,
                OnClickEvent = onClickEvent,
                IsParent = isParent
            };
        }
    }
}
