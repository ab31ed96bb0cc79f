/*
 * Converts values that cross the native boundary into their managed forms. It turns native
 * character pointers into managed strings, and maps the wrapper-side task and dialog-result enums
 * onto the managed enums. Each ConvertResult overload covers one kind of dialog. None of the enum
 * conversions throw: a value without its own case maps to a fixed member, which is
 * DialogCloseNoChanges for tasks and a NoAction member for results.
 */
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
        // The String(char*) constructor copies UTF-16 characters up to, but not including, the
        // first null character, so the source buffer must be null-terminated.
        String sManagedString = new String(sString);
        return sManagedString;
    }


    /// <summary>
    /// Convert a native unicode string to a C# string.
    /// </summary>
    /// <param name="sString"></param>
    /// <returns></returns>
    public static unsafe String StringUniToManaged(GS.UniString* sString)
    {
        // Reads the pointer stored at the start of the UniString and passes it on, so this only
        // works while the character pointer is the first field of that native structure.
        return StringCToManaged(*(char**)sString);
    }

    
    /// <summary>
    /// Each of the four listed ETask members maps to the EManagedTask member with the same name.
    /// </summary>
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

        // Reached by any value with no case above, such as an integer cast to ETask that matches
        // no member. Such a value is reported as closing without changes.
        return EManagedTask.DialogCloseNoChanges;
    }

    
    /// <summary>
    /// Four wrapper results map one-to-one onto Nuget-prefixed members, and every other value
    /// becomes NugetNoAction.
    /// </summary>
    public static ManagedDialogResultPositionModification ConvertResult(WrapperDialogResultPositionModification eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultPositionModification.eDialogResultPositionModificationOk:
                return ManagedDialogResultPositionModification.NugetOk;

            case WrapperDialogResultPositionModification.eDialogResultPositionModificationCancel:
                return ManagedDialogResultPositionModification.NugetCancel;

            case WrapperDialogResultPositionModification.eDialogResultPositionModificationCreateNew:
                return ManagedDialogResultPositionModification.NugetCreateNew;

            case WrapperDialogResultPositionModification.eDialogResultPositionModificationChangePosition:
                return ManagedDialogResultPositionModification.NugetChangePosition;

            // Also catches wrapper members added later, so callers never receive an unmapped
            // value.
            default:
                return ManagedDialogResultPositionModification.NugetNoAction;
        }
    }

    
    /// <summary>
    /// Only Ok, Cancel and DeleteData have their own cases, and everything else reports
    /// DashboardNoAction.
    /// </summary>
    public static ManagedDialogResultDashboard ConvertResult(WrapperDialogResultDashboard eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultDashboard.eDialogResultDashboardOk:
                return ManagedDialogResultDashboard.DashboardOk;

            case WrapperDialogResultDashboard.eDialogResultDashboardCancel:
                return ManagedDialogResultDashboard.DashboardCancel;

            case WrapperDialogResultDashboard.eDialogResultDashboardDeleteData:
                return ManagedDialogResultDashboard.DashboardDeleteData;

            default:
                return ManagedDialogResultDashboard.DashboardNoAction;
        }
    }

    
    /// <summary>
    /// A project-create dialog has just two mapped outcomes. Any other value, for example
    /// (WrapperDialogResultProjectCreate)5, returns DialogResultProjectCreateNoAction.
    /// </summary>
    public static ManagedDialogResultProjectCreate ConvertResult(WrapperDialogResultProjectCreate eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultProjectCreate.eDialogResultProjectCreateOk:
                return ManagedDialogResultProjectCreate.DialogResultProjectCreateOk;

            case WrapperDialogResultProjectCreate.eDialogResultProjectCreateCancel:
                return ManagedDialogResultProjectCreate.DialogResultProjectCreateCancel;

            default:
                return ManagedDialogResultProjectCreate.DialogResultProjectCreateNoAction;
        }
    }

    
    /// <summary>
    /// The four named selection results map by name, and anything else yields
    /// DialogResultPositionSelectionNoAction.
    /// </summary>
    public static ManagedDialogResultPositionSelection ConvertResult(WrapperDialogResultPositionSelection eResultInterface)
    {
        switch (eResultInterface)
        {
            case WrapperDialogResultPositionSelection.eDialogResultPositionSelectionCancel:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionCancel;

            case WrapperDialogResultPositionSelection.eDialogResultPositionSelectionCreateProject:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionCreateProject;

            case WrapperDialogResultPositionSelection.eDialogResultPositionSelectionOk:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionOk;

            case WrapperDialogResultPositionSelection.eDialogResultPositionSelectionUseCurrentPosition:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionUseCurrentPosition;

            default:
                return ManagedDialogResultPositionSelection.DialogResultPositionSelectionNoAction;
        }

    }
}
