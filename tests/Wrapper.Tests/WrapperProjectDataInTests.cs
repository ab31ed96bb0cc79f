/*
 * Checks WrapperProjectDataIn as TestPositions.CreateData builds it from (project id, position id)
 * pairs: its binary form, its count of positions per project and position id, and the text it
 * writes to a file. The binary test reads every field back with BinaryReader in the order ToBinary
 * must write them. Any change to that layout has to be mirrored here field by field, including
 * types, because the reader fails or drifts as soon as one width differs.
 */
using System.IO;
using Xunit;

public class WrapperProjectDataInTests
{
    [Fact]
    public void ToBinary_WritesTheCountAndEachPositionInWriteOrder()
    {
        // Two positions with different project and position ids, so two swapped integer fields
        // show up as a wrong number rather than passing by coincidence.
        WrapperProjectDataIn dataIn = TestPositions.CreateData((7, 2), (8, 3));

        BinaryReader reader = new BinaryReader(new MemoryStream(dataIn.ToBinary()));

        // The position count comes first, as a 32-bit int, before any record.
        Assert.Equal(2, reader.ReadInt32());
        // Expected values are derived from the pair; for (7, 2) the four ints read 7, 107, 207, 2,
        // and the even position id makes the second boolean true, while (8, 3) makes it false.
        foreach ((int iProjectId, int iPositionId) in new[] { (7, 2), (8, 3) })
        {
            Assert.Equal("ArchicadAddOn", reader.ReadString());
            Assert.Equal("model data " + iPositionId, reader.ReadString());
            Assert.Equal("uuid " + iPositionId, reader.ReadString());
            Assert.Equal("guid " + iPositionId, reader.ReadString());
            Assert.Equal(1, reader.ReadInt32());
            Assert.Equal(2u, reader.ReadUInt32());
            Assert.True(reader.ReadBoolean());
            Assert.Equal(iPositionId % 2 == 0, reader.ReadBoolean());
            Assert.Equal(iProjectId, reader.ReadInt32());
            Assert.Equal(100 + iProjectId, reader.ReadInt32());
            Assert.Equal(200 + iProjectId, reader.ReadInt32());
            Assert.Equal(iPositionId, reader.ReadInt32());
            Assert.Equal(20261211, reader.ReadInt32());
            Assert.Equal("Wall " + iPositionId, reader.ReadString());
            Assert.Equal("Project " + iProjectId, reader.ReadString());
            Assert.Equal("1." + iPositionId, reader.ReadString());
            Assert.Equal("Position " + iPositionId, reader.ReadString());
        }
        // The stream must be fully consumed, so no extra bytes follow the last record.
        Assert.Equal(reader.BaseStream.Length, reader.BaseStream.Position);
    }


    [Fact]
    public void CalcUsedPositionCount_CountsThePositionsOfThatProjectAndId()
    {
        // The pair (1, 5) is added twice and both must be counted; (2, 6) mixes a held project
        // with a held position id and must give zero.
        WrapperProjectDataIn dataIn = TestPositions.CreateData((1, 5), (1, 5), (1, 6), (2, 5));

        Assert.Equal(2, dataIn.CalcUsedPositionCount(1, 5));
        Assert.Equal(1, dataIn.CalcUsedPositionCount(2, 5));
        Assert.Equal(0, dataIn.CalcUsedPositionCount(2, 6));
    }


    [Fact]
    public void ToFile_WritesToStringsText()
    {
        WrapperProjectDataIn dataIn = TestPositions.CreateData((1, 5), (2, 6));
        // GetTempFileName creates an empty file, which ToFile then overwrites.
        string sFileName = Path.GetTempFileName();

        dataIn.ToFile(sFileName);

        string sText = File.ReadAllText(sFileName);
        // The file is deleted before asserting, so a failing assertion still leaves no temporary
        // file behind.
        File.Delete(sFileName);
        Assert.Equal(dataIn.ToString(), sText);
        Assert.Contains("m_sProjectName:               Project 2", sText);
    }
}
