/*
 * Create and CreateData build input positions, and AssertCarriedOver checks an output position
 * against the same formulas. A change to how Create derives a field must therefore be made in
 * AssertCarriedOver too.
 */
using Xunit;

/// <summary>
/// Positions as the add-on collects them from the model; every field follows from the two ids.
/// </summary>
internal static class TestPositions
{
    /// <summary>
    /// Example: Create(3, 4) gives model data "model data 4", beleg id 103, title id 203, window
    /// true (4 is even), model "Wall 4", project name "Project 3" and number "1.4". The remaining
    /// constants are the same for every position.
    /// </summary>
    public static WrapperProjectPositionIn Create(int iProjectId, int iPositionId)
    {
        return new WrapperProjectPositionIn("ArchicadAddOn", "model data " + iPositionId, "uuid " + iPositionId, "guid " + iPositionId,
                                            1, 2u, true, iPositionId % 2 == 0, iProjectId, 100 + iProjectId, 200 + iProjectId, iPositionId,
                                            20261211, "Wall " + iPositionId, "Project " + iProjectId, "1." + iPositionId, "Position " + iPositionId);
    }


    /// <summary>
    /// Positions are added in the order of the pairs given. No pairs gives empty data, and a
    /// repeated pair is added twice.
    /// </summary>
    public static WrapperProjectDataIn CreateData(params (int iProjectId, int iPositionId)[] ids)
    {
        WrapperProjectDataIn dataIn = new WrapperProjectDataIn();
        foreach ((int iProjectId, int iPositionId) in ids)
        {
            dataIn.Add(Create(iProjectId, iPositionId));
        }
        return dataIn;
    }


    /// <summary>
    /// The position that came back carries the fields of the one that Create made.
    /// </summary>
    public static void AssertCarriedOver(WrapperProjectPositionOut position, int iProjectId, int iPositionId, string sProjectName, ETask eTask)
    {
        // Window is true only for even position ids, as in Create, so mixing odd and even ids
        // checks both values.
        Assert.Equal(iPositionId % 2 == 0, position.getWindow());
        Assert.Equal(iProjectId, position.getProjectId());
        Assert.Equal(100 + iProjectId, position.getBelegId());
        Assert.Equal(200 + iProjectId, position.getTitleId());
        Assert.Equal(iPositionId, position.getPositionId());
        Assert.Equal(20261211, position.getPositionModDate());
        Assert.Equal("Wall " + iPositionId, position.getModel());
        // The project name is the caller's expected value rather than "Project " + iProjectId, so
        // a test can check a name that was replaced on the way back.
        Assert.Equal(sProjectName, position.getProjectName());
        Assert.Equal("1." + iPositionId, position.getPositionNr());
        Assert.Equal("Position " + iPositionId, position.getPositionShortDescr());
        Assert.Equal(eTask, position.getTask());
        // The data bytes must decode as UTF-8 to Create's model data text.
        Assert.Equal("model data " + iPositionId, System.Text.Encoding.UTF8.GetString(position.getData()));
    }
}
