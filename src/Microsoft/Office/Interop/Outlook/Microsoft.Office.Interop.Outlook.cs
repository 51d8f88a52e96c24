/*
 * Declares a few members of Outlook's COM mail item interface and its item-type enum as embedded
 * interop types. They are matched to Outlook's type library by GUID and TypeIdentifier rather than
 * by referencing the interop assembly.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    [TypeIdentifier]
    [Guid("00063034-0000-0000-C000-000000000046")]
    [ComImport]
    public interface _MailItem
    {
        /// <summary>
        /// Subject and HTMLBody are bound by DispId, and their strings are marshalled as BSTRs in
        /// both directions.
        /// </summary>
        string Subject
        {
            [DispId(55)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(55)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(61606)]
        void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);

        string HTMLBody
        {
            [DispId(62468)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(62468)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    /// <summary>
    /// Members take the implicit values 0 through 7 in declaration order, so reordering them
    /// changes their numbers, which must match the type library's.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
    public enum OlItemType
    {
        olMailItem,
        olAppointmentItem,
        olContactItem,
        olTaskItem,
        olJournalItem,
        olNoteItem,
        olPostItem,
        olDistributionListItem
    }
}
