/*
 * Bold, centred heading label that draws a gray rule on each side of its text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WindowsInstaller.src.window.elements
{
    public class Title : Label
    {
        public Title()
        {
            Font                     = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Location                 = new System.Drawing.Point(3, 0);
            TextAlign                = ContentAlignment.MiddleCenter;
            Name                     = "titlePerformance";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The rule sits one pixel below the vertical middle of the label.
            int lineY  = Height / 2 + 1;
            int margin = 5;

            int textWidth = TextRenderer.MeasureText(Text, Font).Width;
            Pen pen       = Pens.Gray;
            // Lines stop 5 pixels short of the text on each side; with a width of 200 and text 60
            // wide, the left line runs 0 to 165 and the right one 135 to 200 rendered as 0 to 65
            // and 135 to 200.
            e.Graphics.DrawLine(pen, 0, lineY, Width / 2 - (textWidth / 2) - margin, lineY);
            e.Graphics.DrawLine(pen, Width / 2 + (textWidth / 2) + margin, lineY, Width, lineY);
        }
    }
}
