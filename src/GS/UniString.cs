// Stands in for Archicad's native string type (the host's type): its first member points to the zero-terminated UTF-16 characters.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GS {
    /// <summary>
    /// Eight bytes, exactly one pointer, so callers can set it by writing a char* to its address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    [UnsafeValueType]
    internal unsafe struct UniString {
        char* m_pContent;
    }
}
