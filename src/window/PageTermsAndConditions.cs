/*
 * Shows the terms text from the shared Installer in an embedded browser and enables the action
 * button only while the agreement box is checked. In EXTRACT mode the button saves the selected
 * version's jar to a chosen path and exits; in every other mode it hides the setup window and
 * starts the installation window. Back goes to the versions page in EXTRACT mode and to the addons
 * page otherwise.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using WindowsInstaller.src.api;
using WindowsInstaller.src.utils;

namespace WindowsInstaller.src.window
{
    public class PageTermsAndConditions : Form
    {
        private Button buttonInstall;
        private Button buttonBack;
        private WebBrowser tos;
        private CheckBox accept;
        private System.ComponentModel.IContainer components = null;

        public PageTermsAndConditions()
        {
            Main.setupWindow.Text = "LabyMod - Terms of Service";
            this.InitializeComponent();
            
            // Newlines become <br> so the plain-text terms keep their line breaks when rendered as
            // HTML.
            this.tos.Document.Write("<html style=\"font-size=12; font-family: monospace\">" +
                Main.installer.tosRegistry.text.Replace("\n", "<br>") + "</html>");

            // Starts disabled, which also sets the button's label, since the designer gives it
            // none.
            this.updateInstallButton(false);
        }

        private void buttonInstall_Click(object sender, EventArgs e)
        {
            if(Main.installer.launcherType == installer.EnumLauncherType.EXTRACT)
            {
                var version = Main.installer.selectedVersion;

                SaveFileDialog extractDialog = new SaveFileDialog();
                extractDialog.Filter = "Jar file|*.jar";
                extractDialog.Title = "Extract LabyMod jar";
                // Suggested name built from the version fields, e.g. version 1.0 and mcVersion
                // 1.8.9 give a name ending in _1.0_mc1.8.9.jar.
                extractDialog.FileName = "LabyMod_" + version.version + "_mc" + version.mcVersion + ".jar";
                DialogResult extractResult = extractDialog.ShowDialog();
                if (extractResult == DialogResult.OK && extractDialog.FileName != "")
                {
                    try
                    {
                        WebClient webClient = new WebClient();
                        // Synchronous download on the UI thread; the page does not respond until
                        // it finishes.
                        webClient.DownloadFile(
                          Main.installer.selectedVersion.url, extractDialog.FileName);
                        MessageBox.Show("LabyMod sucessfully extracted!", "LabyMod Installer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Application.Exit();
                    }
                    catch (Exception ex)
                    {
                        // A failed download or write is shown, and the page stays for another try.
                        MessageBox.Show(ex.Message, "LabyMod Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            } else {
                // The new window is shown before startAsync so its controls exist when the worker
                // thread first reports progress through them.
                Main.setupWindow.Hide();
                var window = new WindowInstallation();
                window.Show();
                window.startAsync();
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (Main.installer.launcherType == installer.EnumLauncherType.EXTRACT)
            {
                WindowUtils.displayWindow(new PageVersions());
            }
            else
            {
                WindowUtils.displayWindow(new PageAddons());
            }
        }

        private void accept_CheckedChanged(object sender, EventArgs e)
        {
            this.updateInstallButton(this.accept.CheckState == CheckState.Checked);
        }

        /// <summary>
        /// Greys out and unbolds the button when disabled, and recomputes its Extract or Install
        /// label from the launcher type each time.
        /// </summary>
        private void updateInstallButton(bool enabled)
        {
            buttonInstall.BackColor = enabled ? SystemColors.Highlight : Color.Transparent;
            buttonInstall.Text = Main.installer.launcherType == installer.EnumLauncherType.EXTRACT ? "Extract" : "Install";
            buttonInstall.Font = new Font("Arial", 8.25F, enabled ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            buttonInstall.Enabled = enabled;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonInstall = new Button();
            this.buttonBack = new Button();
            this.tos = new WebBrowser();
            this.accept = new CheckBox();
            this.SuspendLayout();
            // 
            // buttonInstall
            // 
            this.buttonInstall.BackColor = SystemColors.Highlight;
            this.buttonInstall.FlatAppearance.BorderColor = Color.Silver;
            this.buttonInstall.FlatStyle = FlatStyle.Flat;
            this.buttonInstall.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonInstall.ForeColor = SystemColors.ButtonFace;
            this.buttonInstall.Location = new Point(429, 306);
            this.buttonInstall.Name = "buttonInstall";
            this.buttonInstall.Size = new Size(110, 36);
            this.buttonInstall.TabIndex = 0;
            this.buttonInstall.UseVisualStyleBackColor = false;
            this.buttonInstall.Click += new EventHandler(this.buttonInstall_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.BackColor = SystemColors.ControlLightLight;
            this.buttonBack.FlatAppearance.BorderColor = Color.Silver;
            this.buttonBack.FlatStyle = FlatStyle.Flat;
            this.buttonBack.Location = new Point(12, 306);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(108, 35);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = false;
            this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
            // 
            // tos
            // 
            this.tos.Location = new Point(12, 13);
            this.tos.Name = "tos";
            this.tos.Size = new Size(524, 287);
            this.tos.TabIndex = 2;
            this.tos.DocumentText = "Loading...";
            // 
            // accept
            // 
            this.accept.AutoSize = true;
            this.accept.Location = new Point(189, 316);
            this.accept.Name = "accept";
            this.accept.Size = new Size(166, 17);
            this.accept.TabIndex = 3;
            this.accept.Text = "I agree to the terms of service";
            this.accept.UseVisualStyleBackColor = true;
            this.accept.CheckedChanged += new EventHandler(this.accept_CheckedChanged);
            // 
            // PageTermsAndConditions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(548, 353);
            this.Controls.Add(this.accept);
            this.Controls.Add(this.tos);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonInstall);
            this.Name = "PageTermsAndConditions";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
