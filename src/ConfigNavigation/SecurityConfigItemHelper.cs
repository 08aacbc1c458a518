/*
 * Builds the security configuration list with two password policy entries, mobile users first and
 * web users second. Every caller gets both, because no permission flag is read. Both are awaited
 * in turn through NavigationItemHelper.CreateNavigationItemModelAsync under
 * ApplicationArea.Security.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    public static class SecurityConfigItemHelper
    {

        public static async Task<IList<NavigationItemModel>> GetSecurityConfigItems(UserPermissionModel userPermissions, System.Globalization.CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {

            IList<NavigationItemModel> securityConfigurationChildren = new List<NavigationItemModel>();
            // One array is passed to both calls, matching the ApplicationArea.Security area
            // argument.
            ApplicationArea[] applicationAreas = new ApplicationArea[] { ApplicationArea.Security };

            // Mobile Users Password Policy.
            NavigationItemModel securityConfigurationPdaUserPasswordPolicy = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Security, cultureInfo, "page.shared.nav.security.config.mobilePasswordPolicyLabel", oldWebsiteUrl + "PdaUserPwPolicy/Index", "icon-mobile-password-policy", "mp", "config", null, null, null, applicationAreas);
            // The mobile entry links to the PdaUserPwPolicy route and is added first, so it always
            // sits at index 0.
            securityConfigurationChildren.Add(securityConfigurationPdaUserPasswordPolicy);


            // Web Users Password Policy.
            NavigationItemModel securityConfigurationWebUserPasswordPolicy = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Security, cultureInfo, "page.shared.nav.security.config.webPasswordPolicyLabel", oldWebsiteUrl + "WebUserPWPolicy/Index", "icon-web-password-policy", "mp", "config", null, null, null, applicationAreas);
            // The web entry sits at index 1, so a completed call always returns a list with a
            // count of 2.
            securityConfigurationChildren.Add(securityConfigurationWebUserPasswordPolicy);

            // Return
            return securityConfigurationChildren;

        }

    }
}
