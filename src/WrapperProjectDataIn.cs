using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Container for a list with WrapperProjectPosition objects.
/// </summary>
/// <remarks>
/// Dieses File ist nicht wrapped. Bei ‰nderungen ist eine Prozedur wie bei den <br />
/// wrapped Files notwendig.
/// </remarks>
class WrapperProjectDataIn
{
    /// <summary>
    /// The list containing the actual data.
    /// </summary>
    private List<WrapperProjectPositionIn> m_data;


    /// <summary>
    /// Constructor.
    /// </summary>
    public WrapperProjectDataIn()
    {
        m_data = new List<WrapperProjectPositionIn>();
    }


    /// <summary>
    /// Add a new entry to the arry of container
    /// to provide a list of project data.
    /// </summary>
    /// <param name="interfaceProjectPosition"></param>
    public void Add(WrapperProjectPositionIn interfaceProjectPosition)
    {
        if (m_data != null)
            m_data.Add(interfaceProjectPosition);
    }


    /// <summary>
    /// Counts entries matching both ids. The window flag is not compared, so window and non-window
    /// entries with the same ids both count. An empty list gives 0.
    /// </summary>
    public int CalcUsedPositionCount(int iProjectId, int iPositionId)
    {
        int iCounter = 0;
        foreach (WrapperProjectPositionIn data in m_data)
        {
            if (data.getProjectId() == iProjectId && data.getPositionId() == iPositionId)
                iCounter++;
        }

        return iCounter;
    }


    /// <summary>
    /// Write all objects from the list to a binary stream.
    /// </summary>
    /// <returns></returns>
    public byte[] ToBinary()
    {
        BinaryWriter writer = null;
        MemoryStream oMemoryStream = null;

        // Layout: an Int32 count, then each entry in list order as written by
        // WrapperProjectPositionIn.Write. Any exception returns null instead of bytes, so callers
        // must handle null.
        try
        {
            // Create a stream.
            oMemoryStream = new MemoryStream();

            // Wrap a binary writer around the stream.
            writer = new BinaryWriter(oMemoryStream);

            if (m_data != null)
            {
                // Write the number of items to this stream.
                writer.Write(m_data.Count);

                // Loop through the objects that belong to 
                // the list and write them to the stream.
                for (int i = 0; i < m_data.Count; i++)
                {
                    WrapperProjectPositionIn entry = m_data[i];
                    entry.Write(writer);
                }
            }
            else
            {
                // Write a zero, to populate the
                // empty data structure.
                writer.Write(0);
            }

            byte[] output = oMemoryStream.ToArray();

            writer.Dispose();
            oMemoryStream.Dispose();

            return output;
        }
        catch (System.Exception)
        {
        }

        return null;
    }


    /// <summary>
    /// Create a string using the container's member variables.
    /// </summary>
    /// <returns></returns>
    public override String ToString()
    {
        // Init the output string.
        String s = string.Empty;

        // Go through all the items.
        for (int i = 0; i < m_data.Count; i++)
        {
            // Write the properties of the 
            // container to a string.
            String sData = m_data[i].ToString();

            // Append this temporary string to
            // the actual output string.
            s += sData;

            // Append a blank line.
            s += System.Environment.NewLine;
        }

        // Each entry's text already ends with a newline, so the extra one leaves a blank line
        // between entries. An empty list gives an empty string.
        return s;
    }


    /// <summary>
    /// Save the complete project data to a file, which could later be used
    /// as a source.
    /// </summary>
    /// <param name="sFileName"></param>
    public void ToFile(String sFileName)
    {
        // Writes the readable text form, not the ToBinary layout, so the file cannot be fed back
        // through a binary reader. StreamWriter replaces an existing file and writes UTF-8. I/O
        // errors reach the caller.
        String sData = ToString();

        // Write this string to a file.
        StreamWriter sw = new StreamWriter(sFileName);
        sw.Write(sData);
        sw.Flush();
        sw.Dispose();
    }
}
