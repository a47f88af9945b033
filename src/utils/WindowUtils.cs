/*
 * Page navigation for the single setup window: moves every control of a freshly built form onto
 * the shared window in place of its current contents.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace WindowsInstaller.src.utils
{
    public class WindowUtils
    {
        public static void displayWindow(Form newWindow)
        {
            Form displayWindow = Main.setupWindow;
            displayWindow.Controls.Clear();
            // Controls are copied to a list first because adding a control to another parent
            // removes it from its old collection, which would make index-based iteration skip
            // items.
            List<Control> newControls = new List<Control>();
            for (int i = 0; i < newWindow.Controls.Count; i++)
            {
                newControls.Add(newWindow.Controls[i]);
            }
            for (int i = 0; i < newControls.Count; i++)
            {
                displayWindow.Controls.Add(newControls[i]);
            }
        }
    }
}
