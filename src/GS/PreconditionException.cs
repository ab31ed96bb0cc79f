/*
 * Mirrors a 1136-byte native C++ class; only its leading long is named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GS {
    [StructLayout(LayoutKind.Sequential, Size = 1136)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct PreconditionException {
        long m_pPtr;
    }
}
