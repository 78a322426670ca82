// Stands in for the outside library mshtml (Microsoft.mshtml.dll, COM interop for MSHTML): the interfaces of
// the HTML document, elements, selection and ranges that a WebBrowser control's DomDocument exposes in edit
// mode. They are dispatch interfaces, so each call goes to MSHTML by member name through IDispatch.
using System.Runtime.InteropServices;

namespace mshtml
{
    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument2
    {
        /// <summary>The current selection.</summary>
        IHTMLSelectionObject selection { get; }
        /// <summary>Runs an editing command (Bold, FontName, InsertImage, ...) on the selection.</summary>
        bool execCommand(string cmdID, bool showUI, object value);
        /// <summary>Whether a command (Bold, JustifyLeft, ...) is in force at the selection.</summary>
        bool queryCommandState(string cmdID);
        /// <summary>The value of a command (FontName, FontSize, ForeColor) at the selection.</summary>
        object queryCommandValue(string cmdID);
        IHTMLElement elementFromPoint(int x, int y);
    }

    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElement
    {
        string tagName { get; }
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
        object getAttribute(string strAttributeName, int lFlags = 0);
        bool removeAttribute(string strAttributeName, int lFlags = 1);
    }

    [ComImport, Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLSelectionObject
    {
        /// <summary>"None", "Text" or "Control".</summary>
        string type { get; }
        /// <summary>A text range (IHTMLTxtRange) or, for selected controls such as images, an IHTMLControlRange.</summary>
        object createRange();
        void empty();
    }

    [ComImport, Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLTxtRange
    {
        string text { get; set; }
    }

    [ComImport, Guid("3050F29C-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLControlRange
    {
        int length { get; }
        IHTMLElement item(int index);
    }
}
