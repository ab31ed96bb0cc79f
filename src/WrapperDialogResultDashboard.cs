/// <summary>
/// Result of the dashboard dialog. The managed library returns it as a short.
/// </summary>
enum WrapperDialogResultDashboard
{
    eDialogResultDashboardNone,
    eDialogResultDashboardOk,
    eDialogResultDashboardCancel,
    eDialogResultDashboardNextPage,
    eDialogResultDashboardModification,
    eDialogResultDashboardDeleteData
}
