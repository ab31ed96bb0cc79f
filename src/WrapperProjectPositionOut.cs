using System;
using System.IO;


/// <summary>
/// This structure transfers data from  the
/// Nuget application using a binary stream.<br />
/// Das Format in diesem Container ist dem Format
/// ModelDataProjectPosition aus der PlanerSoftware
/// Anwendung angelehnt.
/// </summary>
/// <remarks>
/// Dieses File ist nicht wrapped. Bei ‰nderungen ist eine Prozedur wie bei den <br />
/// wrapped Files notwendig.
/// </remarks>
class WrapperProjectPositionOut
{
    /// <summary>
    /// Data comes from a window.
    /// </summary>
    private bool m_bWindow;

    /// <summary>
    /// Project Id.
    /// </summary>
    private int m_iProjectId;

    /// <summary>
    /// Beleg Id.
    /// </summary>
    private int m_iBelegId;

    /// <summary>
    /// TitleId.
    /// </summary>
    private int m_iTitleId;

    /// <summary>
    /// Project Position Id.
    /// </summary>
    private int m_iPositionId;

    /// <summary>
    /// DBEditable's moddate.
    /// </summary>
    private int m_iPositionModDate;

    /// <summary>
    /// Model name.
    /// </summary>
    private string m_sModel;

    /// <summary>
    /// Project name.
    /// </summary>
    private string m_sProjectName;

    /// <summary>
    /// Project position number.
    /// </summary>
    private string m_sPositionNr;

    /// <summary>
    /// Short description.
    /// </summary>
    private string m_sPositionShortDescr;

    /// <summary>
    /// The task (see enumeration ETask).
    /// </summary>
    private ETask m_eTask;

    /// <summary>
    /// Data container.
    /// </summary>
    byte[] m_data;


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="bWindow"></param>
    /// <param name="iProjectId"></param>
    /// <param name="iBelegId"></param>
    /// <param name="iTitleId"></param>
    /// <param name="iPositionId"></param>
    /// <param name="iPositionModDate"></param>
    /// <param name="sModel"></param>
    /// <param name="sProjectName"></param>
    /// <param name="sPositionNr"></param>
    /// <param name="sPositionShortDescr"></param>
    /// <param name="eTask"></param>
    /// <param name="data"></param>
    public WrapperProjectPositionOut(bool bWindow,
                                     int iProjectId,
                                     int iBelegId,
                                     int iTitleId,
                                     int iPositionId,
                                     int iPositionModDate,
                                     string sModel,
                                     string sProjectName,
                                     string sPositionNr,
                                     string sPositionShortDescr,
                                     ETask eTask,
                                     byte[] data)
    {
        m_bWindow = bWindow;
        m_iProjectId = iProjectId;
        m_iBelegId = iBelegId;
        m_iTitleId = iTitleId;
        m_iPositionId = iPositionId;
        m_iPositionModDate = iPositionModDate;
        m_sModel = sModel;
        m_sProjectName = sProjectName;
        m_sPositionNr = sPositionNr;
        m_sPositionShortDescr = sPositionShortDescr;
        m_eTask = eTask;
        // Keeps the caller's array reference, so later changes to that array show through getData.
        m_data = data;
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    public WrapperProjectPositionOut()
    {
        // Defaults: window true, project and position ids -1, strings empty, no data. BelegId,
        // TitleId and the mod date stay 0.
        m_bWindow = true;
        m_iProjectId = -1;
        m_iPositionId = -1;
        m_sModel = string.Empty;
        m_sProjectName = string.Empty;
        m_sPositionNr = string.Empty;
        m_sPositionShortDescr = string.Empty;
        m_eTask = ETask.DialogCloseNoChanges;
        m_data = null;
    }

    
    public bool getWindow()
    {
        return m_bWindow;
    }

    
    public int getProjectId()
    {
        return m_iProjectId;
    }

    
    public int getBelegId()
    {
        return m_iBelegId;
    }

    
    public int getTitleId()
    {
        return m_iTitleId;
    }

    
    public int getPositionId()
    {
        return m_iPositionId;
    }

    
    public int getPositionModDate()
    {
        return m_iPositionModDate;
    }

    
    public string getModel()
    {
        return m_sModel;
    }

    
    public string getProjectName()
    {
        return m_sProjectName;
    }

    
    public string getPositionNr()
    {
        return m_sPositionNr;
    }

    
    public string getPositionShortDescr()
    {
        return m_sPositionShortDescr;
    }

    
    public ETask getTask()
    {
        return m_eTask;
    }

    
    public byte[] getData()
    {
        // Can be null, as the default constructor leaves it unset.
        return m_data;
    }


    /// <summary>
    /// Create a wrapper project position using a binary reader.
    /// </summary>
    /// <param name="reader"></param>
    /// <returns></returns>
    public bool Read(BinaryReader reader)
    {
        try
        {
            // Field order must match the writer of this record: a bool, five Int32, four strings,
            // the task as Int32, then an Int32 byte count and the bytes. With empty strings and no
            // data that is 1 + 20 + 4 + 4 + 4 = 33 bytes. A null reader or a short stream throws
            // and returns false. Fields read before the failure stay overwritten.
            m_bWindow = reader.ReadBoolean();
            m_iProjectId = reader.ReadInt32();
            m_iBelegId = reader.ReadInt32();
            m_iTitleId = reader.ReadInt32();
            m_iPositionId = reader.ReadInt32();
            m_iPositionModDate = reader.ReadInt32();
            m_sModel = reader.ReadString();
            m_sProjectName = reader.ReadString();
            m_sPositionNr = reader.ReadString();
            m_sPositionShortDescr = reader.ReadString();
            // The cast does not check the value, so any int becomes an ETask. ConvertTask maps
            // undefined ones to DialogCloseNoChanges.
            m_eTask = (ETask)reader.ReadInt32();

            int iLength = reader.ReadInt32();
            // ReadBytes returns fewer bytes instead of throwing when the stream ends early, so
            // m_data can be shorter than iLength. A negative length throws and makes Read return
            // false.
            m_data = reader.ReadBytes(iLength);

            return true;
        }
        catch (System.Exception)
        {
        }

        return false;
    }


    /// <summary>
    /// Create a new wrapper project position. Data are written in a byte array.
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool FromBinary(byte[] data)
    {
        if (data != null)
        {
            try
            {
                // Create a stream using the sent data field.
                MemoryStream memoryStream = new MemoryStream(data);

                // Wrap a binary reader around the data field.
                BinaryReader reader = new BinaryReader(memoryStream);

                // Read all relevant entries and add them to the wrapper position container.
                bool bOk = Read(reader);

                // Reads exactly one record and ignores any bytes after it. Null data returns
                // false.
                if (bOk == true)
                    return true;
            }
            catch (System.Exception)
            {
            }
        }

        return false;
    }
}
