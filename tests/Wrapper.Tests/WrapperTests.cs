/*
 * Drives the Wrapper singleton and Module1's static functions end to end. Dialog answers come from
 * a console input that each test replaces with a StringReader script, and downloads go to a local
 * HttpListener that echoes back the request. The constructor redirects Console.Out to a
 * StringWriter and calls Init before every test, and Dispose restores both console streams. Each
 * dialog call reads its answer in turn from the script. A trailing empty line answers the call
 * that should end in cancellation or failure. Results come back through the return value and
 * through ref parameters: names, error messages and WrapperProjectDataOut.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Wrapper and Module1 as the add-on's native code drives them, through the add-on library
/// that Init loads (the stand-in in stubs/). One class: the singleton and the console are shared.
/// </summary>
public class WrapperTests : IDisposable
{
    /// <summary>
    /// A web server on loopback that answers each request with its method, path and body.
    /// </summary>
    private static readonly string s_sUrl = StartServer();

    /// <summary>
    /// Saved so Dispose can put the console back; xUnit builds a new instance for each test, so
    /// these hold whatever was current when that test started.
    /// </summary>
    private readonly TextWriter m_consoleOut = Console.Out;
    private readonly TextReader m_consoleIn = Console.In;
    private readonly StringWriter m_output = new StringWriter();
    /// <summary>
    /// The shared singleton, so its state carries over from one test to the next within this class.
    /// </summary>
    private readonly Wrapper m_wrapper = Wrapper.Instance();
    private string m_sMessage;


    public WrapperTests()
    {
        // Output is captured before Init, so anything printed during the test lands in m_output,
        // where the Module1 and dialog tests search for it.
        Console.SetOut(m_output);
        // Loads the library copied next to the test assembly; the "DEU" argument comes back inside
        // m_sMessage, as the first test checks.
        Assert.True(m_wrapper.Init(ref m_sMessage, Path.Combine(AppContext.BaseDirectory, "ArchicadAddOnLibrary.dll"), "DEU"));
    }


    public void Dispose()
    {
        Console.SetOut(m_consoleOut);
        // Restored as well because many tests replace Console.In with a script.
        Console.SetIn(m_consoleIn);
    }


    [Fact]
    public void InitAndUninit_HandOnTheLibrarysMessages()
    {
        // m_sMessage was filled by the constructor's Init.
        Assert.Contains("DEU", m_sMessage);

        string sMessage = null;
        // Uninit hands its argument on in its message, as Init does; the next test's constructor
        // calls Init again.
        Assert.True(m_wrapper.Uninit(ref sMessage, "27"));
        Assert.Contains("27", sMessage);
    }


    [Fact]
    public void Init_OfAnAssemblyWithoutTheInterface_IsFalse()
    {
        string sMessage = null;

        // The Wrapper's own assembly loads but lacks the interface Init looks for; Init then
        // returns false and leaves the message null.
        Assert.False(m_wrapper.Init(ref sMessage, typeof(Wrapper).Assembly.Location, "DEU"));
        Assert.Null(sMessage);
    }


    [Fact]
    public void GetText_AnswersTheTextUpToTheLastIndex()
    {
        // Index pair (1, 4) has a text; (4, 3) has none and yields null rather than throwing.
        Assert.Equal("Projekt auswählen", m_wrapper.GetText(1, 4));
        Assert.Null(m_wrapper.GetText(4, 3));
    }


    [Fact]
    public unsafe void Module1_MessageBoxes_ShowTheirText()
    {
        // fixed pins the string so the pointer stays valid while Module1 reads it.
        fixed (char* pText = "Verbindung fehlgeschlagen")
        {
            GS.UniString uniString;
            *(char**)&uniString = pText;
            Module1.ShowMessageBoxError(&uniString);
        }
        Module1.ShowMessageBoxUpdate(true, false);

        // Both message boxes print to Console.Out, which m_output captured in the constructor.
        Assert.Contains("Error: Verbindung fehlgeschlagen", m_output.ToString());
        Assert.Contains("update mandatory: True, auto update active: False", m_output.ToString());
    }


    [Fact]
    public unsafe void Module1_CreateAttributeIndex_WritesTheIndex()
    {
        API_AttributeIndex attributeIndex;

        // Writes 42 into the first int of the given struct and returns the same pointer.
        API_AttributeIndex* pResult = Module1.ACAPI_CreateAttributeIndex(&attributeIndex, 42);

        Assert.True(pResult == &attributeIndex);
        Assert.Equal(42, *(int*)pResult);
    }


    [Fact]
    public void Downloads_AnswerWhatTheUrlAnswers()
    {
        string sText = null, sErrorMessage = null;
        byte[] data = null;

        // The echo server answers with method, path and an empty body, hence the trailing space.
        Assert.True(m_wrapper.DownloadString(ref sText, ref sErrorMessage, s_sUrl + "version", 5));
        Assert.Equal("GET /version ", sText);

        // OpenBrowser fetches with GET and returns the raw bytes in data.
        Assert.True(m_wrapper.OpenBrowser(ref data, ref sErrorMessage, s_sUrl + "page", "Portal"));
        Assert.Equal("GET /page ", Encoding.UTF8.GetString(data));

        // The body is posted as given and echoed back after the path.
        Assert.True(m_wrapper.OpenBrowserWithPost(ref data, ref sErrorMessage, s_sUrl + "login", "user=anna", "Portal"));
        Assert.Equal("POST /login user=anna", Encoding.UTF8.GetString(data));
        // After three successful calls the error message is still untouched.
        Assert.Null(sErrorMessage);
    }


    [Fact]
    public void Downloads_FromAClosedPort_AreFalseWithAMessage()
    {
        // FreePort has already released its port, so nothing listens there and the connection
        // fails.
        string sUrl = "http://127.0.0.1:" + FreePort() + "/";
        string sText = null, sErrorMessage = null;
        byte[] data = null;

        Assert.False(m_wrapper.DownloadString(ref sText, ref sErrorMessage, sUrl, 5));
        Assert.Null(sText);
        Assert.False(string.IsNullOrEmpty(sErrorMessage));

        // Reset so the next assertion proves OpenBrowserWithPost sets its own message.
        sErrorMessage = null;
        Assert.False(m_wrapper.OpenBrowserWithPost(ref data, ref sErrorMessage, sUrl, "user=anna", "Portal"));
        Assert.False(string.IsNullOrEmpty(sErrorMessage));
    }


    [Fact]
    public void OpenBrowserForProjectSelection_AnswersTheChosenProject()
    {
        WrapperProjectDataOut dataOut = null;
        string sName = null, sErrorMessage = null;
        // The first line is the project chosen by the first call; the empty line makes the second
        // call find no selection.
        Console.SetIn(new StringReader("Haus Nord\n\n"));

        Assert.True(m_wrapper.OpenBrowserForProjectSelection(ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl,
                                                             "Projekt auswählen", "27", "Linux", true, TestPositions.CreateData((1, 2), (1, 3))));

        // The dialog title is printed to the console.
        Assert.Contains("Projekt auswählen", m_output.ToString());
        Assert.Equal("Haus Nord", sName);
        // Every input position comes back with the chosen name and DialogCloseWithChanges.
        Assert.Equal(2, dataOut.GetCount());
        TestPositions.AssertCarriedOver(dataOut.GetItem(0), 1, 2, "Haus Nord", ETask.DialogCloseWithChanges);
        TestPositions.AssertCarriedOver(dataOut.GetItem(1), 1, 3, "Haus Nord", ETask.DialogCloseWithChanges);
        // A selection is held until reset: the first reset reports one, the second finds none.
        Assert.True(Module1.ResetSelectedProject());
        Assert.False(Module1.ResetSelectedProject());

        sName = null;
        Assert.False(m_wrapper.OpenBrowserForProjectSelection(ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl,
                                                              "Projekt auswählen", "27", "Linux", false, TestPositions.CreateData((1, 2))));
        Assert.Equal("No project selected", sErrorMessage);
        // The failed selection stored nothing to reset.
        Assert.False(Module1.ResetSelectedProject());
    }


    [Fact]
    public void OpenBrowserForProjectModification_AnswersThePositionsOfTheProject()
    {
        WrapperProjectDataOut dataOut = null;
        string sName = null, sErrorMessage = null;
        Console.SetIn(new StringReader("Haus Süd\n\n"));

        // The last argument picks project 4, so of the three positions (project ids 1, 4, 1) only
        // (4, 3) is returned.
        Assert.True(m_wrapper.OpenBrowserForProjectModification(ref dataOut, ref sName, ref sErrorMessage, s_sUrl, "Projekt ändern", "27", "Linux",
                                                                TestPositions.CreateData((1, 2), (4, 3), (1, 5)), 4));

        Assert.Equal("Haus Süd", sName);
        Assert.Equal(1, dataOut.GetCount());
        TestPositions.AssertCarriedOver(dataOut.GetItem(0), 4, 3, "Haus Süd", ETask.ChangePosition);

        Assert.False(m_wrapper.OpenBrowserForProjectModification(ref dataOut, ref sName, ref sErrorMessage, s_sUrl, "Projekt ändern", "27", "Linux",
                                                                 TestPositions.CreateData((4, 3)), 4));
        Assert.Equal("Project modification cancelled", sErrorMessage);
    }


    [Fact]
    public void OpenBrowserForDashboard_HandlesEachOutcome()
    {
        byte[] data = null;
        WrapperProjectDataOut dataOut = null;
        string sName = null, sErrorMessage = null;
        WrapperProjectDataIn dataIn = TestPositions.CreateData((1, 2));
        // One line per call, in order: ok with a name, next page, modify with a name, then an
        // empty line for cancel.
        Console.SetIn(new StringReader("ok Haus Nord\nnext\nmodify Haus Ost\n\n"));

        Assert.Equal(WrapperDialogResultDashboard.eDialogResultDashboardOk, m_wrapper.OpenBrowserForDashboard(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "dashboard", "Dashboard", "27", "Linux", dataIn));
        Assert.Equal("Haus Nord", sName);

        Assert.Equal(WrapperDialogResultDashboard.eDialogResultDashboardNextPage, m_wrapper.OpenBrowserForDashboard(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "dashboard", "Dashboard", "27", "Linux", dataIn));
        // Next page answers with what the second URL argument returns and clears the name.
        Assert.Equal("GET /dashboard ", Encoding.UTF8.GetString(data));
        Assert.Null(sName);

        Assert.Equal(WrapperDialogResultDashboard.eDialogResultDashboardModification, m_wrapper.OpenBrowserForDashboard(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "dashboard", "Dashboard", "27", "Linux", dataIn));
        Assert.Equal("Haus Ost", sName);
        // Modify clears data and returns the positions as ChangePosition.
        Assert.Null(data);
        TestPositions.AssertCarriedOver(dataOut.GetItem(0), 1, 2, "Haus Ost", ETask.ChangePosition);

        Assert.Equal(WrapperDialogResultDashboard.eDialogResultDashboardCancel, m_wrapper.OpenBrowserForDashboard(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "dashboard", "Dashboard", "27", "Linux", dataIn));
        Assert.Equal("Dashboard cancelled", sErrorMessage);
    }


    [Fact]
    public void OpenBrowserForPositionModification_HandlesEachOutcome()
    {
        byte[] data = null;
        WrapperProjectDataOut dataOut = null;
        string sName = null, sErrorMessage = null;
        WrapperProjectDataIn dataIn = TestPositions.CreateData((1, 2));
        // Same pattern as the dashboard script, with load in place of modify.
        Console.SetIn(new StringReader("ok Haus Nord\nnext\nload Haus West\n\n"));

        Assert.Equal(WrapperDialogResultPositionModification.eDialogResultPositionModificationOk, m_wrapper.OpenBrowserForPositionModification(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "position", "id=2", "Position", "27", "Linux", dataIn));
        Assert.Equal("Haus Nord", sName);

        Assert.Equal(WrapperDialogResultPositionModification.eDialogResultPositionModificationNextPage, m_wrapper.OpenBrowserForPositionModification(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "position", "id=2", "Position", "27", "Linux", dataIn));
        // Next page posts the given body to the position URL, so the echo shows POST and "id=2".
        Assert.Equal("POST /position id=2", Encoding.UTF8.GetString(data));

        Assert.Equal(WrapperDialogResultPositionModification.eDialogResultPositionModificationLoadOnly, m_wrapper.OpenBrowserForPositionModification(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "position", "id=2", "Position", "27", "Linux", dataIn));
        Assert.Equal("Haus West", sName);
        // Load only returns the positions as DialogCloseNoChanges.
        TestPositions.AssertCarriedOver(dataOut.GetItem(0), 1, 2, "Haus West", ETask.DialogCloseNoChanges);

        Assert.Equal(WrapperDialogResultPositionModification.eDialogResultPositionModificationCancel, m_wrapper.OpenBrowserForPositionModification(
            ref data, ref dataOut, ref sName, ref sErrorMessage, "user", "password", s_sUrl, s_sUrl + "position", "id=2", "Position", "27", "Linux", dataIn));
        Assert.Equal("Position modification cancelled", sErrorMessage);
    }


    [Fact]
    public void OpenPositionSelectionDialog_HandlesEachOutcome()
    {
        WrapperProjectDataOut dataOut = null;
        string sErrorMessage = null;
        WrapperProjectDataIn dataIn = TestPositions.CreateData((1, 2), (3, 4));
        // Answers for ok, create project, use current position, then cancel.
        Console.SetIn(new StringReader("ok\ncreate\ncurrent\n\n"));

        Assert.Equal(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionOk,
                     m_wrapper.OpenPositionSelectionDialog(ref dataOut, ref sErrorMessage, "27", "Linux", dataIn));
        // Item 1 is the (3, 4) position; "Project 3" is the project name CreateData gives it.
        TestPositions.AssertCarriedOver(dataOut.GetItem(1), 3, 4, "Project 3", ETask.ChangePosition);
        Assert.Equal(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionCreateProject,
                     m_wrapper.OpenPositionSelectionDialog(ref dataOut, ref sErrorMessage, "27", "Linux", dataIn));
        Assert.Equal(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionUseCurrentPosition,
                     m_wrapper.OpenPositionSelectionDialog(ref dataOut, ref sErrorMessage, "27", "Linux", dataIn));
        // Only cancel sets an error message; the earlier outcomes leave it null.
        Assert.Null(sErrorMessage);
        Assert.Equal(WrapperDialogResultPositionSelection.eDialogResultPositionSelectionCancel,
                     m_wrapper.OpenPositionSelectionDialog(ref dataOut, ref sErrorMessage, "27", "Linux", dataIn));
        Assert.Equal("Position selection cancelled", sErrorMessage);
    }


    [Fact]
    public void OpenProjectCreateDialog_GivesEachNewProjectItsIds()
    {
        int iProjectId = 0, iBelegId = 0, iTitleId = 0, iFirstProjectId;
        string sName = null, sErrorMessage = null;
        Console.SetIn(new StringReader("Haus Nord\nHaus Süd\n\n"));

        Assert.Equal(WrapperDialogResultProjectCreate.eDialogResultProjectCreateOk, m_wrapper.OpenProjectCreateDialog(
            ref iProjectId, ref iBelegId, ref iTitleId, ref sName, ref sErrorMessage, "user", "password", s_sUrl, 2, 1, 3u));
        Assert.Equal("Haus Nord", sName);
        // Kept to compare against the project id of the second creation.
        iFirstProjectId = iProjectId;
        Assert.Equal(WrapperDialogResultProjectCreate.eDialogResultProjectCreateOk, m_wrapper.OpenProjectCreateDialog(
            ref iProjectId, ref iBelegId, ref iTitleId, ref sName, ref sErrorMessage, "user", "password", s_sUrl, 2, 1, 3u));
        Assert.Equal("Haus Süd", sName);
        Assert.NotEqual(iFirstProjectId, iProjectId);
        // The three ids from the second creation also differ from one another.
        Assert.Equal(3, new[] { iProjectId, iBelegId, iTitleId }.Distinct().Count());

        Assert.Equal(WrapperDialogResultProjectCreate.eDialogResultProjectCreateCancel, m_wrapper.OpenProjectCreateDialog(
            ref iProjectId, ref iBelegId, ref iTitleId, ref sName, ref sErrorMessage, "user", "password", s_sUrl, 2, 1, 3u));
        Assert.Equal("Project creation cancelled", sErrorMessage);
    }


    [Fact]
    public void AddProjectPosition_ThenFinish()
    {
        WrapperProjectPositionOut positionOut = null;
        string sErrorMessage = null;
        WrapperProjectDataIn dataIn = TestPositions.CreateData((1, 2), (3, 4));

        // Finish fails while no position has been added.
        Assert.False(m_wrapper.FinishAddProjectPositions(ref sErrorMessage));
        Assert.Equal("No positions were added", sErrorMessage);

        // Index 1 picks the second input position, (3, 4), returned as CreateNew; index 2 lies
        // past the two positions and fails with a null result.
        Assert.True(m_wrapper.AddProjectPosition(ref positionOut, ref sErrorMessage, "27", "Linux", dataIn, 1));
        TestPositions.AssertCarriedOver(positionOut, 3, 4, "Project 3", ETask.CreateNew);
        Assert.False(m_wrapper.AddProjectPosition(ref positionOut, ref sErrorMessage, "27", "Linux", dataIn, 2));
        Assert.Null(positionOut);
        Assert.Equal("No position at index 2", sErrorMessage);

        // Finish succeeds once after a successful Add and then fails again, as it did at the
        // start.
        Assert.True(m_wrapper.FinishAddProjectPositions(ref sErrorMessage));
        Assert.False(m_wrapper.FinishAddProjectPositions(ref sErrorMessage));
    }


    [Fact]
    public void OpenSettings_AnswersTheUserNameAndPassword()
    {
        string sUserName = null, sPassword = null;
        // The first call reads user name and password; the remaining empty lines make the second
        // call return false.
        Console.SetIn(new StringReader("anna\ngeheim\n\n\n"));

        Assert.True(m_wrapper.OpenSettings(ref sUserName, ref sPassword, "old", "old password", true));
        Assert.Equal("anna", sUserName);
        Assert.Equal("geheim", sPassword);

        Assert.False(m_wrapper.OpenSettings(ref sUserName, ref sPassword, "anna", "geheim", false));
    }


    [Fact]
    public void EncryptThenDecrypt_GivesBackThePlainText()
    {
        string sEncrypted = m_wrapper.Encrypt("geheim", "password");

        // The encrypted text must not contain the plain text; the same password must restore it.
        Assert.DoesNotContain("geheim", sEncrypted);
        Assert.Equal("geheim", m_wrapper.Decrypt(sEncrypted, "password"));
    }


    private static int FreePort()
    {
        // Port 0 lets the system choose a free port, which is read back before the listener stops.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return iPort;
    }


    private static string StartServer()
    {
        // Runs once, through the static field initializer, so every test shares one server.
        string sUrl = "http://127.0.0.1:" + FreePort() + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(sUrl);
        listener.Start();
        // Serves requests one at a time on a background task for as long as the test process runs.
        Task.Run(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // The body is read in full; for GET it is empty, so the echo ends in a space.
                string sBody = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + sBody));
                // Closing the response sends it and ends that request.
                context.Response.Close();
            }
        });
        return sUrl;
    }
}
