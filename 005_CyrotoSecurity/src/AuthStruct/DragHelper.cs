/*
 * The drag image of the permission wizard's module list and tree: the common-controls ImageList
 * drag functions (comctl32), called while a module is dragged between the two.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 拖动图像
    /// </summary>
    public class DragHelper
    {
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragEnter(IntPtr hwndLock, int x, int y);
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragLeave(IntPtr hwndLock);
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragMove(int x, int y);
        [DllImport("comctl32.dll")]
        public static extern bool ImageList_DragShowNolock(bool fShow);
        [DllImport("comctl32.dll")]
        public static extern void ImageList_EndDrag();
    }
}
