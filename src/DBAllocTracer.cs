/*
 * Mirrors a four-byte native C++ class made of one int field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct DBAllocTracer {
    int m_nDummy;
}
