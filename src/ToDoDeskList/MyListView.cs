/*
 * Lets a ListView with check boxes ignore double-clicks for checking. When DoubleClickDoesCheck is
 * false, a reflected double-click notification sets a one-shot flag, and WndProc answers the next
 * LVM_HITTEST with -1, meaning no item was hit, without passing that message to the base control.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ToDoDeskList {
    class MyListView : ListView {

        private bool m_doubleClickDoesCheck = true;
        /// <summary>
        /// One-shot flag: set on a double-click notification and cleared by the next hit test.
        /// </summary>
        private bool m_inDoubleClickCheckHack;

        /// <summary>
        /// Reads only the notification code from the header LParam points to; the message still
        /// goes on to base.WndProc afterwards.
        /// </summary>
        unsafe private void OnWmReflectNotify(ref Message m) {
            if (DoubleClickDoesCheck == false && CheckBoxes) {
                NativeMethods.NMHDR* pNmhdr = (NativeMethods.NMHDR*)m.LParam;
                if (pNmhdr->code == NativeMethods.NM_DBLCLK) {
                    m_inDoubleClickCheckHack = true;
                }
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m) {
            switch (m.Msg) {
                case NativeMethods.LVM_HITTEST:
                    if (m_inDoubleClickCheckHack) {
                        m_inDoubleClickCheckHack = false;
                        m.Result = (IntPtr)(-1);
                        return;
                    }
                    break;
                case NativeMethods.WM_NOTIFY + NativeMethods.WM_REFLECT:
                    OnWmReflectNotify(ref m);
                    break;
            }
            base.WndProc(ref m);
        }


        [Description("When CheckBoxes is true, this controls whether or not double clicking will toggle the check.")]
        [Category("My Controls")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool DoubleClickDoesCheck {
            get { return m_doubleClickDoesCheck; }
            set { m_doubleClickDoesCheck = value; }
        }

    }
}
