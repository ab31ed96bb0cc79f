/*
 * Defines a repeatable assembly attribute whose constructor accepts one string and discards it.
 */
using System;

namespace vc.cppcli.attributes.e {
    [AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : System.Attribute {
        public CppInlineNamespaceAttribute(string str) {}
    }
}
