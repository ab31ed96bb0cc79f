/// <summary>
/// Result of the project create dialog on the managed side.
/// </summary>
enum ManagedDialogResultProjectCreate
{
    DialogResultProjectCreateOk,
    DialogResultProjectCreateCancel,
    DialogResultProjectCreateNoAction
}
