/*
 * Mirrors a 1152-byte native C++ class; only its leading long is named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GS {
    [StructLayout(LayoutKind.Sequential, Size = 1152)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct IllegalReferenceException {
        long m_pPtr;
    }
}
