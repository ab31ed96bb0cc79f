/// <summary>
/// The task of a project position on the managed side.
/// </summary>
enum EManagedTask
{
    DialogCloseNoChanges,
    DialogCloseWithChanges,
    ChangePosition,
    CreateNew
}
