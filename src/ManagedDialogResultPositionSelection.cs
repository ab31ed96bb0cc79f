/// <summary>
/// Result of the position selection dialog on the managed side.
/// </summary>
enum ManagedDialogResultPositionSelection
{
    DialogResultPositionSelectionCancel,
    DialogResultPositionSelectionCreateProject,
    DialogResultPositionSelectionOk,
    DialogResultPositionSelectionUseCurrentPosition,
    DialogResultPositionSelectionNoAction
}
