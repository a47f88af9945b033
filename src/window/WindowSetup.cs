/*
 * Empty fixed-size shell window that the pages retitle; on Load it shows the versions page through
 * WindowUtils, and closing it other than through Application.Exit exits the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsInstaller.src.api.model;
using WindowsInstaller.src.utils;

namespace WindowsInstaller.src.window
{
    public class WindowSetup : Form
    {
        private IContainer components = null;

        public WindowSetup()
        {
            InitializeComponent();
            this.CenterToScreen();
            this.FormClosing += WindowSetup_FormClosing;
        }

        /// <summary>
        /// Runs inside Application.Run, after Main has stored this form, so page constructors can
        /// set its title.
        /// </summary>
        private void WindowRoot_Load(object sender, EventArgs e)
        {
            WindowUtils.displayWindow(new PageVersions());
        }

        private void WindowSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Application.Exit closes this form itself; under Mono, calling it again from here
            // recurses until the stack overflows.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                Application.Exit();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A fixed border and no maximize box keep the 548 by 353 client area the pages use.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WindowSetup));
            this.SuspendLayout();
            // 
            // WindowRoot
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(548, 353);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "WindowRoot";
            this.RightToLeftLayout = true;
            this.Text = "LabyMod Installer";
            this.Load += new EventHandler(this.WindowRoot_Load);
            this.ResumeLayout(false);
        }
    }
}
