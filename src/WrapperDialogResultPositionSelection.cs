/// <summary>
/// Result of the position selection dialog. The managed library returns it as a short.
/// </summary>
enum WrapperDialogResultPositionSelection
{
    eDialogResultPositionSelectionNone,
    eDialogResultPositionSelectionOk,
    eDialogResultPositionSelectionCancel,
    eDialogResultPositionSelectionCreateProject,
    eDialogResultPositionSelectionUseCurrentPosition
}
