/*
 * Mirrors a 1144-byte native C++ class; only its leading long is named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GS {
    [StructLayout(LayoutKind.Sequential, Size = 1144)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct IllegalArgumentException {
        long m_pPtr;
    }
}
