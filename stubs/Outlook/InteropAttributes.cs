// Stand-in for Outlook: Mono has no COM and no NoPIA type equivalence, so the interop file is built
// into this assembly as plain managed types. These attributes stand in the interop file's namespace,
// where its [TypeIdentifier] and [ComImport] find them before System.Runtime.InteropServices' ones.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Delegate)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    internal sealed class ComImportAttribute : Attribute
    {
    }
}
