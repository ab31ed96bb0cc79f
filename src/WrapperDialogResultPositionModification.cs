/// <summary>
/// Result of the position modification dialog. The managed library returns it as a short.
/// </summary>
enum WrapperDialogResultPositionModification
{
    eDialogResultPositionNone,
    eDialogResultPositionModificationOk,
    eDialogResultPositionModificationCancel,
    eDialogResultPositionModificationNextPage,
    eDialogResultPositionModificationLoadOnly,
    eDialogResultPositionModificationCreateNew,
    eDialogResultPositionModificationChangePosition
}
