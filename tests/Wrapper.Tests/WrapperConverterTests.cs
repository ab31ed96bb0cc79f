/*
 * Checks that WrapperConverter maps the wrapper's task and dialog-result enums to the managed
 * ones, including what unmatched or out-of-range values become, and that it reads a UniString's
 * characters into a managed string.
 */
using Xunit;

public class WrapperConverterTests
{
    [Fact]
    public void ConvertTask_MapsEachTask()
    {
        Assert.Equal(EManagedTask.DialogCloseNoChanges, WrapperConverter.ConvertTask(ETask.DialogCloseNoChanges));
        Assert.Equal(EManagedTask.DialogCloseWithChanges, WrapperConverter.ConvertTask(ETask.DialogCloseWithChanges));
        Assert.Equal(EManagedTask.ChangePosition, WrapperConverter.ConvertTask(ETask.ChangePosition));
        Assert.Equal(EManagedTask.CreateNew, WrapperConverter.ConvertTask(ETask.CreateNew));
        // An undefined task such as 99 does not throw but falls back to DialogCloseNoChanges.
        Assert.Equal(EManagedTask.DialogCloseNoChanges, WrapperConverter.ConvertTask((ETask)99));
    }


    [Fact]
    public void ConvertResult_PositionModification()
    {
        Assert.Equal(ManagedDialogResultPositionModification.NugetOk, WrapperConverter.ConvertResult(WrapperDialogResultPositionModification.eDialogResultPositionModificationOk));
        Assert.Equal(ManagedDialogResultPositionModification.NugetCancel, WrapperConverter.ConvertResult(WrapperDialogResultPositionModification.eDialogResultPositionModificationCancel));
        Assert.Equal(ManagedDialogResultPositionModification.NugetCreateNew, WrapperConverter.ConvertResult(WrapperDialogResultPositionModification.eDialogResultPositionModificationCreateNew));
        Assert.Equal(ManagedDialogResultPositionModification.NugetChangePosition, WrapperConverter.ConvertResult(WrapperDialogResultPositionModification.eDialogResultPositionModificationChangePosition));
        // NextPage has no managed counterpart and becomes NugetNoAction.
        Assert.Equal(ManagedDialogResultPositionModification.NugetNoAction, WrapperConverter.ConvertResult(WrapperDialogResultPositionModification.eDialogResultPositionModificationNextPage));
    }


    [Fact]
    public void ConvertResult_Dashboard()
    {
        Assert.Equal(ManagedDialogResultDashboard.DashboardOk, WrapperConverter.ConvertResult(WrapperDialogResultDashboard.eDialogResultDashboardOk));
        Assert.Equal(ManagedDialogResultDashboard.DashboardCancel, WrapperConverter.ConvertResult(WrapperDialogResultDashboard.eDialogResultDashboardCancel));
        Assert.Equal(ManagedDialogResultDashboard.DashboardDeleteData, WrapperConverter.ConvertResult(WrapperDialogResultDashboard.eDialogResultDashboardDeleteData));
        // Modification has no managed counterpart and becomes DashboardNoAction.
        Assert.Equal(ManagedDialogResultDashboard.DashboardNoAction, WrapperConverter.ConvertResult(WrapperDialogResultDashboard.eDialogResultDashboardModification));
    }


    [Fact]
    public void ConvertResult_ProjectCreate()
    {
        Assert.Equal(ManagedDialogResultProjectCreate.DialogResultProjectCreateOk, WrapperConverter.ConvertResult(WrapperDialogResultProjectCreate.eDialogResultProjectCreateOk));
        Assert.Equal(ManagedDialogResultProjectCreate.DialogResultProjectCreateCancel, WrapperConverter.ConvertResult(WrapperDialogResultProjectCreate.eDialogResultProjectCreateCancel));
        // 99 is neither of the two defined values and becomes the managed NoAction member, which
        // the wrapper's enum does not have.
        Assert.Equal(ManagedDialogResultProjectCreate.DialogResultProjectCreateNoAction, WrapperConverter.ConvertResult((WrapperDialogResultProjectCreate)99));
    }


    [Fact]
    public void ConvertResult_PositionSelection()
    {
        // The two enums number their members differently: the wrapper's Ok is 1, while the managed
        // member numbered 1 is CreateProject. These checks therefore show that the mapping goes by
        // meaning and not by numeric cast.
        Assert.Equal(ManagedDialogResultPositionSelection.DialogResultPositionSelectionCancel, WrapperConverter.ConvertResult(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionCancel));
        Assert.Equal(ManagedDialogResultPositionSelection.DialogResultPositionSelectionCreateProject, WrapperConverter.ConvertResult(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionCreateProject));
        Assert.Equal(ManagedDialogResultPositionSelection.DialogResultPositionSelectionOk, WrapperConverter.ConvertResult(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionOk));
        Assert.Equal(ManagedDialogResultPositionSelection.DialogResultPositionSelectionUseCurrentPosition, WrapperConverter.ConvertResult(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionUseCurrentPosition));
        // None, the wrapper's first member, becomes the managed NoAction.
        Assert.Equal(ManagedDialogResultPositionSelection.DialogResultPositionSelectionNoAction, WrapperConverter.ConvertResult(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionNone));
    }


    [Fact]
    public unsafe void StringUniToManaged_ReadsTheCharactersOfTheUniString()
    {
        // fixed pins the string so its zero-terminated UTF-16 characters stay in place while the
        // converter reads them. The ä checks that a non-ASCII character survives.
        fixed (char* pText = "Verbindung fehlgeschlagen: ä")
        {
            // The struct is built by hand: its first member, the character pointer, is overwritten
            // with the pinned string's address, matching the UniString layout.
            GS.UniString uniString;
            *(char**)&uniString = pText;
            // Equality with the source text shows the converter reads up to the terminating zero
            // and keeps the ä intact.
            Assert.Equal("Verbindung fehlgeschlagen: ä", WrapperConverter.StringUniToManaged(&uniString));
        }
    }
}
