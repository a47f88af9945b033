/*
 * Runs the installation on a background thread and reports it in a small window: progress updates
 * are marshalled to the UI thread, while message boxes are shown from the worker. The launcher
 * type and the selectedForge flag choose which Installer method runs, and every outcome ends with
 * a result message and Application.Exit. Closing the window or pressing Cancel also exits the
 * application.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using WindowsInstaller.src.installer;
using WindowsInstaller.src.utils;

namespace WindowsInstaller.src.window
{
    public class WindowInstallation : Form
    {
        private ProgressBar progress;
        private Button buttonCancel;
        private Label status;
        private System.ComponentModel.IContainer components = null;

        public WindowInstallation()
        {
            InitializeComponent();
            this.CenterToScreen();
            this.FormClosing += WindowInstallation_FormClosing;
        }

        public void startAsync()
        {
            Thread th = new Thread(() => {
                // Background, so the worker does not keep the process alive once the application
                // exits, e.g. after Cancel.
                Thread.CurrentThread.IsBackground = true;
                this.start();
            });
            th.Start();
        }
        public void start()
        {
            bool success = false;
            try
            {
                switch (Main.installer.launcherType)
                {
                    case EnumLauncherType.MINECRAFT_LAUNCHER:
                        if (Main.installer.selectedForge)
                        {
                            success = Main.installer.installForge(this.onProgress, this.onMessage);
                        }
                        else
                        {
                            success = Main.installer.installVanilla(this.onProgress, this.onMessage);
                        }
                        break;
                    // Any launcher type other than MINECRAFT_LAUNCHER takes the MULTIMC path.
                    default:
                        success = Main.installer.installMultiMC(this.onProgress, this.onMessage);
                        break;
                }
            }catch (Exception ex)
            {
                // An exception leaves success false, so the user sees this error and then the
                // failure message.
                MessageBox.Show(ex.Message, "LabyMod Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (success)
            {
                MessageBox.Show("LabyMod sucessfully installed!", "LabyMod Installer", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else
            {
                MessageBox.Show("Installation failed!", "LabyMod Installer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Application.Exit();
        }

        private void onProgress(double percentage, string message)
        {
            // Invoke blocks the worker until the UI thread applies the update; the cast truncates,
            // so 99.7 shows as 99, and values outside the bar's default 0 to 100 range make the
            // setter throw.
            progress.Invoke(new scheduleSync(() => {
                progress.Value = (int)percentage;
                status.Text = message;
            }));
        }

        private void onMessage(bool isError, string message)
        {
            // Non-error messages use the warning icon.
            MessageBox.Show(message, "LabyMod Installer", MessageBoxButtons.OK, isError? MessageBoxIcon.Error : MessageBoxIcon.Warning);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void WindowInstallation_FormClosing(object sender, FormClosingEventArgs e)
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowInstallation));
            this.progress = new ProgressBar();
            this.buttonCancel = new Button();
            this.status = new Label();
            this.SuspendLayout();
            // 
            // progress
            // 
            this.progress.Location = new Point(12, 39);
            this.progress.Name = "progress";
            this.progress.Size = new Size(331, 24);
            this.progress.Style = ProgressBarStyle.Continuous;
            this.progress.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = SystemColors.ControlLightLight;
            this.buttonCancel.FlatAppearance.BorderColor = Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonCancel.FlatStyle = FlatStyle.Flat;
            this.buttonCancel.Location = new Point(240, 69);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(104, 32);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // status
            // 
            this.status.AutoSize = true;
            this.status.Location = new Point(12, 20);
            this.status.Name = "status";
            this.status.Size = new Size(54, 13);
            this.status.TabIndex = 2;
            this.status.Text = "Loading...";
            // 
            // WindowInstallation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(356, 113);
            this.Controls.Add(this.status);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progress);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WindowInstallation";
            this.Text = "LabyMod Installer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Invoke takes a Delegate, so lambdas are wrapped in this parameterless delegate type.
        /// </summary>
        private delegate void scheduleSync();
    }
}
