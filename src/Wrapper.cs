/*
 * Loads an external library at run time and forwards calls to it through reflection. Init must
 * succeed first: it loads the assembly from a path, creates one instance of the named interface
 * type, resolves every target method by name into the MethodInfo fields, and then runs the
 * library's own Initialize. Each public method then packs its arguments into an object array and
 * invokes the matching MethodInfo on that one shared instance. It reads ref or out results back
 * from the array slots that reflection fills in. Project data goes out as bytes through ToBinary
 * and comes back through FromBinary on the wrapper data types.
 */
using System;
using System.Reflection;

internal class Wrapper
{
  /// <summary>
  /// Lookups by these names are exact and case sensitive. Each must name a single public member of
  /// the interface type, since an overloaded name makes GetMethod throw instead of returning a
  /// match.
  /// </summary>
  private const string s_interfaceClassName = "ArchicadAddOnLibrary.Interface";
  private const string s_methodInitializeName = "Initialize";
  private const string s_methodUninitializeName = "Uninitialize";
  private const string s_methodShowMessageBoxErrorName = "ShowMessageBoxError";
  private const string s_methodShowMessageBoxUpdateName = "ShowMessageBoxUpdate";
  private const string s_methodDownloadName = "DownloadString";
  private const string s_methodOpenBrowserName = "OpenBrowser";
  private const string s_methodOpenBrowserWithPostDataName = "OpenBrowserWithPost";
  private const string s_methodOpenBrowserForProjectSelection = "OpenBrowserForProjectSelection";
  private const string s_methodOpenBrowserForProjectModification = "OpenBrowserForProjectModification";
  private const string s_methodOpenBrowserForDashboard = "OpenBrowserForDashboard";
  private const string s_methodOpenBrowserForPositionModification = "OpenBrowserForPositionModification";
  private const string s_methodOpenPositionSelectionDialog = "OpenPositionSelectionDialog";
  private const string s_methodOpenProjectCreateDialog = "OpenProjectCreateDialog";
  private const string s_methodAddProjectPosition = "AddProjectPosition";
  private const string s_methodFinishAddProjectPositions = "FinishAddProjectPositions";
  private const string s_methodResetSelectedProject = "ResetSelectedProject";
  private const string s_methodOpenSettings = "OpenSettings";
  private const string s_methodEncryptName = "Encrypt";
  private const string s_methodDecryptName = "Decrypt";
  private const string s_methodGetTextName = "GetText";

  #region "Singelton"
  /// <summary>
  /// Created eagerly by the static initializer, so every caller shares one wrapper and therefore
  /// one loaded library instance and one set of resolved methods.
  /// </summary>
  private static readonly Wrapper m_instance = new Wrapper();
  public static Wrapper Instance() {
    return m_instance;
  }
  private Wrapper() {
  }
  #endregion // "Singelton"

  /// <summary>
  /// Instance of the library's interface type, created by LoadAssembly; every Invoke below targets
  /// it, and it stays null until Init reaches that step.
  /// </summary>
  private object m_instanceInterface;
  /// <summary>
  /// Each MethodInfo stays null until LoadAssembly resolves it, so calling any public method before
  /// Init has returned true ends in a NullReferenceException.
  /// </summary>
  private MethodInfo m_methodInitialize = null;
  private MethodInfo m_methodUninitialize = null;
  private MethodInfo m_methodInfoShowMessageBoxError = null;
  private MethodInfo m_methodInfoShowMessageBoxUpdate = null;
  private MethodInfo m_methodInfoDownloadString = null;
  private MethodInfo m_methodInfoOpenBrowser = null;
  private MethodInfo m_methodInfoOpenBrowserWithPost = null;
  private MethodInfo m_methodInfoOpenBrowserForProjectSelection = null;
  private MethodInfo m_methodInfoOpenBrowserForProjectModification = null;
  private MethodInfo m_methodInfoOpenBrowserForDashboard = null;
  private MethodInfo m_methodInfoOpenBrowserForPositionModification = null;
  private MethodInfo m_methodInfoOpenPositionSelectionDialog = null;
  private MethodInfo m_methodInfoOpenProjectCreateDialog = null;
  private MethodInfo m_methodInfoAddProjectPosition = null;
  private MethodInfo m_methodInfoFinishAddProjectPositions = null;
  private MethodInfo m_methodInfoResetSelectedProject = null;
  private MethodInfo m_methodInfoOpenSettings = null;
  private MethodInfo m_methodInfoEncrypt = null;
  private MethodInfo m_methodInfoDecrypt = null;
  private MethodInfo m_methodInfoGetText = null;

  /// <summary>
  /// The stages run in this order: load the assembly, resolve all methods, then call the library's
  /// Initialize. A false from any stage returns false, and sMessage is written only when Initialize
  /// actually runs. Assembly.LoadFrom reports a missing or unloadable file by throwing, so such
  /// failures reach the caller as exceptions rather than as false.
  /// </summary>
  public bool Init(ref string sMessage, string sDllPathAndName, string sLanguageArchicad) {
    Assembly assembly = Assembly.LoadFrom(sDllPathAndName);
    if(assembly != null) {
      if(LoadAssembly(assembly)) {
        return Initialize(ref sMessage, sLanguageArchicad);
      }
    }
    return false;
  }

  public bool Uninit(ref string sMessage, string sArchicadVersion) {
    // Slot 0 is an output the library writes; reflection copies ref and out values back into the
    // array, which is why the message is read from arg[0] after the call.
    object[] arg = new object[2] { string.Empty, sArchicadVersion };
    bool bRet = (bool)m_methodUninitialize.Invoke(m_instanceInterface, arg);
    sMessage = (string)arg[0];
    return bRet;
  }

  public void ShowMessageBoxError(string sText) {
    m_methodInfoShowMessageBoxError.Invoke(m_instanceInterface, new object[] { sText });
  }

  public void ShowMessageBoxUpdate(bool bUpdateMandatory, bool bAutoUpdateActive) {
    m_methodInfoShowMessageBoxUpdate.Invoke(m_instanceInterface, new object[] { bUpdateMandatory, bAutoUpdateActive });
  }

  /// <summary>
  /// Slot 0 receives the text, and slot 1 carries sErrorMessage in and back out. Only the slot
  /// matching the outcome is copied, so on failure sStringDownloaded keeps the caller's value and
  /// on success sErrorMessage is untouched.
  /// </summary>
  public bool DownloadString(ref string sStringDownloaded, ref string sErrorMessage, string sUrl, int iTimeoutSeconds) {
    object[] arg = new object[] { null, sErrorMessage, sUrl, iTimeoutSeconds };

    // The cast unboxes, so the library method must return exactly bool; any other return type
    // throws InvalidCastException here.
    bool bRet = (bool)m_methodInfoDownloadString.Invoke(m_instanceInterface, arg);
    if(bRet) {
      sStringDownloaded = (string)arg[0];
    } else {
      sErrorMessage = (string)arg[1];
    }
    return bRet;
  }

  /// <summary>
  /// Uses the same success and failure split as DownloadString, but the result comes back as raw
  /// bytes in slot 0. The error slot starts as null rather than as the caller's message.
  /// </summary>
  public bool OpenBrowser(ref byte[] downloadedData, ref string sErrorMessage, string sUrl, string sTitle) {
    object[] arg = new object[] { null, null, sUrl, sTitle };

    bool bResult = (bool)m_methodInfoOpenBrowser.Invoke(m_instanceInterface, arg);
    if(bResult) {
      downloadedData = (byte[])arg[0];
    } else {
      sErrorMessage = (string)arg[1];
    }
    return bResult;
  }

  public bool OpenBrowserWithPost(ref byte[] downloadedData, ref string sErrorMessage, string sUrl, string sPostData, string sDialogTitle) {
    // Arguments are positional, so the slot order here must match the library's parameter order
    // exactly; the POST data sits between the URL and the title.
    object[] arg = new object[] { null, null, sUrl, sPostData, sDialogTitle };

    bool bResult = (bool)m_methodInfoOpenBrowserWithPost.Invoke(m_instanceInterface, arg);
    if(bResult) {
      downloadedData = (byte[])arg[0];
    } else {
      sErrorMessage = (string)arg[1];
    }
    return bResult;
  }

  /// <summary>
  /// Slots 0 to 2 are outputs: serialized project data, the selected project name and an error
  /// message. On success the bytes are parsed into a fresh WrapperProjectDataOut that is handed to
  /// the caller before parsing. So when FromBinary fails, the caller still receives that object and
  /// gets false, and sErrorMessage is left unchanged.
  /// </summary>
  public bool OpenBrowserForProjectSelection(ref WrapperProjectDataOut wrapperProjectDataOut, ref string sNameSelectedProject, ref string sErrorMessage,
                                             string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl, string sUrl, string sTitle,
                                             string sArchicadVersion, string sPlatform, bool bFirstCall, WrapperProjectDataIn wrapperProjectDataIn)
  {
    byte[] input = wrapperProjectDataIn.ToBinary();

    object[] arg = new object[] { null, null, null, sUserNameEncrypted, sPasswordEncrypted, sBaseUrl, sUrl, sTitle, sArchicadVersion, sPlatform, bFirstCall, input };

    bool bResult = (bool)m_methodInfoOpenBrowserForProjectSelection.Invoke(m_instanceInterface, arg);
    if(bResult) {
      byte[] output = (byte[])arg[0];
      sNameSelectedProject = (string)arg[1];

      WrapperProjectDataOut wpd = new WrapperProjectDataOut();
      wrapperProjectDataOut = wpd;
      if(wpd.FromBinary(output)) {
        return true;
      }
    } else {
      sErrorMessage = (string)arg[2];
    }
    return false;
  }

  /// <summary>
  /// Has the same output slots and parse-failure behaviour as OpenBrowserForProjectSelection, with
  /// iProjectId passed last after the serialized input.
  /// </summary>
  public bool OpenBrowserForProjectModification(ref WrapperProjectDataOut wrapperProjectDataOut, ref string sNameSelectedProject, 
                                                ref string sErrorMessage, string sUrl, string sTitle,
                                                string sArchicadVersion, string sPlatform, WrapperProjectDataIn wrapperProjectDataIn,
                                                int iProjectId)
  {
    byte[] input = wrapperProjectDataIn.ToBinary();

    object[] arg = new object[] { null, null, null, sUrl, sTitle, sArchicadVersion, sPlatform, input, iProjectId };

    bool bResult = (bool)m_methodInfoOpenBrowserForProjectModification.Invoke(m_instanceInterface, arg);
    if(bResult) {
      byte[] output = (byte[])arg[0];
      sNameSelectedProject = (string)arg[1];

      WrapperProjectDataOut wpd = new WrapperProjectDataOut();
      wrapperProjectDataOut = wpd;
      if(wpd.FromBinary(output)) {
        return true;
      }
    } else {
      sErrorMessage = (string)arg[2];
    }
    return false;
  }

  /// <summary>
  /// Slots 0 to 3 are outputs: next-page bytes, serialized project data, the project name and an
  /// error message. Which of them are read depends on the short the library returns, cast to the
  /// enum.
  /// </summary>
  public WrapperDialogResultDashboard OpenBrowserForDashboard(ref byte[] downloadedData, ref WrapperProjectDataOut wrapperProjectDataOut, ref string sNameSelectedProject,
                                  ref string sErrorMessage, string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl,
                                  string sUrl, string sTitle, string sArchicadVersion, string sPlatform, 
                                  WrapperProjectDataIn wrapperProjectDataIn)
  {
    byte[] input = wrapperProjectDataIn.ToBinary();

    object[] arg = new object[] { null, null, null, null, sUserNameEncrypted, sPasswordEncrypted, sBaseUrl, sUrl, sTitle, sArchicadVersion, sPlatform, input };

    // Unboxing needs an exact short. The enum cast does not check the value, so a number with no
    // named member goes through the switch like any other unlisted result.
    short nDialogResult = (short)m_methodInfoOpenBrowserForDashboard.Invoke(m_instanceInterface, arg);
    WrapperDialogResultDashboard eDialogResult = (WrapperDialogResultDashboard)nDialogResult;

    // Ok only fills the name. NextPage hands back the bytes and nulls the other three outputs, so
    // the caller sees nothing stale. Modification parses the project data and, when parsing fails,
    // sets a local message and downgrades the result to None.
    switch(eDialogResult) {
    case WrapperDialogResultDashboard.eDialogResultDashboardOk:
      sNameSelectedProject = (string)arg[2];
      return eDialogResult;
    case WrapperDialogResultDashboard.eDialogResultDashboardNextPage:
      downloadedData = (byte[])arg[0];
      wrapperProjectDataOut = null;
      sNameSelectedProject = null;
      sErrorMessage = null;
      return eDialogResult;

    case WrapperDialogResultDashboard.eDialogResultDashboardModification: {
        downloadedData = null;
        byte[] output = (byte[])arg[1];
        sNameSelectedProject = (string)arg[2];
        WrapperProjectDataOut wpd = new WrapperProjectDataOut();
        wrapperProjectDataOut = wpd;
        if(wpd.FromBinary(output)) {
          sErrorMessage = null;
          return eDialogResult;
        } else {
          sErrorMessage = "Project Data from binary failed";
          return WrapperDialogResultDashboard.eDialogResultDashboardNone;
        }
      }
    }
    // Every result not handled above, including values with no enum member, reads the error
    // message from slot 3 and is returned unchanged.
    sErrorMessage = (string)arg[3];
    return eDialogResult;
  }

  /// <summary>
  /// Uses the dashboard's output slots, with sPostData inserted after sUrl, so every later input
  /// shifts one slot to the right.
  /// </summary>
  public WrapperDialogResultPositionModification OpenBrowserForPositionModification(ref byte[] downloadedData, ref WrapperProjectDataOut wrapperProjectDataOut, ref string sNameSelectedProject,
                                  ref string sErrorMessage, string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl,
                                  string sUrl, string sPostData, string sTitle, string sArchicadVersion, string sPlatform,
                                  WrapperProjectDataIn wrapperProjectDataIn)
  {
    byte[] input = wrapperProjectDataIn.ToBinary();

    object[] arg = new object[] { null, null, null, null, sUserNameEncrypted, sPasswordEncrypted, sBaseUrl, sUrl, sPostData, sTitle, sArchicadVersion, sPlatform, input };

    short nDialogResult = (short)m_methodInfoOpenBrowserForPositionModification.Invoke(m_instanceInterface, arg);
    WrapperDialogResultPositionModification eDialogResult = (WrapperDialogResultPositionModification)nDialogResult;

    switch(eDialogResult) {
    case WrapperDialogResultPositionModification.eDialogResultPositionModificationOk: {
        sNameSelectedProject = (string)arg[2];
        return eDialogResult;
      }
    case WrapperDialogResultPositionModification.eDialogResultPositionModificationNextPage:
      downloadedData = (byte[])arg[0];
      wrapperProjectDataOut = null;
      sNameSelectedProject = null;
      sErrorMessage = null;
      return eDialogResult;

    // Parsing happens before the name is set. On a parse failure this returns
    // eDialogResultPositionNone without writing sNameSelectedProject or sErrorMessage, while
    // wrapperProjectDataOut already points at the new object.
    case WrapperDialogResultPositionModification.eDialogResultPositionModificationLoadOnly:
      downloadedData = null;
      WrapperProjectDataOut wpd = new WrapperProjectDataOut();
      wrapperProjectDataOut = wpd;
      byte[] output = (byte[])arg[1];
      if(wpd.FromBinary(output)) {
        sNameSelectedProject = (string)arg[2];
        sErrorMessage = null;
        return eDialogResult;
      } else {
        return WrapperDialogResultPositionModification.eDialogResultPositionNone;
      }
    }
    // Any result other than the three cases above takes its error message from slot 3.
    sErrorMessage = (string)arg[3];
    return eDialogResult;
  }

  /// <summary>
  /// Only Ok and Cancel touch the outputs. Ok parses slot 0 and returns None when parsing fails,
  /// Cancel copies the error from slot 1, and every other value is returned with the ref arguments
  /// left as they were.
  /// </summary>
  public WrapperDialogResultPositionSelection OpenPositionSelectionDialog(ref WrapperProjectDataOut wrapperProjectDataOut, ref string sErrorMessage,
                                              string sArchicadVersion, string sPlatform, WrapperProjectDataIn wrapperProjectDataIn)
  {
    byte[] input = wrapperProjectDataIn.ToBinary();

    object[] arg = new object[] { null, null, sArchicadVersion, sPlatform, input };

    short nDialogResult = (short)m_methodInfoOpenPositionSelectionDialog.Invoke(m_instanceInterface, arg);
    WrapperDialogResultPositionSelection eDialogResult = (WrapperDialogResultPositionSelection)nDialogResult;

    if(eDialogResult == WrapperDialogResultPositionSelection.eDialogResultPositionSelectionOk) {
      byte[] output = (byte[])arg[0];

      WrapperProjectDataOut wpd = new WrapperProjectDataOut();
      wrapperProjectDataOut = wpd;
      if(wpd.FromBinary(output)) {
        return WrapperDialogResultPositionSelection.eDialogResultPositionSelectionOk;
      }
      return WrapperDialogResultPositionSelection.eDialogResultPositionSelectionNone;
    } else if(eDialogResult == WrapperDialogResultPositionSelection.eDialogResultPositionSelectionCancel) {
      sErrorMessage = (string)arg[1];
    }
    return eDialogResult;
  }

  public WrapperDialogResultProjectCreate OpenProjectCreateDialog(ref int iProjectId, ref int iBelegId, ref int iTitleId, ref string sProjectName, ref string sErrorMessage,
                                        string sUserNameEncrypted, string sPasswordEncrypted, string sBaseUrl, int iAmountPositionsToAdd,
                                        int iLanguage, uint iSalesArea)
  {
    // Slots 0 to 4 are outputs; the inputs follow in the library's parameter order, with
    // iSalesArea passed as a uint.
    object[] arg = new object[] { null, null, null, null, null, sUserNameEncrypted, sPasswordEncrypted, sBaseUrl, iAmountPositionsToAdd, iLanguage, iSalesArea };

    short nDialogResult = (short)m_methodInfoOpenProjectCreateDialog.Invoke(m_instanceInterface, arg);
    WrapperDialogResultProjectCreate eDialogResult = (WrapperDialogResultProjectCreate)nDialogResult;

    // On Ok the three ids are unboxed from slots 0 to 2, so the library must have written int
    // values there; a null or any other type would throw. Cancel copies the error from slot 4, and
    // other results leave all ref arguments untouched.
    if(eDialogResult == WrapperDialogResultProjectCreate.eDialogResultProjectCreateOk) {
      iProjectId = (int)arg[0];
      iBelegId = (int)arg[1];
      iTitleId = (int)arg[2];
      sProjectName = (string)arg[3];

      return WrapperDialogResultProjectCreate.eDialogResultProjectCreateOk;
    } else if(eDialogResult == WrapperDialogResultProjectCreate.eDialogResultProjectCreateCancel) {
      sErrorMessage = (string)arg[4];
    }
    return eDialogResult;
  }

  public bool AddProjectPosition(ref WrapperProjectPositionOut wrapperProjectPositionOut, ref string sErrorMessage,
                                 string sArchicadVersion, string sPlatform, WrapperProjectDataIn wrapperProjectDataIn,
                                 int iPositionIndex)
  {
    // Cleared first, so after a library failure the caller gets null instead of a previous
    // position. Even on success, false is returned if FromBinary rejects the bytes, though the new
    // object is still handed back.
    wrapperProjectPositionOut = null;
    byte[] input = wrapperProjectDataIn.ToBinary();
    object[] arg = new object[] { null, null, sArchicadVersion, sPlatform, input, iPositionIndex };

    bool bResult = (bool)m_methodInfoAddProjectPosition.Invoke(m_instanceInterface, arg);
    if(bResult) {
      byte[] output = (byte[])arg[0];

      WrapperProjectPositionOut wpd = new WrapperProjectPositionOut();
      wrapperProjectPositionOut = wpd;
      if(wpd.FromBinary(output)) {
        return true;
      }
    } else {
      sErrorMessage = (string)arg[1];
    }
    return false;
  }

  public bool FinishAddProjectPositions(ref string sErrorMessage) {
    // The single slot is an output for the error message, read only when the library reports
    // false.
    object[] arg = new object[] { null };

    if((bool)m_methodInfoFinishAddProjectPositions.Invoke(m_instanceInterface, arg)) {
      return true;
    }
    sErrorMessage = (string)arg[0];
    return false;
  }

  public bool ResetSelectedProject() {
    object[] arg = new object[0];

    // True only when the invoked method returns a non-null object; the returned value itself is
    // not inspected. A method declared void gives null from Invoke and so yields false.
    if(m_methodInfoResetSelectedProject.Invoke(m_instanceInterface, arg) != null) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Both credential outputs are copied only on true; on false, sUserNameOut and sPasswordOut keep
  /// their previous values.
  /// </summary>
  public bool OpenSettings(ref string sUserNameOut, ref string sPasswordOut, string sUserNameIn, string sPasswordIn, bool bNewVersionAvailable) {
    object[] arg = new object[] { null, null, sUserNameIn, sPasswordIn, bNewVersionAvailable };

    bool bRet = (bool)m_methodInfoOpenSettings.Invoke(m_instanceInterface, arg);
    if(bRet) {
      sUserNameOut = (string)arg[0];
      sPasswordOut = (string)arg[1];
    }
    return bRet;
  }

  /// <summary>
  /// The library does the work, and its returned object is cast to string, so a null result comes
  /// back as null.
  /// </summary>
  public string Encrypt(string sPlainText, string sPassword) {
    object[] arg = new object[2] { sPlainText, sPassword };
    return (string)m_methodInfoEncrypt.Invoke(m_instanceInterface, arg);
  }

  /// <summary>
  /// Mirrors Encrypt with the same two-slot argument layout.
  /// </summary>
  public string Decrypt(string sEncryptedText, string sPassword) {
    object[] arg = new object[2] { sEncryptedText, sPassword };
    return (string)m_methodInfoDecrypt.Invoke(m_instanceInterface, arg);
  }

  /// <summary>
  /// Forwards both numbers unchanged and returns the library's string; their meaning is defined
  /// inside the library.
  /// </summary>
  public string GetText(int iTextNumber, int iLastIndex) {
    object[] arg = new object[] { iTextNumber, iLastIndex };
    return (string)m_methodInfoGetText.Invoke(m_instanceInterface, arg);
  }

  #region "private"

  /// <summary>
  /// Resolves the interface type by its full name, creates it through its public parameterless
  /// constructor and looks up all twenty methods. It returns true only if the type, the instance
  /// and every lookup succeeded.
  /// </summary>
  private bool LoadAssembly(Assembly assembly)
  {
    Type type = assembly.GetType(s_interfaceClassName);
    if(type != null) {
      m_instanceInterface = Activator.CreateInstance(type);
      if(m_instanceInterface != null) {
        m_methodInitialize = type.GetMethod(s_methodInitializeName);
        m_methodUninitialize = type.GetMethod(s_methodUninitializeName);
        m_methodInfoShowMessageBoxError = type.GetMethod(s_methodShowMessageBoxErrorName);
        m_methodInfoShowMessageBoxUpdate = type.GetMethod(s_methodShowMessageBoxUpdateName);
        m_methodInfoDownloadString = type.GetMethod(s_methodDownloadName);
        m_methodInfoOpenBrowser = type.GetMethod(s_methodOpenBrowserName);
        m_methodInfoOpenBrowserWithPost = type.GetMethod(s_methodOpenBrowserWithPostDataName);
        m_methodInfoOpenBrowserForProjectSelection = type.GetMethod(s_methodOpenBrowserForProjectSelection);
        m_methodInfoOpenBrowserForProjectModification = type.GetMethod(s_methodOpenBrowserForProjectModification);
        m_methodInfoOpenBrowserForDashboard = type.GetMethod(s_methodOpenBrowserForDashboard);
        m_methodInfoOpenBrowserForPositionModification = type.GetMethod(s_methodOpenBrowserForPositionModification);
        m_methodInfoOpenPositionSelectionDialog = type.GetMethod(s_methodOpenPositionSelectionDialog);
        m_methodInfoOpenProjectCreateDialog = type.GetMethod(s_methodOpenProjectCreateDialog);
        m_methodInfoAddProjectPosition = type.GetMethod(s_methodAddProjectPosition);
        m_methodInfoFinishAddProjectPositions = type.GetMethod(s_methodFinishAddProjectPositions);
        m_methodInfoResetSelectedProject = type.GetMethod(s_methodResetSelectedProject);
        m_methodInfoOpenSettings = type.GetMethod(s_methodOpenSettings);
        m_methodInfoEncrypt = type.GetMethod(s_methodEncryptName);
        m_methodInfoDecrypt = type.GetMethod(s_methodDecryptName);
        m_methodInfoGetText = type.GetMethod(s_methodGetTextName);
        // On false, the fields already resolved stay set and m_instanceInterface keeps the new
        // instance. Init then returns false, and no other method should be called.
        if(m_methodInitialize != null
          && m_methodUninitialize != null
          && m_methodInfoShowMessageBoxError != null
          && m_methodInfoShowMessageBoxUpdate != null
          && m_methodInfoDownloadString != null
          && m_methodInfoOpenBrowser != null
          && m_methodInfoOpenBrowserWithPost != null
          && m_methodInfoOpenBrowserForProjectSelection != null
          && m_methodInfoOpenBrowserForProjectModification != null
          && m_methodInfoOpenBrowserForDashboard != null
          && m_methodInfoOpenBrowserForPositionModification != null
          && m_methodInfoOpenPositionSelectionDialog != null
          && m_methodInfoOpenProjectCreateDialog != null
          && m_methodInfoAddProjectPosition != null
          && m_methodInfoFinishAddProjectPositions != null
          && m_methodInfoResetSelectedProject != null
          && m_methodInfoOpenSettings != null
          && m_methodInfoEncrypt != null
          && m_methodInfoDecrypt != null
          && m_methodInfoGetText != null)
        {
          return true;
        }
      }
    }
    return false;
  }

  // private methods

  private bool Initialize(ref string sMessage, string sLanguageArchicad) {
    // The library's message comes back through slot 0, with the language string as the second
    // argument. sMessage is overwritten whether the call succeeds or not.
    object[] arg = new object[2] { string.Empty, sLanguageArchicad };
    bool bRet = (bool)m_methodInitialize.Invoke(m_instanceInterface, arg);
    sMessage = (string)arg[0];
    return bRet;
  }

  #endregion // "private"
}
