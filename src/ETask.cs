/// <summary>
/// The task of a project position, as it travels (as an Int32) in the position stream.
/// </summary>
enum ETask
{
    DialogCloseNoChanges,
    DialogCloseWithChanges,
    ChangePosition,
    CreateNew
}
