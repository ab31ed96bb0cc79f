/*
 * Mirrors a 1128-byte native C++ class; only its leading long is named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GS {
    [StructLayout(LayoutKind.Sequential, Size = 1128)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct LogicErrorException {
        long m_pPtr;
    }
}
