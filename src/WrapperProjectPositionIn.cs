using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// This structure transfers data to the
/// Nuget application using a binary stream.<br />
/// Das Format in diesem Container ist dem Format
/// ModelDataProjectPosition aus der PlanerSoftware
/// Anwendung angelehnt.
/// </summary>
/// <remarks>
/// Dieses File ist nicht wrapped. Bei ‰nderungen ist eine Prozedur wie bei den <br />
/// wrapped Files notwendig.
/// </remarks>
class WrapperProjectPositionIn
{
    /// <summary>
    /// The application name.
    /// </summary>
    private string m_sAppName;

    /// <summary>
    /// Model Data.
    /// </summary>
    private string m_sModelData;

    /// <summary>
    /// Unique Id.
    /// </summary>
    private string m_sUuid;

    /// <summary>
    /// GUID. Full world wide unique id.
    /// </summary>
    private string m_sGuid;

    /// <summary>
    /// Language
    /// </summary>
    private int m_iLanguage;

    /// <summary>
    /// List of all sales area in which this
    /// project should make the data available.
    /// </summary>
    private uint m_uiSalesArea;

    /// <summary>
    /// Project position not empty.
    /// </summary>
    private bool m_bValidProjectPosition;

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
    /// Mod date.
    /// </summary>
    private int m_iModDate;

    /// <summary>
    /// The model name in the project.
    /// </summary>
    private string m_sProjectPositionModel;

    /// <summary>
    /// Project name.
    /// </summary>
    private string m_sProjectName;

    /// <summary>
    /// Project position number.
    /// </summary>
    private string m_sPositionNr;

    /// <summary>
    /// Short description of the position.
    /// </summary>
    private string m_sPositionShortDescription;


    /// <summary>
    /// Stores the values as given without checks. Null strings are accepted here but make Write
    /// fail later.
    /// </summary>
    public WrapperProjectPositionIn(String sAppName,
                                    String sModelData,
                                    String sUuid,
                                    String sGuid,
                                    int iLanguage,
                                    uint uiSalesArea,
                                    bool bValidProjectPosition,
                                    bool bWindow,
                                    int iProjectId,
                                    int iBelegId,
                                    int iTitleId,
                                    int iPositionId,
                                    int iModDate,
                                    String sProjectPositionModel,
                                    String sProjectName,
                                    String sPositionNr,
                                    String sPositionShortDescription)
    {
        m_sAppName = sAppName;
        m_sModelData = sModelData;
        m_sUuid = sUuid;
        m_sGuid = sGuid;
        m_iLanguage = iLanguage;
        m_uiSalesArea = uiSalesArea;  
        m_bValidProjectPosition = bValidProjectPosition;
        m_bWindow = bWindow;
        m_iProjectId = iProjectId;
        m_iBelegId = iBelegId;
        m_iTitleId = iTitleId;
        m_iPositionId = iPositionId;
        m_iModDate = iModDate;
        m_sProjectPositionModel = sProjectPositionModel;
        m_sProjectName = sProjectName;
        m_sPositionNr = sPositionNr;
        m_sPositionShortDescription = sPositionShortDescription;
    }
    
    
    public String getAppName()
    {
        return m_sAppName;
    }

    
    public String getModelData()
    {
        return m_sModelData;
    }

    
    public String getUuid()
    {
        return m_sUuid;
    }

    
    public String getGuid()
    {
        return m_sGuid;
    }

    
    public int getLanguage()
    {
        return m_iLanguage;
    }

    
    public uint getSalesArea()
    {
        return m_uiSalesArea;
    }

    
    /// <summary>
    /// Project position not empty.
    /// </summary>
    /// <returns></returns>
    public bool getValidProjectPosition()
    {
        return m_bValidProjectPosition;    
    }

    
    public bool getWindow()
    {
        return m_bWindow;
    }

    
    public int getProjectId()
    {
        return m_iProjectId;
    }

    
    public int getPositionId()
    {
        return m_iPositionId;
    }

    
    public int getModDate()
    {
        return m_iModDate;
    }

    
    public String getProjectPositionModel()
    {
        return m_sProjectPositionModel;
    }

    
    public String getProjectName()
    {
        return m_sProjectName;
    }

    
    public String getPositionNr()
    {
        return m_sPositionNr;
    }

    
    public String getPositionShortDescription()
    {
        return m_sPositionShortDescription;
    }


    /// <summary>
    /// Write this container to the provided
    /// binary writer.
    /// </summary>
    /// <param name="writer"></param>
    /// <returns></returns>
    public bool Write(BinaryWriter writer)
    {
        // A null writer returns false without writing anything.
        if (writer != null)
        {
            try
            {
                // The order of these writes is the record layout; reordering or changing a field
                // type changes the format the reading side expects. Strings go out as a 7-bit
                // length prefix plus UTF-8 bytes, ints and the uint as 4 bytes little-endian,
                // bools as 1 byte. With all eight strings empty a record is 8 + 7×4 + 2 = 38
                // bytes. A null string throws, which returns false with the fields before it
                // already in the stream, so every string field must be non-null.
                writer.Write(m_sAppName);
                writer.Write(m_sModelData);
                writer.Write(m_sUuid);
                writer.Write(m_sGuid);
                writer.Write(m_iLanguage);
                // Written as 4 unsigned bytes. Read back as Int32, the bits are the same but
                // values above int.MaxValue turn negative.
                writer.Write(m_uiSalesArea);
                writer.Write(m_bValidProjectPosition);
                writer.Write(m_bWindow);
                writer.Write(m_iProjectId);
                writer.Write(m_iBelegId);
                writer.Write(m_iTitleId);
                writer.Write(m_iPositionId);
                writer.Write(m_iModDate);
                writer.Write(m_sProjectPositionModel);
                writer.Write(m_sProjectName);
                writer.Write(m_sPositionNr);
                writer.Write(m_sPositionShortDescription);

                return true;
            }
            catch (System.Exception)
            {
            }
        }

        return false;
    }


    /// <summary>
    /// Create a string using the container's member variables.
    /// </summary>
    /// <returns></returns>
    public override String ToString()
    {
        // BelegId and TitleId are not part of this text, and some labels differ from the field
        // names (PositionId appears as m_iProjectPositionId). The output does not map one-to-one
        // to the binary record.
        String s = string.Empty;
        s += "m_sAppName:                   " + m_sAppName + System.Environment.NewLine;
        s += "m_sModelData:                 " + m_sModelData + System.Environment.NewLine;
        s += "m_sUuid:                      " + m_sUuid + System.Environment.NewLine;
        s += "m_sGuid:                      " + m_sGuid + System.Environment.NewLine;
        s += "m_iLanguage:                  " + m_iLanguage.ToString() + System.Environment.NewLine;
        s += "m_uiSalesArea:                " + m_uiSalesArea.ToString() + System.Environment.NewLine;
        s += "m_bValidProjectPosition:      " + m_bValidProjectPosition.ToString() + System.Environment.NewLine;
        s += "m_bWindow:                    " + m_bWindow.ToString() + System.Environment.NewLine;
        s += "m_iProjectId:                 " + m_iProjectId.ToString() + System.Environment.NewLine;
        s += "m_iProjectPositionId:         " + m_iPositionId.ToString() + System.Environment.NewLine;
        s += "m_iModDate:                   " + m_iModDate.ToString() + System.Environment.NewLine;
        s += "m_sProjectPositionModel:      " + m_sProjectPositionModel + System.Environment.NewLine;
        s += "m_sProjectName:               " + m_sProjectName + System.Environment.NewLine;
        s += "m_sProjectPositionNr:         " + m_sPositionNr + System.Environment.NewLine;
        s += "m_sProjectPositionShortDescr: " + m_sPositionShortDescription + System.Environment.NewLine;

        return s;
    }
}
