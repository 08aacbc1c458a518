/*
 * Builds the fixed child entries of the form configuration menu: seven items, each created by
 * awaiting NavigationItemHelper.CreateNavigationItemModelAsync under the FormConfig area and
 * pointing at a page under oldWebsiteUrl. No entry here depends on userPermissions, so every
 * caller gets the same seven items in the same order. Each entry carries an icon class and the
 * code "mp", and the calls run one at a time.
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
    public static class FormConfigItemHelper
    {
        /// <summary>
        /// The result order, which is the menu order, is form, grid, lookup, online query, lookup
        /// info data, question type, and notes and next steps. If any awaited creation throws, the
        /// exception surfaces from this method and the partly built list is discarded.
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetFormConfigItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> formConfigurationChildren = new List<NavigationItemModel>();
            // One array instance is shared by all seven calls as their application areas argument.
            ApplicationArea[] defaultApplicationAreas = new[] { ApplicationArea.FormConfig };


            // The URL is oldWebsiteUrl plus "QxForm/Index" by plain concatenation, so a base of
            // "/app/" yields "/app/QxForm/Index". A base without a trailing separator would run
            // into the path.
            formConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.FormConfig,
                     cultureInfo,
                     "page.shared.nav.form.config.formLabel",
                     oldWebsiteUrl + "QxForm/Index",
                     "icon-config-flows",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            formConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.FormConfig,
                     cultureInfo,
                     "page.shared.nav.form.config.gridLabel",
                     oldWebsiteUrl + "Grid/Index",
                     "icon-config-grids",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            // Lookup and lookup info data share the "icon-config-lookups" icon, and form and notes
            // share "icon-config-flows", so the icon alone does not identify an entry.
            formConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.FormConfig,
                     cultureInfo,
                     "page.shared.nav.form.config.qxLookup.lookupLabel",
                     oldWebsiteUrl + "Lookup/Index",
                     "icon-config-lookups",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            formConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.FormConfig,
                     cultureInfo,
                     "page.shared.nav.form.config.onlineQueryLabel",
                     oldWebsiteUrl + "OnlineQuery/Index",
                     "icon-config-online-queries",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            formConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.FormConfig,
                     cultureInfo,
                     "page.shared.nav.form.config.qxLookup.infoDataLabel",
                     oldWebsiteUrl + "qxLookupInfoData/Index",
                     "icon-config-lookups",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            formConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.FormConfig,
                     cultureInfo,
                     "page.shared.nav.form.config.questionTypeLabel",
                     oldWebsiteUrl + "QuestionType/Index",
                     "icon-config-question-types",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            // Added last, so this entry always ends the list.
            formConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.FormConfig,
                     cultureInfo,
                     "page.shared.nav.form.config.notesAndNextStepLabel",
                     oldWebsiteUrl + "NotesNextStepsConfig/Index",
                     "icon-config-flows",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            // A new list is returned on each call.
            return formConfigurationChildren;
        }
    }
}
