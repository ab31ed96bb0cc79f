using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TELSALIA {
    [StructLayout(LayoutKind.Sequential, Size = 1152)]
    [NativeCppClass]
    [UnsafeValueType]
    internal struct IllegalReferenceException {
        long m_pPtr;
    }
}
