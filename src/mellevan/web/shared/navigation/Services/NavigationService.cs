/*
 * Builds a user's navigation menu from their permission flags as a list of top-level sections,
 * each holding child entries. GetNavigationItemsBySearchQueryAsync is the main entry point. It
 * adds an optional password-reset section, then the user-area sections from
 * GetUserNavigationItemsByApplicationAndRelativePathAsync and the admin configuration sections
 * from GetConfigurationNavigationItemsByApplicationAndRelativePathAsync. It can then flatten, sort
 * or filter the result by search terms. A static per-area helper supplies each section's children,
 * and NavigationItemHelper.CreateNavigationItemModelAsync assembles each section. Helpers receive
 * GetTagsAsync as a delegate that reads localised area text cached on the instance, so each
 * builder method loads that text before calling any helper.
 */
namespace mellevan.web.shared.navigation.Services
{
	using mellevan.web.shared.enumerations;
	using mellevan.web.shared.models.Permissions;
	using mellevan.web.shared.navigation.Helpers;
	using mellevan.web.shared.navigation.models;
	using mellevan.web.shared.navigation.Helpers.ConfigNavigation;
	using mellevan.web.shared.navigation.services.interfaces;
	using mellevan.web.shared.permissions.Models;
	using mellevan.web.shared.permissions.Services.Interfaces;
	using mellevan.web.shared.resources.Services.Interfaces;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Security.Claims;
	using System.Threading.Tasks;

	/// <summary>
	/// The instance keeps two pieces of state across calls: the area text loaded by its first
	/// builder call and the permissions of its latest search.
	/// </summary>
	public class NavigationService : INavigationService
	{
		/// <summary>
		/// Set at the start of each GetNavigationItemsBySearchQueryAsync call and read for the rest
		/// of that call. The two builder methods use their own permissions parameter instead.
		/// </summary>
		private UserPermissionModel _userPermissions;

		private ILanguageService _languageService;
		private IUserPermissionService _userPermissionService;

		/// <summary>
		/// Maps each application area to its localised display text and stays null until a builder
		/// method fills it from the language service. GetTagAsync indexes it directly, so a tag
		/// lookup before it is filled throws a NullReferenceException.
		/// </summary>
		private Dictionary<ApplicationArea, string> _applicationAreaLocalisedText = null;

		/// <summary>
		/// No null check is made on the injected services, so a null argument only surfaces at its
		/// first use.
		/// </summary>
		public NavigationService(
			IUserPermissionService userPermissionService,
			ILanguageService languageService
		)
		{
			this._userPermissionService = userPermissionService;
			this._languageService = languageService;
		}

		/// <summary>
		/// Resolves permissions from a permission configuration and the caller's claims. The search
		/// overload that receives no ready-made permission model relies on this.
		/// </summary>
		public async Task<UserPermissionModel> GetUserPermissionsAsync(UserPermissionConfig permissionConfig, ClaimsIdentity claimsIdentity)
		{
			return await this._userPermissionService.GetPermissionsAsync(permissionConfig, claimsIdentity);
		}

		/// <summary>
		/// Resolves permissions for a single web user by id, without any claims.
		/// </summary>
		public async Task<UserPermissionModel> GetUserPermissionsAsync(Guid webUserId)
		{
			return await this._userPermissionService.GetPermissionsAsync(webUserId);
		}

		/// <summary>
		/// Looks up the permissions first, then delegates to the overload that takes a permission
		/// model for the build, flatten, sort and filter steps. The claims identity defaults to
		/// null and is passed on unchanged.
		/// </summary>
		public virtual async Task<IList<NavigationItemModel>> GetNavigationItemsBySearchQueryAsync(CultureInfo cultureInfo, UserPermissionConfig userPermissionConfig, string searchQuery, string oldWebsiteUrl, string newWebsiteUrl, ClaimsIdentity claimsIdentity = null, bool flattenList = false, bool getUserNavigationItems = true, bool getConfigurationNavigationItems = true, bool getParentNavigationItems = true)
		{
			UserPermissionModel userPermissions = await GetUserPermissionsAsync(userPermissionConfig, claimsIdentity);
			return await this.GetNavigationItemsBySearchQueryAsync(userPermissions, cultureInfo, searchQuery, oldWebsiteUrl, newWebsiteUrl, flattenList, getUserNavigationItems, getConfigurationNavigationItems, getParentNavigationItems);
		}

		/// <summary>
		/// Builds the full menu. getUserNavigationItems and getConfigurationNavigationItems choose
		/// which section groups are built. flattenList turns the tree into one list, and
		/// getParentNavigationItems decides whether the sections themselves stay in that flat list.
		/// A non-blank searchQuery filters the list; a blank one sorts it.
		/// </summary>
		public virtual async Task<IList<NavigationItemModel>> GetNavigationItemsBySearchQueryAsync(UserPermissionModel userPermissions, CultureInfo cultureInfo, string searchQuery, string oldWebsiteUrl, string newWebsiteUrl, bool flattenList = false, bool getUserNavigationItems = true, bool getConfigurationNavigationItems = true, bool getParentNavigationItems = true)
		{
			this._userPermissions = userPermissions;

			// The area text is loaded by the first call only and reused afterwards. It must be in
			// place before any helper runs, because the helpers call GetTagsAsync.
			if (this._applicationAreaLocalisedText == null)
			{
				this._applicationAreaLocalisedText = await this._languageService.GetResourceTextAsync<ApplicationArea>(cultureInfo);
			}

			var navigationItemModels = new List<NavigationItemModel>();

			// The password-reset section does not depend on CanUseWebClient, so a user with that
			// role gets it even when the web-client sections are skipped. It is the first section
			// added, before any sorting.
			if (this._userPermissions.IsPasswordResetRole)
			{
				var pwUserItems = await PasswordUserNavigationItemHelper.GetPwUserItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				// Unlike most user-area sections, this one is added even when pwUserItems is
				// empty.
				var pwUserModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
					this._languageService,
					this.GetTagsAsync,
					ApplicationArea.Crm,
					cultureInfo,
					"page.shared.nav.user.userManagement.parentMenuLabel",
					string.Empty,
					"md-key",
					"io",
					"crm",
					pwUserItems
				);
				navigationItemModels.Add(pwUserModel);
			}

			// Both section groups require CanUseWebClient. Without it the list holds at most the
			// password-reset section.
			if (this._userPermissions.CanUseWebClient)
			{
				if (getUserNavigationItems)
				{
					// Passing the field instead of the parameter makes no difference here, since
					// the field was just set from it.
					var userNavigationItems = await this.GetUserNavigationItemsByApplicationAndRelativePathAsync(this._userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl);

					navigationItemModels.AddRange(userNavigationItems);
				}

				if (getConfigurationNavigationItems)
				{
					var configurationNavigationItems = await this.GetConfigurationNavigationItemsByApplicationAndRelativePathAsync(this._userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl);

					navigationItemModels.AddRange(configurationNavigationItems);
				}
			}

			// Flattening lifts one level only: the top-level sections plus their direct children.
			// Deeper descendants are not added and become unreachable once Children is cleared
			// below.
			if (flattenList)
			{
				var flattenedList = new List<NavigationItemModel>();

				// When getParentNavigationItems is false, only the child entries remain, so a
				// search then matches against child names and tags only.
				if (getParentNavigationItems)
				{
					flattenedList.AddRange(navigationItemModels);
				}

				// SelectMany needs every section's Children list to be non-null; a null list
				// throws here.
				var childNavigationItems = navigationItemModels.SelectMany(
					navigationItemModel => navigationItemModel.Children
				).ToList();
				flattenedList.AddRange(childNavigationItems);

				// This clears Children on the model objects themselves, not on copies. The
				// returned entries therefore no longer link to any children.
				flattenedList.ForEach(
					navigationItemModel => navigationItemModel.Children = null
				);

				// Sorts by SortOrder, highest first, and treats a missing SortOrder as -1 so it
				// falls after zero and positive values. For example, orders 5, null and 2 come out
				// as 5, 2, null. The sort is stable, so entries with equal keys keep the
				// parents-before-children order.
				navigationItemModels = flattenedList.OrderByDescending(
					navigationItemModel => navigationItemModel.SortOrder ?? -1
				).ToList();
			}

			// Whitespace-only queries count as blank, so they sort the list instead of filtering
			// it.
			if (string.IsNullOrWhiteSpace(searchQuery))
			{
				if (!flattenList)
				{
					// With flattening this sort has already run above; without it the top-level
					// sections are sorted here, and sections with equal keys keep the order in
					// which they were added.
					navigationItemModels = navigationItemModels.OrderByDescending(
						navigationItemModel => navigationItemModel.SortOrder ?? -1
					).ToList();
				}
			}
			else
			{
				// Lower-cases with the current culture and splits on single spaces, so consecutive
				// spaces yield empty terms. For example, "job  types" gives "job", "", "types". An
				// empty term is contained in every name, so it never excludes an item.
				var splitSearchQuery = searchQuery.ToLower().Split(' ');
				// Filtering keeps the existing order and no sort follows, so unflattened results
				// stay in build order. Only the list's own items are tested; any children they
				// carry are returned unfiltered.
				navigationItemModels = navigationItemModels.Where(
						navigationItemModel => this.MatchesSearch(splitSearchQuery, navigationItemModel)
					).ToList();
			}

			// The list is new on each call, but after flattening its models are the altered
			// originals.
			return navigationItemModels;
		}

		/// <summary>
		/// Builds the user-area sections in a fixed order, one per enabled area, each from its own
		/// helper, and requires all three reference arguments. CRM, flows, resources, assets, sales
		/// and returns, and scheduling are added only when their helper returns at least one item.
		/// Jobs, reporting, invoicing, time and attendance, and quotes are added whenever their
		/// flags allow, even with no children.
		/// </summary>
		public virtual async Task<IList<NavigationItemModel>> GetUserNavigationItemsByApplicationAndRelativePathAsync(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl)
		{
			if (userPermissions == null)
			{
				throw new ArgumentNullException("userPermissions");
			}
			if (oldWebsiteUrl == null)
			{
				throw new ArgumentNullException("oldWebsiteUrl");
			}
			if (newWebsiteUrl == null)
			{
				throw new ArgumentNullException("newWebsiteUrl");
			}

			// Repeats the load from the search method, so this method also works when called on
			// its own before any search.
			if (this._applicationAreaLocalisedText == null)
			{
				this._applicationAreaLocalisedText = await this._languageService.GetResourceTextAsync<ApplicationArea>(cultureInfo);
			}

			IList<NavigationItemModel> navigationItemModels = new List<NavigationItemModel>();

			if (userPermissions.HasClaimsAreaEnabled)
			{
				// Each helper receives GetTagsAsync as a delegate, so its tags resolve from the
				// area text loaded above.
				var crmItems = await CrmNavigationItemHelper.GetCrmItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (crmItems.Any())
				{
					// After the culture come the label's resource key, an empty string, three
					// literal strings passed through unchanged, and then the child list. Every
					// section built in this class uses this argument shape.
					var crmNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.Crm,
						cultureInfo,
						"page.shared.nav.crm.parentMenuLabel",
						string.Empty,
						"user-structure",
						"gi",
						"crm",
						crmItems
					);
					navigationItemModels.Add(crmNavigationItemModel);
				}
			}

			// Jobs needs only the system flag, and the section is added even if jobItems is empty.
			if (userPermissions.SystemIsJobEnabled)
			{
				var jobItems = await JobNavigationItemHelper.GetJobItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				var jobNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
					this._languageService,
					this.GetTagsAsync,
					ApplicationArea.Jobs,
					cultureInfo,
					"page.shared.nav.job.parentMenuLabel",
					string.Empty,
					"ok-circle",
					"gi",
					"jobs",
					jobItems
				);
				navigationItemModels.Add(jobNavigationItemModel);
			}

			if (userPermissions.IsFlowsAreaEnabled)
			{
				var flowItems = await FlowNavigationItemHelper.GetFlowItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (flowItems.Any())
				{
					var flowNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.Flows,
						cultureInfo,
						"page.shared.nav.flow.parentMenuLabel",
						string.Empty,
						"list-alt",
						"gi",
						"flows",
						flowItems
					);
					navigationItemModels.Add(flowNavigationItemModel);
				}
			}

			// Resources need both the feature flag and the user's access; either one alone is not
			// enough.
			if (userPermissions.IsDocStoreFeatureEnabled && userPermissions.HasDocStoreAccess)
			{
				var resourcesItems = await ResourceNavigationItemHelper.GetResourceItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (resourcesItems.Any())
				{
					var resourcesNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.Resources,
						cultureInfo,
						"page.shared.nav.resource.parentMenuLabel",
						string.Empty,
						"ios-document",
						"io",
						"resources",
						resourcesItems
					);
					navigationItemModels.Add(resourcesNavigationItemModel);
				}
			}

			// Reporting uses OR: the reporting feature or map access alone is enough to add the
			// section, and it is added even with no children.
			if (userPermissions.IsReportingFeatureEnabled || userPermissions.HasMapsAccess)
			{
				var reportItems = await ReportNavigationItemHelper.GetReportingItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				var reportingNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
					this._languageService,
					this.GetTagsAsync,
					ApplicationArea.Reporting,
					cultureInfo,
					"page.shared.nav.reporting.parentMenuLabel",
					string.Empty,
					"md-desktop",
					"io",
					"reporting",
					reportItems
				);
				navigationItemModels.Add(reportingNavigationItemModel);
			}

			if (userPermissions.IsAssetsAndPartsFeatureEnabled)
			{
				var assetPartItems = await AssetPartNavigationItemHelper.GetAssetPartItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (assetPartItems.Any())
				{
					var assetPartNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.Asset,
						cultureInfo,
						"page.shared.nav.asset.parentMenuLabel",
						string.Empty,
						"building",
						"gi",
						"assets",
						assetPartItems
					);
					navigationItemModels.Add(assetPartNavigationItemModel);
				}
			}

			if (userPermissions.IsSalesReturnsEnabled)
			{
				var salesReturnItems = await SalesReturnNavigationItemHelper.GetSalesReturnItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (salesReturnItems.Any())
				{
					var salesReturnNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.SalesReturns,
						cultureInfo,
						"page.shared.nav.salesAndReturns.parentMenuLabel",
						string.Empty,
						"gbp",
						"gi",
						"sales",
						salesReturnItems
					);
					navigationItemModels.Add(salesReturnNavigationItemModel);
				}
			}

			// Invoicing, like time and attendance and quotes below, needs both the module flag and
			// the user's access. None of the three checks for children before being added.
			if (userPermissions.IsInvoicingModuleEnabled && userPermissions.HasInvoicingAccess)
			{
				var invoiceItems = await InvoiceNavigationItemHelper.GetInvoiceItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				var invoiceNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
					this._languageService,
					this.GetTagsAsync,
					ApplicationArea.Invoicing,
					cultureInfo,
					"page.shared.nav.invoicing.parentMenuLabel",
					string.Empty,
					"credit-card",
					"gi",
					"invoicing",
					invoiceItems
				);
				navigationItemModels.Add(invoiceNavigationItemModel);
			}

			if (userPermissions.IsTimeAndAttendanceEnabled && userPermissions.HasTimeAndAttendanceAccess)
			{
				var ttaItems = await TimeAttendanceNavigationItemHelper.GetTimeAttendanceItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				var ttaNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
					this._languageService,
					this.GetTagsAsync,
					ApplicationArea.TimeAndAttendance,
					cultureInfo,
					"page.shared.nav.timeAndAttendance.parentMenuLabel",
					string.Empty,
					"md-timer",
					"io",
					"ta",
					ttaItems
				);
				navigationItemModels.Add(ttaNavigationItemModel);
			}

			if (userPermissions.IsQuotesEnabled && userPermissions.HasQuotesAccess)
			{
				var quotesItems = await QuoteNavigationItemHelper.GetQuoteItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				var quotesNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
					this._languageService,
					this.GetTagsAsync,
					ApplicationArea.Quotes,
					cultureInfo,
					"page.shared.nav.quote.parentMenuLabel",
					string.Empty,
					"question-sign",
					"gi",
					"quotes",
					quotesItems
				);
				navigationItemModels.Add(quotesNavigationItemModel);
			}

			// Scheduling checks IsSchedulingEnabled and HasSchedulesAccess. These differ from
			// HasSchedulingEnabled and HasSchedulesEnabled, which gate the scheduling
			// configuration section.
			if (userPermissions.IsSchedulingEnabled && userPermissions.HasSchedulesAccess)
			{
				var scheduledItems = await ScheduledActionNavigationItemHelper.GetScheduledActionItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (scheduledItems.Any())
				{
					var scheduledNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.Scheduling,
						cultureInfo,
						"page.shared.nav.scheduled.parentMenuLabel",
						string.Empty,
						"md-calendar",
						"io",
						"scheduled",
						scheduledItems
					);
					navigationItemModels.Add(scheduledNavigationItemModel);
				}
			}

			// An empty list comes back when no flag passes; the result is never null.
			return navigationItemModels;
		}

		/// <summary>
		/// Builds the configuration sections, but only for users in the admin role; other users get
		/// an empty list. Each configuration section is added only when its helper returns at least
		/// one item. The argument checks and the area-text load match the user-area builder.
		/// </summary>
		public virtual async Task<IList<NavigationItemModel>> GetConfigurationNavigationItemsByApplicationAndRelativePathAsync(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl)
		{
			if (userPermissions == null)
			{
				throw new ArgumentNullException("userPermissions");
			}
			if (oldWebsiteUrl == null)
			{
				throw new ArgumentNullException("oldWebsiteUrl");
			}
			if (newWebsiteUrl == null)
			{
				throw new ArgumentNullException("newWebsiteUrl");
			}

			if (this._applicationAreaLocalisedText == null)
			{
				this._applicationAreaLocalisedText = await this._languageService.GetResourceTextAsync<ApplicationArea>(cultureInfo);
			}

			IList<NavigationItemModel> navigationItemModels = new List<NavigationItemModel>();

			// Inside the admin block, most sections have their own flag. System, misc, CRM and
			// client-portal configuration depend only on what their helpers return.
			if (userPermissions.UserIsInAdminRole)
			{
				if (userPermissions.UserJobConfigurationAccess)
				{
					var jobConfigItems = await JobConfigItemHelper.GetJobConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (jobConfigItems.Any())
					{
						// Unlike the user-area sections, configuration sections pass two empty
						// literals followed by a class string that begins with config.
						var jobConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.Jobs,
							cultureInfo,
							"page.shared.nav.job.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-jobs",
							jobConfigItems
						);
						navigationItemModels.Add(jobConfigNavigationItemModel);
					}
				}

				if (userPermissions.HasFormConfigurationAccess)
				{
					var formConfigItems = await FormConfigItemHelper.GetFormConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (formConfigItems.Any())
					{
						var formConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.FormConfiguration,
							cultureInfo,
							"page.shared.nav.form.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-forms",
							formConfigItems
						);
						navigationItemModels.Add(formConfigNavigationItemModel);
					}
				}

				if (userPermissions.HasUserConfigurationAccess)
				{
					var userConfigItems = await UserConfigItemHelper.GetUserConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (userConfigItems.Any())
					{
						var userConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.UserConfiguration,
							cultureInfo,
							"page.shared.nav.user.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-users",
							userConfigItems
						);
						navigationItemModels.Add(userConfigNavigationItemModel);
					}
				}

				if (userPermissions.HasIoTConfigurationAccess)
				{
					var ioTConfigItems = await IoTConfigItemHelper.GetIoTConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (ioTConfigItems.Any())
					{
						var ioTConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.IoTConfiguration,
							cultureInfo,
							"page.shared.nav.iot.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-iot",
							ioTConfigItems
						);
						navigationItemModels.Add(ioTConfigNavigationItemModel);
					}
				}

				var systemConfigItems = await SystemConfigItemHelper.GetSystemConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (systemConfigItems.Any())
				{
					var systemConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.SystemConfiguration,
						cultureInfo,
						"page.shared.nav.system.config.parentMenuLabel",
						string.Empty,
						"",
						"",
						"config config-system",
						systemConfigItems
					);
					navigationItemModels.Add(systemConfigNavigationItemModel);
				}

				if (userPermissions.CanManagePasswordPolicies)
				{
					var securityConfigItems = await SecurityConfigItemHelper.GetSecurityConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (securityConfigItems.Any())
					{
						// Security configuration reuses ApplicationArea.SystemConfiguration, so it
						// gets the same area tag as the system section. A lookup by area returns
						// the system section when both are present, because it is added earlier.
						var securityConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.SystemConfiguration,
							cultureInfo,
							"page.shared.nav.security.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-security",
							securityConfigItems
						);
						navigationItemModels.Add(securityConfigNavigationItemModel);
					}
				}

				var miscConfigItems = await MiscConfigItemHelper.GetMiscConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (miscConfigItems.Any())
				{
					var miscConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.MiscConfiguration,
						cultureInfo,
						"page.shared.nav.misc.config.parentMenuLabel",
						string.Empty,
						"",
						"",
						"config config-misc",
						miscConfigItems
					);
					navigationItemModels.Add(miscConfigNavigationItemModel);
				}

				if (userPermissions.CanConfigureOnPoint)
				{
					var onPointConfigItems = await OnPointConfigItemHelper.GetOnPointConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (onPointConfigItems.Any())
					{
						var onPointConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.OnPointConfiguration,
							cultureInfo,
							"page.shared.nav.onpoint.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-onpoint",
							onPointConfigItems
						);
						navigationItemModels.Add(onPointConfigNavigationItemModel);
					}
				}

				// The quote configuration gate is IsQuoteModuleEnabled, a different flag from the
				// IsQuotesEnabled used for the user quotes section. Invoicing configuration below
				// needs only the module flag, not HasInvoicingAccess.
				if (userPermissions.IsQuoteModuleEnabled)
				{
					var quoteConfigItems = await QuoteConfigItemHelper.GetQuoteConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (quoteConfigItems.Any())
					{
						var quoteConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.Quotes,
							cultureInfo,
							"page.shared.nav.quote.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-quotes",
							quoteConfigItems
						);
						navigationItemModels.Add(quoteConfigNavigationItemModel);
					}
				}

				if (userPermissions.IsInvoicingModuleEnabled)
				{
					var invoiceConfigItems = await InvoiceConfigItemHelper.GetInvoiceConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (invoiceConfigItems.Any())
					{
						var invoiceConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.Invoicing,
							cultureInfo,
							"page.shared.nav.invoicing.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-invoices",
							invoiceConfigItems
						);
						navigationItemModels.Add(invoiceConfigNavigationItemModel);
					}
				}

				var crmConfigItems = await CrmConfigItemHelper.GetCrmConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (crmConfigItems.Any())
				{
					var crmConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.Crm,
						cultureInfo,
						"page.shared.nav.crm.config.parentMenuLabel",
						string.Empty,
						"",
						"",
						"config config-crm",
						crmConfigItems
					);
					navigationItemModels.Add(crmConfigNavigationItemModel);
				}

				if (userPermissions.HasSchedulingEnabled && userPermissions.HasSchedulesEnabled)
				{
					// The scheduling configuration entries, gated by different flags than the
					// scheduled work section and given a different label and class.
					var scheduledConfigItems = await ScheduledActionConfigItemHelper.GetScheduledActionConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
					if (scheduledConfigItems.Any())
					{
						var scheduledConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
							this._languageService,
							this.GetTagsAsync,
							ApplicationArea.Scheduling,
							cultureInfo,
							"page.shared.nav.scheduled.config.parentMenuLabel",
							string.Empty,
							"",
							"",
							"config config-scheduled",
							scheduledConfigItems
						);
						navigationItemModels.Add(scheduledConfigNavigationItemModel);
					}
				}

				var clientPortalConfigItems = await ClientPortalConfigItemHelper.GetClientPortalConfigItems(userPermissions, cultureInfo, oldWebsiteUrl, newWebsiteUrl, this._languageService, this.GetTagsAsync);
				if (clientPortalConfigItems.Any())
				{
					var clientPortalConfigNavigationItemModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
						this._languageService,
						this.GetTagsAsync,
						ApplicationArea.ClientPortalConfiguration,
						cultureInfo,
						"page.shared.nav.clientPortal.config.parentMenuLabel",
						string.Empty,
						"",
						"",
						"config config-clientPortals",
						clientPortalConfigItems
					);
					navigationItemModels.Add(clientPortalConfigNavigationItemModel);
				}
			}

			// Empty for non-admin users, or when every helper returned nothing.
			return navigationItemModels;
		}

		/// <summary>
		/// Looks up the cached text for one area without awaiting anything, so the returned task is
		/// already complete. It throws a NullReferenceException if the text has not been loaded,
		/// and a KeyNotFoundException if the area has no entry.
		/// </summary>
		public async Task<string> GetTagAsync(ApplicationArea applicationArea)
		{
			return this._applicationAreaLocalisedText[applicationArea];
		}

		/// <summary>
		/// Fits the tag delegate that the helpers take, and resolves areas in the order given, one
		/// tag per area, duplicates included. For example, (Jobs, Crm) gives the Jobs text and then
		/// the Crm text. A null array returns null, while calling with no arguments returns an
		/// empty list.
		/// </summary>
		public async Task<IList<string>> GetTagsAsync(params ApplicationArea[] applicationAreas)
		{
			if (applicationAreas == null)
			{
				return null;
			}

			IList<string> tags = new List<string>();

			foreach (var applicationArea in applicationAreas)
			{
				var tag = await this.GetTagAsync(applicationArea);
				tags.Add(tag);
			}

			return tags;
		}

		/// <summary>
		/// Public counterpart of MatchesSearch with the same rule, but it lower-cases with the
		/// invariant culture. Every space-separated term must occur in the name or in at least one
		/// tag, and the terms combine with AND. searchQuery and the item's Name must not be null.
		/// </summary>
		public bool MatchesSearchQuery(string searchQuery, NavigationItemModel navigationItemModel)
		{
			if (navigationItemModel == null)
			{
				throw new ArgumentNullException("navigationItemModel");
			}

			// Example: for "job config" against an item named "Job Types" tagged "Configuration",
			// "job" is found in the name and "config" in the tag, so the item matches. "job
			// invoice" would fail on "invoice".
			var splitSearchQuery = searchQuery.ToLowerInvariant().Split(' ');
			for (int i = 0; i < splitSearchQuery.Length; i++)
			{
				var searchTerm = splitSearchQuery[i];

				// The name is checked first; tags are consulted only for terms missing from it.
				if (!navigationItemModel.Name.ToLowerInvariant().Contains(searchTerm))
				{
					// A null Tags list counts as having no tags, so the term fails.
					if (navigationItemModel.Tags == null ||
						!navigationItemModel.Tags.Any(tag => tag.ToLowerInvariant().Contains(searchTerm)))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Returns the first item of the given area that has children, or null. Several sections
		/// share an area, so the earlier one in the list wins. In build order the password-reset
		/// section, also tagged Crm, comes first, and user sections precede configuration sections.
		/// Every item's Children must be non-null, so a list flattened by the search method throws
		/// here.
		/// </summary>
		public async Task<NavigationItemModel> GetParentNavigationItemModelAsync(ApplicationArea applicationArea, IList<NavigationItemModel> navigationItemModels)
		{
			return navigationItemModels.FirstOrDefault(
				navigationItemModel =>
					navigationItemModel.ApplicationArea == applicationArea &&
					navigationItemModel.Children.Any()
			);
		}

		/// <summary>
		/// Returns true when GetParentNavigationItemModelAsync finds a match, and has the same
		/// non-null Children precondition.
		/// </summary>
		public async Task<bool> HasParentNavigationItemModelAsync(ApplicationArea applicationArea, IList<NavigationItemModel> navigationItemModels)
		{
			return await this.GetParentNavigationItemModelAsync(applicationArea, navigationItemModels) != null;
		}

		/// <summary>
		/// Same rule as MatchesSearchQuery, but it takes terms the caller has already split and
		/// lowered. Names and tags are lowered with the current culture, matching how the search
		/// method lowered the query.
		/// </summary>
		private bool MatchesSearch(string[] splitSearchQuery, NavigationItemModel navigationItemModel)
		{
			foreach (var searchTerm in splitSearchQuery)
			{
				// string.Contains compares ordinally, so both sides must already be lower-case for
				// the match to ignore case.
				if (!navigationItemModel.Name.ToLower().Contains(searchTerm))
				{
					if (navigationItemModel.Tags == null ||
						!navigationItemModel.Tags.Any(tag => tag.ToLower().Contains(searchTerm)))
					{
						return false;
					}
				}
			}

			// Reached only when no term failed to match either the name or a tag.
			return true;
		}
	}
}
