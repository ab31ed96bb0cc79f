/*
 * Checks WrapperProjectDataOut: decoding its binary input, rejecting null, and Add skipping a
 * position it already holds. The decoding test builds the input by hand with BinaryWriter: an int
 * count, then per position one boolean, five ints, four strings, the task as an int and a
 * length-prefixed byte array. FromBinary must read the fields in exactly that order and with those
 * widths.
 */
using System.IO;
using System.Text;
using Xunit;

public class WrapperProjectDataOutTests
{
    [Fact]
    public void FromBinary_ReadsPositionsInReadOrder()
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(2);
        foreach ((int iProjectId, int iPositionId, ETask eTask) in new[] { (7, 2, ETask.ChangePosition), (8, 3, ETask.CreateNew) })
        {
            byte[] data = Encoding.UTF8.GetBytes("model data " + iPositionId);
            writer.Write(iPositionId % 2 == 0);
            writer.Write(iProjectId);
            writer.Write(100 + iProjectId);
            writer.Write(200 + iProjectId);
            writer.Write(iPositionId);
            writer.Write(20261211);
            writer.Write("Wall " + iPositionId);
            // The same text for both records; it is the name AssertCarriedOver is given below.
            writer.Write("Selected");
            writer.Write("1." + iPositionId);
            writer.Write("Position " + iPositionId);
            writer.Write((int)eTask);
            // BinaryWriter.Write(byte[]) writes only the raw bytes, so the length goes first as a
            // separate int.
            writer.Write(data.Length);
            writer.Write(data);
        }
        WrapperProjectDataOut dataOut = new WrapperProjectDataOut();

        // ToArray returns the whole buffer whatever the stream's current position, so no rewind is
        // needed.
        Assert.True(dataOut.FromBinary(stream.ToArray()));

        Assert.Equal(2, dataOut.GetCount());
        TestPositions.AssertCarriedOver(dataOut.GetItem(0), 7, 2, "Selected", ETask.ChangePosition);
        TestPositions.AssertCarriedOver(dataOut.GetItem(1), 8, 3, "Selected", ETask.CreateNew);
    }


    [Fact]
    public void FromBinary_OfNullIsFalse()
    {
        WrapperProjectDataOut dataOut = new WrapperProjectDataOut();

        Assert.False(dataOut.FromBinary(null));
        // A failed decode leaves the object without items.
        Assert.Equal(0, dataOut.GetCount());
    }


    [Fact]
    public void Add_SkipsAPositionAlreadyHeld()
    {
        WrapperProjectDataOut dataOut = new WrapperProjectDataOut();

        dataOut.Add(new WrapperProjectPositionOut(true, 1, 2, 3, 5, 0, "Wall", "Project", "1.5", "Position", ETask.CreateNew, null));
        dataOut.Add(new WrapperProjectPositionOut(true, 1, 4, 6, 5, 9, "Door", "Other", "2.5", "Other", ETask.ChangePosition, null));
        // Differs from the first call only in its leading boolean and is skipped, while the second
        // call, which shares only some ids with the first, is kept.
        dataOut.Add(new WrapperProjectPositionOut(false, 1, 2, 3, 5, 0, "Wall", "Project", "1.5", "Position", ETask.CreateNew, null));

        Assert.Equal(2, dataOut.GetCount());
        // Item 0 is still the first one added, not replaced by the later duplicate.
        Assert.Equal("Wall", dataOut.GetItem(0).getModel());
        Assert.False(dataOut.GetItem(1).getWindow());
    }
}
