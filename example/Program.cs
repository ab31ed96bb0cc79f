// Plays the host's part, as Archicad and the add-on's native code would (neither can be had here):
// it initializes the Wrapper with the add-on's managed library and opens the project selection.
using System;
using System.IO;

/// <summary>
/// The example's entry point: dotnet run --project example [LANGUAGE]
/// </summary>
internal static class Program
{
    private static unsafe int Main(string[] args)
    {
        // Without an argument the language defaults to "DEU".
        string sLanguage = args.Length > 0 ? args[0] : "DEU";
        string sMessage = null;
        Wrapper wrapper = Wrapper.Instance();
        // The library is looked up next to the executable; on failure nothing else runs and the
        // exit code is 1.
        if (!wrapper.Init(ref sMessage, Path.Combine(AppContext.BaseDirectory, "ArchicadAddOnLibrary.dll"), sLanguage))
        {
            Console.WriteLine("The add-on library could not be loaded");
            return 1;
        }
        Console.WriteLine(sMessage);

        // Two positions, as the add-on collects them from the model.
        WrapperProjectDataIn dataIn = new WrapperProjectDataIn();
        // The eighth argument is the window flag: this position is a window, the next one is not.
        dataIn.Add(new WrapperProjectPositionIn("ArchicadAddOn", "width=1.20;height=1.40", "uuid-1", Guid.NewGuid().ToString(), 1, 1u, true, true,
                                                0, 0, 0, 1, 20261211, "Window 1.20 x 1.40", string.Empty, "1.01", "Window ground floor"));
        dataIn.Add(new WrapperProjectPositionIn("ArchicadAddOn", "width=1.01;height=2.13", "uuid-2", Guid.NewGuid().ToString(), 1, 1u, true, false,
                                                0, 0, 0, 2, 20261211, "Door 1.01 x 2.13", string.Empty, "1.02", "Front door"));

        // The stand-in's dialog opens no page, so the portal's URLs stay empty.
        WrapperProjectDataOut dataOut = null;
        string sProjectName = null, sErrorMessage = null;
        // User name and password are passed only in encrypted form. The returned data and project
        // name are read only when this call returns true.
        if (wrapper.OpenBrowserForProjectSelection(ref dataOut, ref sProjectName, ref sErrorMessage, wrapper.Encrypt("user", "ArchicadAddOn"),
                                                   wrapper.Encrypt("password", "ArchicadAddOn"), string.Empty, string.Empty, wrapper.GetText(1, 4),
                                                   "27", Environment.OSVersion.Platform.ToString(), true, dataIn))
        {
            Console.WriteLine("Selected project: " + sProjectName);
            for (int i = 0; i < dataOut.GetCount(); i++)
            {
                WrapperProjectPositionOut position = dataOut.GetItem(i);
                Console.WriteLine("  " + position.getPositionNr() + " " + position.getPositionShortDescr() + " (" + position.getModel()
                                  + "), project " + position.getProjectName() + ", task " + position.getTask());
            }
        }
        else
        {
            // Pinning keeps the string's characters in place while the message box reads them
            // through the UniString.
            fixed (char* pText = sErrorMessage)
            {
                GS.UniString uniString;
                *(char**)&uniString = pText;
                Module1.ShowMessageBoxError(&uniString);
            }
        }

        // Uninit runs after both a selection and a failure, and the exit code is 0 in both cases.
        wrapper.Uninit(ref sMessage, "27");
        Console.WriteLine(sMessage);
        return 0;
    }
}
