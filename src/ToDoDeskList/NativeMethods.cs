/*
 * Win32 constants and the header used by the list view's message hook.
 */
using System;

namespace ToDoDeskList {
	public class NativeMethods {
		public const int WM_USER = 0x0400;
		public const int WM_REFLECT = WM_USER + 0x1c00;
		public const int WM_NOTIFY = 0x4E;
		public const int LVM_HITTEST = 0x1012;
		public const int NM_DBLCLK = -3;

        /// <summary>
        /// Field order mirrors the native NMHDR, since LParam is cast straight to it.
        /// </summary>
        public struct NMHDR {
            public IntPtr hwndFrom;
            public UIntPtr idFrom;
            public int code;
        }
    }
}
