/*
 * Owner-drawn combo box with a fixed style: a drop-down list with a white background and 30-pixel
 * item rows. On every paint message it fills the text area white before default painting, and
 * draws each item's text itself. The nested structs mirror the Win32 rectangle and combo box info
 * layouts for the declared native calls.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WindowsInstaller.src.window.elements
{
    internal class DropDown : ComboBox
    {
        private const int SWP_NOSIZE      = 0x0001;
        private const int SWP_NOZORDER    = 0x0004;
        private const int SWP_SHOWWINDOW  = 0x0040;
        
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        private static extern bool SetWindowPos(System.IntPtr hWnd, System.IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);

        [DllImport("user32.dll", EntryPoint = "GetComboBoxInfo")]
        public static extern bool GetComboBoxInfo(System.IntPtr hWnd, ref COMBOBOXINFO pcbi);

        /// <summary>
        /// Taken as the width of the drop-down arrow so the white fill stops short of the button.
        /// </summary>
        private int buttonWidth = SystemInformation.HorizontalScrollBarArrowWidth;

        public DropDown()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode      = DrawMode.OwnerDrawFixed;
            DropDownHeight = 120;
            BackColor      = System.Drawing.Color.White;
            Font           = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            FormattingEnabled = true;
            IntegralHeight    = false;
            ItemHeight        = 30;
        }

        protected override void WndProc(ref Message m)
        {
            // 0x000F is the Win32 WM_PAINT message.
            if (m.Msg == 0x000F)
            {
                using (var g = CreateGraphics())
                {
                    // Insets the fill by 2 pixels on the left, top and bottom; for a
                    // 100-pixel-wide control the fill is 98 pixels wide minus the arrow width.
                    var r = new System.Drawing.Rectangle(2, 2, ClientRectangle.Width - buttonWidth - 2, ClientRectangle.Height - 4);
                    g.FillRectangle(System.Drawing.Brushes.White, r);
                }
            }

            base.WndProc(ref m);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            // An index of -1 comes with no item to draw, such as an empty box, so only the base
            // handling runs.
            if (e.Index < 0) return;
            // The focused item skips the background, so it is not highlighted; every item's text
            // is drawn vertically centred in ForeColor.
            bool selected = ((e.State & DrawItemState.Focus) == DrawItemState.Focus);
            object value = Items[e.Index];
            if (!selected)
            {
                e.DrawBackground();
            }
            string item = GetItemText(value);
            TextRenderer.DrawText(e.Graphics, item, Font, e.Bounds, ForeColor, TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Field order must stay Left, Top, Right, Bottom to match the native layout; Width and
        /// Height are differences, so a rectangle from 10 to 40 is 30 wide.
        /// </summary>
        public struct RECT
        {
            public int Left, Top, Right, Bottom;

            public int Width
            {
                get
                {
                    return Right - Left;
                }
            }

            public int Height
            {
                get
                {
                    return Bottom - Top;
                }
            }
        }

        /// <summary>
        /// Field order follows the native structure; cbSize is the structure's byte size for the
        /// native call to read.
        /// </summary>
        public struct COMBOBOXINFO
        {
            public int cbSize;
            public RECT rcItem;
            public RECT rcButton;
            public int stateButton;
            public System.IntPtr hwndCombo;
            public System.IntPtr hwndEdit;
            public System.IntPtr hwndList;
        }
    }
}
