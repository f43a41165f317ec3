/*
 * Declares, as COM imports, the Office ribbon interfaces that managed code uses. Office calls
 * IRibbonExtensibility.GetCustomUI to fetch ribbon markup, passes an IRibbonControl to callbacks
 * to identify a control, and supplies an IRibbonUI for invalidation. Calls reach Office through
 * the COM wrapper, so each interface's GUID has to match the Office interface it names. No
 * InterfaceType attribute is given, so the interfaces are treated as dual, and members must keep
 * this declaration order because calls bind by vtable slot.
 */
namespace LormeTix.OfficeRibbon
{
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("000C0395-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IRibbonControl
    {

        /// <summary>
        /// Id is marshalled from a BSTR and holds the id given to the control in the ribbon markup.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string Id
        {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Context arrives as a late-bound IDispatch object, so callers must cast or query it
        /// before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        object Context
        {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Tag returns the tag text set on the control in the ribbon markup, marshalled from a
        /// BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        string Tag
        {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }


    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("000C0396-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IRibbonExtensibility
    {
        /// <summary>
        /// Office passes a ribbon ID and takes the returned string as that ribbon's markup; both
        /// strings cross as BSTRs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCustomUI([System.Runtime.InteropServices.InAttribute()]
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string RibbonID);
    }

    /// <summary>
    /// The ribbon that Office hands to the onLoad callback. Invalidate makes Office call every
    /// getEnabled/getVisible callback again; InvalidateControl does it for one control.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("000C03A7-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IRibbonUI
    {
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Invalidate();

        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InvalidateControl([System.Runtime.InteropServices.InAttribute()]
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ControlID);
    }
}
