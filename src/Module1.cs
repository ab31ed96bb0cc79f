/*
 * Static entry points that hand calls to the Wrapper singleton, converting unmanaged strings to
 * managed ones and catching every exception so that none escapes to the caller.
 */
using System;
using System.Runtime.InteropServices;

internal class Module1
{
	internal static unsafe API_AttributeIndex* ACAPI_CreateAttributeIndex([Out] API_AttributeIndex* pAttributeIndex, [In] int index)
	{
		*(int*)pAttributeIndex = index;
		return pAttributeIndex;
	}

	internal static unsafe void ShowMessageBoxError([In] GS.UniString* sErrorMessage)
	{
		try
		{
			Wrapper.Instance().ShowMessageBoxError(WrapperConverter.StringUniToManaged(sErrorMessage));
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
		// Reached only when the wrapper call throws, so a failure reads as false.
		return false;
	}
}
