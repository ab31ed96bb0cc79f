// Stands in for Archicad's native API_AttributeIndex (the host's type): it holds the Int32 index.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct API_AttributeIndex {
    int m_iIndex;
}
