/*
 * Mirrors a 32-byte native C++ class; only its leading int field is named.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[UnsafeValueType]
internal struct API_IFCEntityDescriptor {
    int nUnparsedInverseAttributes;
}
