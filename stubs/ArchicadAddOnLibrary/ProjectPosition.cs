// Part of the stand-in for the add-on's managed library: one project position of the binary streams.
using System.IO;
using System.Text;

namespace ArchicadAddOnLibrary
{
    /// <summary>
    /// A project position, read as WrapperProjectPositionIn.Write writes it
    /// and written as WrapperProjectPositionOut.Read reads it.
    /// </summary>
    internal class ProjectPosition
    {
        private string m_sModelData;
        private bool m_bWindow;
        private int m_iProjectId;
        private int m_iBelegId;
        private int m_iTitleId;
        private int m_iPositionId;
        private int m_iModDate;
        private string m_sModel;
        private string m_sProjectName;
        private string m_sPositionNr;
        private string m_sPositionShortDescription;


        /// <summary>
        /// Read the position from the input stream; the fields that the output has not are skipped.
        /// </summary>
        /// <param name="reader"></param>
        public ProjectPosition(BinaryReader reader)
        {
            reader.ReadString(); // app name
            m_sModelData = reader.ReadString();
            reader.ReadString(); // uuid
            reader.ReadString(); // guid
            reader.ReadInt32(); // language
            reader.ReadUInt32(); // sales area
            reader.ReadBoolean(); // valid project position
            m_bWindow = reader.ReadBoolean();
            m_iProjectId = reader.ReadInt32();
            m_iBelegId = reader.ReadInt32();
            m_iTitleId = reader.ReadInt32();
            m_iPositionId = reader.ReadInt32();
            m_iModDate = reader.ReadInt32();
            m_sModel = reader.ReadString();
            m_sProjectName = reader.ReadString();
            m_sPositionNr = reader.ReadString();
            m_sPositionShortDescription = reader.ReadString();
        }


        public int getProjectId()
        {
            return m_iProjectId;
        }


        /// <summary>
        /// Write the position with its model data as the data bytes.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="sProjectName">The project name to write, null keeps the position's own.</param>
        /// <param name="iTask">The task (ETask) set by the dialog's outcome.</param>
        public void Write(BinaryWriter writer, string sProjectName, int iTask)
        {
            byte[] data = Encoding.UTF8.GetBytes(m_sModelData);

            writer.Write(m_bWindow);
            writer.Write(m_iProjectId);
            writer.Write(m_iBelegId);
            writer.Write(m_iTitleId);
            writer.Write(m_iPositionId);
            writer.Write(m_iModDate);
            writer.Write(m_sModel);
            writer.Write(sProjectName ?? m_sProjectName);
            writer.Write(m_sPositionNr);
            writer.Write(m_sPositionShortDescription);
            writer.Write(iTask);
            writer.Write(data.Length);
            writer.Write(data);
        }


        public override string ToString()
        {
            return "Position " + m_sPositionNr + " (" + m_iPositionId + ") of project " + m_iProjectId + " "
                + m_sProjectName + ": " + m_sPositionShortDescription + ", model " + m_sModel;
        }
    }
}
