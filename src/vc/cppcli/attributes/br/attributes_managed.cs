/*
 * Declares the same assembly-level attribute in two namespaces; each constructor ignores its
 * string, which is kept only as an attribute argument in metadata.
 */
using System;
using System.CodeDom;
using System.Reflection;

namespace vc.cppcli.attributes.br
{ 
    /// <summary>
    /// AllowMultiple lets one assembly carry this attribute several times, once per string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string ns) { }
    }
}

namespace vc.cppcli.attributes.bd
{ 
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string ns) { }
    }
}
