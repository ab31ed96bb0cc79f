/// <summary>
/// Result of the position modification dialog on the managed side.
/// </summary>
enum ManagedDialogResultPositionModification
{
    NugetOk,
    NugetCancel,
    NugetCreateNew,
    NugetChangePosition,
    NugetNoAction
}
