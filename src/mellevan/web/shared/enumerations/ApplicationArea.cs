/*
 * Lists the areas that menu entries and sections are assigned to and tagged with; a tag holds an
 * area's localised text. Members have no explicit numbers, so each takes its position, and
 * reordering them changes their numbers.
 */
namespace mellevan.web.shared.enumerations
{
    /// <summary>
    /// The areas of the application that a menu entry belongs to or is tagged with.
    /// </summary>
    public enum ApplicationArea
    {
        /// <summary>
        /// Being first, None is 0, the value an unset ApplicationArea property holds.
        /// </summary>
        None,
        Asset,
        Assets,
        ClientPortalConfiguration,
        ClientPortalManagement,
        Crm,
        CRM,
        CrmConfig,
        CustomerSpecific,
        Flows,
        FormConfig,
        FormConfiguration,
        Forms,
        Invoicing,
        InvoicingConfig,
        IOTConfig,
        IoTConfiguration,
        Jobs,
        JobsV2,
        Maintenance,
        MiscConfiguration,
        Mobile_JobAssets_and_PartRequest_and_JobsOnly,
        Mobile_PC_Web_JobsOnly,
        OnPoint,
        OnPointConfiguration,
        Orders,
        PasswordUser,
        Quote,
        Quotes,
        Reporting,
        Resources,
        SalesAndReturns,
        SalesReturns,
        ScheduledAction,
        Scheduling,
        ScoredForms,
        Security,
        System,
        SystemConfiguration,
        TimeAndAttendance,
        TimeAttendance,
        User,
        UserConfiguration,
        Web,
        WorkOrders
    }
}
