using System;
using System.IO;


/// <summary>
/// Summary description for WrapperConverter.
/// </summary>
/// <remarks>
/// Dieses File ist nicht wrapped. Bei ‰nderungen ist eine Prozedur wie bei den <br />
/// wrapped Files notwendig.
/// </remarks>
class WrapperConverter
{
    /// <summary>
    /// Convert a native character string to a C# string.
    /// </summary>
    /// <param name="sString"></param>
    /// <returns></returns>
    public static unsafe String StringCToManaged(char* sString)
    {
        String sManagedString = new String(sString);
        return sManagedString;
    }

    
    public static EManagedTask ConvertTask(ETask eTask)
    {
        switch (eTask)
        {
            case ETask.DialogCloseNoChanges:
                return EManagedTask.DialogCloseNoChanges;

            case ETask.DialogCloseWithChanges:
                return EManagedTask.DialogCloseWithChanges;

            case ETask.ChangePosition:
                return EManagedTask.ChangePosition;

            case ETask.CreateNew:
                return EManagedTask.CreateNew;
        }

        return EManagedTask.DialogCloseNoChanges;
    }

    
    public static ManagedDialogResultPositionModification ConvertResult(WrapperDialogResultPositionModification eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultPositionModification.NugetOk:
                return ManagedDialogResultPositionModification.NugetOk;

            case WrapperDialogResultPositionModification.NugetCancel:
                return ManagedDialogResultPositionModification.NugetCancel;

            case WrapperDialogResultPositionModification.NugetCreateNew:
                return ManagedDialogResultPositionModification.NugetCreateNew;

            case WrapperDialogResultPositionModification.NugetChangePosition:
                return ManagedDialogResultPositionModification.NugetChangePosition;

            default:
                return ManagedDialogResultPositionModification.NugetNoAction;
        }
    }

    
    public static ManagedDialogResultDashboard ConvertResult(WrapperDialogResultDashboard eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultDashboard.DashboardOk:
                return ManagedDialogResultDashboard.DashboardOk;

            case WrapperDialogResultDashboard.DashboardCancel:
                return ManagedDialogResultDashboard.DashboardCancel;

            case WrapperDialogResultDashboard.DashboardDeleteData:
                return ManagedDialogResultDashboard.DashboardDeleteData;

            default:
                return ManagedDialogResultDashboard.DashboardNoAction;
        }
    }

    
    public static ManagedDialogResultProjectCreate ConvertResult(WrapperDialogResultProjectCreate eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultProjectCreate.DialogResultProjectCreateOk:
                return ManagedDialogResultProjectCreate.DialogResultProjectCreateOk;

            case WrapperDialogResultProjectCreate.DialogResultProjectCreateCancel:
                return ManagedDialogResultProjectCreate.DialogResultProjectCreateCancel;

            default:
                return ManagedDialogResultProjectCreate.DialogResultProjectCreateNoAction;
        }
    }

    
    public static ManagedDialogResultPositionSelection ConvertResult(WrapperDialogResultPositionSelection eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultPositionSelection.DialogResultPositionSelectionCancel:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionCancel;

            case WrapperDialogResultPositionSelection.DialogResultPositionSelectionCreateProject:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionCreateProject;

            case WrapperDialogResultPositionSelection.DialogResultPositionSelectionOk:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionOk;

            case WrapperDialogResultPositionSelection.DialogResultPositionSelectionUseCurrentPosition:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionUseCurrentPosition;

            default:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionNoAction;
        }

    }
}
