// Stand-in for the add-on's managed library (ArchicadAddOnLibrary.dll, the maker's), which Wrapper loads by reflection.
// Its browser dialogs and message boxes are plain console dialogs: they write to standard output and read
// the user's answer as one line from standard input. Downloads are real HTTP, encryption is real AES.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace ArchicadAddOnLibrary
{
    /// <summary>
    /// The class that Wrapper binds its methods to by name.
    /// </summary>
    public class Interface
    {
        // Dialog results as Wrapper's enums number them.
        private const short s_nDialogResultNone = 0;
        private const short s_nDialogResultOk = 1;
        private const short s_nDialogResultCancel = 2;
        private const short s_nDialogResultNextPage = 3; // dashboard and position modification
        private const short s_nDialogResultPositions = 4; // dashboard: Modification, position modification: LoadOnly
        private const short s_nDialogResultPositionSelectionCreateProject = 3;
        private const short s_nDialogResultPositionSelectionUseCurrentPosition = 4;
        private const short s_nDialogResultProjectCreateOk = 0;
        private const short s_nDialogResultProjectCreateCancel = 1;

        // Tasks as ETask numbers them.
        private const int s_iTaskDialogCloseNoChanges = 0;
        private const int s_iTaskDialogCloseWithChanges = 1;
        private const int s_iTaskChangePosition = 2;
        private const int s_iTaskCreateNew = 3;

        private const int s_iBrowserTimeoutSeconds = 100;

        /// <summary>
        /// The stand-in's texts by language, numbered from 1.
        /// </summary>
        private static readonly Dictionary<string, string[]> s_texts = new Dictionary<string, string[]>
        {
            { "DEU", new string[] { "Projekt auswählen", "Positionen", "Einstellungen", "Projekt anlegen" } },
            { "ENG", new string[] { "Select project", "Positions", "Settings", "Create project" } }
        };

        private string m_sLanguage;
        private string m_sSelectedProject;
        private int m_iLastId;
        private int m_iAddedPositions;


        public bool Initialize(ref string sMessage, string sLanguageArchicad)
        {
            m_sLanguage = sLanguageArchicad;
            sMessage = "ArchicadAddOnLibrary stand-in initialized, language " + sLanguageArchicad;
            return true;
        }


        public bool Uninitialize(ref string sMessage, string sArchicadVersion)
        {
            sMessage = "ArchicadAddOnLibrary stand-in uninitialized, Archicad version " + sArchicadVersion;
            return true;
        }


        public void ShowMessageBoxError(string sText)
        {
            Console.WriteLine("Error: " + sText);
        }


        public void ShowMessageBoxUpdate(bool bUpdateMandatory, bool bAutoUpdateActive)
        {
            Console.WriteLine("A new version is available (update mandatory: " + bUpdateMandatory + ", auto update active: " + bAutoUpdateActive + ")");
        }


        public bool DownloadString(out string sStringDownloaded, out string sErrorMessage, string sUrl, int iTimeoutSeconds)
        {
            bool bOk = Fetch(out byte[] data, out sErrorMessage, sUrl, null, iTimeoutSeconds);
            sStringDownloaded = bOk ? Encoding.UTF8.GetString(data) : null;
            return bOk;
        }


        public bool OpenBrowser(out byte[] downloadedData, out string sErrorMessage, string sUrl, string sTitle)
        {
            return Fetch(out downloadedData, out sErrorMessage, sUrl, null, s_iBrowserTimeoutSeconds);
        }


        public bool OpenBrowserWithPost(out byte[] downloadedData, out string sErrorMessage, string sUrl, string sPostData, string sDialogTitle)
        {
            return Fetch(out downloadedData, out sErrorMessage, sUrl, sPostData, s_iBrowserTimeoutSeconds);
        }


        public bool OpenBrowserForProjectSelection(out byte[] output, out string sNameSelectedProject, out string sErrorMessage,
                                                   string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl, string sUrl, string sTitle,
                                                   string sArchicadVersion, string sPlatform, bool bFirstCall, byte[] input)
        {
            List<ProjectPosition> positions = ReadPositions(input);
            sNameSelectedProject = Ask(sTitle, positions, "Project name (empty cancels)");
            output = null;
            sErrorMessage = null;
            if (string.IsNullOrEmpty(sNameSelectedProject))
            {
                sErrorMessage = "No project selected";
                return false;
            }
            output = ToBinary(positions, sNameSelectedProject, s_iTaskDialogCloseWithChanges);
            m_sSelectedProject = sNameSelectedProject;
            return true;
        }


        public bool OpenBrowserForProjectModification(out byte[] output, out string sNameSelectedProject, out string sErrorMessage,
                                                      string sUrl, string sTitle, string sArchicadVersion, string sPlatform, byte[] input,
                                                      int iProjectId)
        {
            List<ProjectPosition> positions = ReadPositions(input).FindAll(position => position.getProjectId() == iProjectId);
            sNameSelectedProject = Ask(sTitle, positions, "Project name (empty cancels)");
            output = null;
            sErrorMessage = null;
            if (string.IsNullOrEmpty(sNameSelectedProject))
            {
                sErrorMessage = "Project modification cancelled";
                return false;
            }
            output = ToBinary(positions, sNameSelectedProject, s_iTaskChangePosition);
            return true;
        }


        public short OpenBrowserForDashboard(out byte[] downloadedData, out byte[] output, out string sNameSelectedProject, out string sErrorMessage,
                                             string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl, string sUrl, string sTitle,
                                             string sArchicadVersion, string sPlatform, byte[] input)
        {
            return OpenPortalPage(out downloadedData, out output, out sNameSelectedProject, out sErrorMessage, sUrl, null, sTitle, input,
                                  "modify", s_iTaskChangePosition, "Dashboard cancelled");
        }


        public short OpenBrowserForPositionModification(out byte[] downloadedData, out byte[] output, out string sNameSelectedProject, out string sErrorMessage,
                                                        string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl, string sUrl, string sPostData,
                                                        string sTitle, string sArchicadVersion, string sPlatform, byte[] input)
        {
            return OpenPortalPage(out downloadedData, out output, out sNameSelectedProject, out sErrorMessage, sUrl, sPostData, sTitle, input,
                                  "load", s_iTaskDialogCloseNoChanges, "Position modification cancelled");
        }


        public short OpenPositionSelectionDialog(out byte[] output, out string sErrorMessage, string sArchicadVersion, string sPlatform, byte[] input)
        {
            List<ProjectPosition> positions = ReadPositions(input);
            string sAnswer = Ask("Position selection", positions, "ok | create | current (empty cancels)");
            output = null;
            sErrorMessage = null;
            switch (sAnswer)
            {
                case "ok":
                    output = ToBinary(positions, null, s_iTaskChangePosition);
                    return s_nDialogResultOk;
                case "create":
                    return s_nDialogResultPositionSelectionCreateProject;
                case "current":
                    return s_nDialogResultPositionSelectionUseCurrentPosition;
            }
            sErrorMessage = "Position selection cancelled";
            return s_nDialogResultCancel;
        }


        public short OpenProjectCreateDialog(out int iProjectId, out int iBelegId, out int iTitleId, out string sProjectName, out string sErrorMessage,
                                             string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl, int iAmountPositionsToAdd,
                                             int iLanguage, uint iSalesArea)
        {
            Console.WriteLine("Create project for " + iAmountPositionsToAdd + " positions (language " + iLanguage + ", sales area " + iSalesArea + ")");
            Console.Write("Project name (empty cancels): ");
            sProjectName = Console.ReadLine();
            iProjectId = iBelegId = iTitleId = 0;
            sErrorMessage = null;
            if (string.IsNullOrEmpty(sProjectName))
            {
                sErrorMessage = "Project creation cancelled";
                return s_nDialogResultProjectCreateCancel;
            }
            iProjectId = ++m_iLastId;
            iBelegId = ++m_iLastId;
            iTitleId = ++m_iLastId;
            return s_nDialogResultProjectCreateOk;
        }


        public bool AddProjectPosition(out byte[] output, out string sErrorMessage, string sArchicadVersion, string sPlatform, byte[] input, int iPositionIndex)
        {
            List<ProjectPosition> positions = ReadPositions(input);
            output = null;
            sErrorMessage = null;
            if (iPositionIndex < 0 || iPositionIndex >= positions.Count)
            {
                sErrorMessage = "No position at index " + iPositionIndex;
                return false;
            }
            MemoryStream stream = new MemoryStream();
            positions[iPositionIndex].Write(new BinaryWriter(stream), null, s_iTaskCreateNew);
            output = stream.ToArray();
            m_iAddedPositions++;
            return true;
        }


        public bool FinishAddProjectPositions(out string sErrorMessage)
        {
            bool bAdded = m_iAddedPositions > 0;
            m_iAddedPositions = 0;
            sErrorMessage = bAdded ? null : "No positions were added";
            return bAdded;
        }


        public object ResetSelectedProject()
        {
            string sSelectedProject = m_sSelectedProject;
            m_sSelectedProject = null;
            return sSelectedProject;
        }


        public bool OpenSettings(out string sUserNameOut, out string sPasswordOut, string sUserNameIn, string sPasswordIn, bool bNewVersionAvailable)
        {
            Console.WriteLine("Settings (user " + sUserNameIn + ", new version available: " + bNewVersionAvailable + ")");
            Console.Write("User name (empty cancels): ");
            sUserNameOut = Console.ReadLine();
            Console.Write("Password: ");
            sPasswordOut = Console.ReadLine();
            return !string.IsNullOrEmpty(sUserNameOut);
        }


        public string Encrypt(string sPlainText, string sPassword)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            using Aes aes = Aes.Create();
            aes.Key = DeriveKey(sPassword, salt);
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(sPlainText), aes.IV);
            return Convert.ToBase64String([.. salt, .. aes.IV, .. cipher]);
        }


        public string Decrypt(string sEncryptedText, string sPassword)
        {
            byte[] data = Convert.FromBase64String(sEncryptedText);
            using Aes aes = Aes.Create();
            aes.Key = DeriveKey(sPassword, data[..16]);
            return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(32), data.AsSpan(16, 16)));
        }


        public string GetText(int iTextNumber, int iLastIndex)
        {
            if (iTextNumber < 1 || iTextNumber > iLastIndex || !s_texts.TryGetValue(m_sLanguage, out string[] texts) || iTextNumber > texts.Length)
            {
                return null;
            }
            return texts[iTextNumber - 1];
        }


        /// <summary>
        /// GET the URL, or POST the post data to it, within the timeout.
        /// </summary>
        private static bool Fetch(out byte[] data, out string sErrorMessage, string sUrl, string sPostData, int iTimeoutSeconds)
        {
            data = null;
            sErrorMessage = null;
            try
            {
                using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(iTimeoutSeconds) };
                using HttpRequestMessage request = new HttpRequestMessage(sPostData == null ? HttpMethod.Get : HttpMethod.Post, sUrl);
                if (sPostData != null)
                {
                    request.Content = new StringContent(sPostData, Encoding.UTF8, "application/x-www-form-urlencoded");
                }
                using HttpResponseMessage response = client.Send(request);
                response.EnsureSuccessStatusCode();
                data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                return true;
            }
            catch (Exception ex)
            {
                sErrorMessage = ex.Message;
                return false;
            }
        }


        private static byte[] DeriveKey(string sPassword, byte[] salt)
        {
            return Rfc2898DeriveBytes.Pbkdf2(sPassword, salt, 100000, HashAlgorithmName.SHA256, 32);
        }


        /// <summary>
        /// The dashboard and the position modification page: "ok NAME", "next" (GET the URL, or POST the post data to it)
        /// or "POSITIONS NAME", which answers the input positions under that name.
        /// </summary>
        private static short OpenPortalPage(out byte[] downloadedData, out byte[] output, out string sNameSelectedProject, out string sErrorMessage,
                                            string sUrl, string sPostData, string sTitle, byte[] input,
                                            string sPositionsAnswer, int iTask, string sCancelMessage)
        {
            List<ProjectPosition> positions = ReadPositions(input);
            string sAnswer = Ask(sTitle, positions, "ok NAME | next | " + sPositionsAnswer + " NAME (empty cancels)");
            string sVerb = SplitAnswer(sAnswer, out sNameSelectedProject);
            downloadedData = null;
            output = null;
            sErrorMessage = null;
            if (sVerb == "ok")
            {
                return s_nDialogResultOk;
            }
            if (sVerb == "next")
            {
                return Fetch(out downloadedData, out sErrorMessage, sUrl, sPostData, s_iBrowserTimeoutSeconds) ? s_nDialogResultNextPage : s_nDialogResultNone;
            }
            if (sVerb == sPositionsAnswer)
            {
                output = ToBinary(positions, sNameSelectedProject, iTask);
                return s_nDialogResultPositions;
            }
            sErrorMessage = sCancelMessage;
            return s_nDialogResultCancel;
        }


        /// <summary>
        /// Read the positions as WrapperProjectDataIn.ToBinary writes them.
        /// </summary>
        private static List<ProjectPosition> ReadPositions(byte[] input)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(input));
            List<ProjectPosition> positions = new List<ProjectPosition>();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                positions.Add(new ProjectPosition(reader));
            }
            return positions;
        }


        /// <summary>
        /// Write the positions as WrapperProjectDataOut.FromBinary reads them.
        /// </summary>
        private static byte[] ToBinary(List<ProjectPosition> positions, string sProjectName, int iTask)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(positions.Count);
            foreach (ProjectPosition position in positions)
            {
                position.Write(writer, sProjectName, iTask);
            }
            return stream.ToArray();
        }


        /// <summary>
        /// The dialog's window: its title and the input positions, then the user's answer.
        /// </summary>
        private static string Ask(string sTitle, List<ProjectPosition> positions, string sPrompt)
        {
            Console.WriteLine(sTitle);
            foreach (ProjectPosition position in positions)
            {
                Console.WriteLine("  " + position);
            }
            Console.Write(sPrompt + ": ");
            return Console.ReadLine();
        }


        /// <summary>
        /// Split an answer such as "ok NAME" into its verb and its name.
        /// </summary>
        private static string SplitAnswer(string sAnswer, out string sName)
        {
            string[] parts = (sAnswer ?? string.Empty).Split(' ', 2);
            sName = parts.Length > 1 ? parts[1] : null;
            return parts[0];
        }
    }
}
