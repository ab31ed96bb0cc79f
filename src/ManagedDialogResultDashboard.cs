/// <summary>
/// Result of the dashboard dialog on the managed side.
/// </summary>
enum ManagedDialogResultDashboard
{
    DashboardOk,
    DashboardCancel,
    DashboardDeleteData,
    DashboardNoAction
}
