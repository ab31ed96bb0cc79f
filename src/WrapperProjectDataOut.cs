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
class WrapperProjectDataOut
{
    /// <summary>
    /// The list containing the actual data.
    /// </summary>
    private List<WrapperProjectPositionOut> m_data;


    /// <summary>
    /// Constructor.
    /// </summary>
    public WrapperProjectDataOut()
    {
        m_data = new List<WrapperProjectPositionOut>();
    }


    /// <summary>
    /// Add a new entry to the arry of container
    /// to provide a list of project data.
    /// </summary>
    /// <param name="wrapperProjectPositionOut"></param>
    public void Add(WrapperProjectPositionOut wrapperProjectPositionOut)
    {
        int iPositionId;
        int iProjectId;

        bool bWindow = wrapperProjectPositionOut.getWindow();
        iPositionId = wrapperProjectPositionOut.getPositionId();
        iProjectId = wrapperProjectPositionOut.getProjectId();

        // The duplicate key is project id, position id and window flag together. A second entry
        // with the same key is dropped and the first is kept, whatever its other fields hold.
        bool bExists = Find(iProjectId, iPositionId, bWindow);

        if (bExists == false)
        {
            m_data.Add(wrapperProjectPositionOut);
        }
    }


    /// <summary>
    /// Test wether position data already exists in the container.
    /// </summary>
    /// <param name="iProjectId"></param>
    /// <param name="iPositionId"></param>
    /// <returns></returns>
    public bool Find(int iProjectId, int iPositionId, bool bWindow)
    {
        // Linear scan, so each Add costs O(n) and filling n entries costs O(n²).
        foreach(WrapperProjectPositionOut item in m_data)
        {
            if (item.getProjectId() == iProjectId &&
                item.getPositionId() == iPositionId &&
                item.getWindow() == bWindow)
            {
                return true;
            }
        }

        return false;
    }


    public int GetCount()
    {
        return m_data.Count;
    }


    public WrapperProjectPositionOut GetItem(int iIndex)
    {
        // Throws ArgumentOutOfRangeException unless 0 <= iIndex < GetCount().
        return m_data[iIndex];
    }

    /// <summary>
    /// Create this project data container using a binary data field.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool FromBinary(byte[] data)
    {
        // Appends to the current content and adds straight to the list, so the duplicate check in
        // Add is not applied to entries read here.
        if (data != null)
        {
            try
            {
                // Create memory stream objects.
                MemoryStream memoryStream = new MemoryStream(data);

                // Encapsulate the memory stream and allow for binary reads.
                BinaryReader reader = new BinaryReader(memoryStream);

                // Read in the first value after data.
                int length = reader.ReadInt32();

                // This variable contains a constructed object.
                WrapperProjectPositionOut wrapperProjectPositionOut;

                // Run through all elements one after another.
                for (int i = 0; i < length; i++)
                {
                    // Create a new wrapper project position.
                    wrapperProjectPositionOut = new WrapperProjectPositionOut();

                    // Fill the wrapper project position to the input container.
                    bool bOk = wrapperProjectPositionOut.Read(reader);

                    // Add the object to the data container.
                    if (bOk == true)
                        m_data.Add(wrapperProjectPositionOut);
                }

                // True even when some entries failed to read and were skipped. A count of 0 or
                // less adds nothing. Fewer than 4 bytes, or an exception mid-list, returns false
                // with the entries read so far kept.
                return true;
            }
            catch (System.Exception)
            {
            }
        }

        return false;
    }
}
