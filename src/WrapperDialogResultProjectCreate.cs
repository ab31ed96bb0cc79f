/// <summary>
/// Result of the project create dialog. The managed library returns it as a short.
/// </summary>
enum WrapperDialogResultProjectCreate
{
    eDialogResultProjectCreateOk,
    eDialogResultProjectCreateCancel
}
