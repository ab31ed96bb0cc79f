using System;
using System.Runtime.InteropServices;

internal class Module1
{
	internal static unsafe API_AttributeIndex* ACAPI_CreateAttributeIndex([Out] API_AttributeIndex* a, [In] int index)
	{
		*(int*)a = index;
		return a;
	}

	internal static unsafe void ShowMessageBoxError([In] GS.UniString* sErrorMessage)
	{
		try
		{
			string sErrorMessage2 = WrapperConverter.StringUniToManaged(sErrorMessage);
			Wrapper.Instance().ShowMessageBoxError(sErrorMessage2);
		}
		catch (Exception)
		{
		}
	}

	internal static void ShowMessageBoxUpdate([In] [MarshalAs(UnmanagedType.U1)] bool bUpdateMandatory, [In] [MarshalAs(UnmanagedType.U1)] bool bAutoUpdateActive)
	{
		try
		{
			Wrapper.Instance().ShowMessageBoxUpdate(bUpdateMandatory, bAutoUpdateActive);
		}
		catch (Exception)
		{
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ResetSelectedProject()
	{
		try
		{
			return Wrapper.Instance().ResetSelectedProject();
		}
		catch (Exception)
		{
		}
		return false;
	}
}
