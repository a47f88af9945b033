/*
 * Builds the addon selection page for the chosen version's major release from the shared addon
 * registry, writing each choice straight back to the addon objects' enabled flags. Performance
 * addons flagged for the installer become radio buttons plus a None entry, so at most one is
 * chosen, while other installer addons become independent checkboxes. The page also picks the game
 * directory, or the executable when the launcher type is MULTIMC, and stores it on the shared
 * Installer. Next requires that executable in MULTIMC mode, and Back returns to the versions page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsInstaller.src.api.model;
using WindowsInstaller.src.installer;
using WindowsInstaller.src.utils;
using WindowsInstaller.src.window.elements;

namespace WindowsInstaller.src.window
{
    public class PageAddons : Form
    {
        private Button buttonNext;
        private Button buttonBack;
        private PictureBox image;
        private TableLayoutPanel panelList;
        private FlowLayoutPanel panelPerformance;
        private FlowLayoutPanel panelAddons;
        private Title titlePerformance;
        private Title titleAddons;
        private TextBox inputGameDirectory;
        private Label titleDirectory;
        private System.ComponentModel.IContainer components = null;

        public PageAddons()
        {
            Main.setupWindow.Text = "LabyMod - Select addons";
            this.InitializeComponent();
            // Drops the designer's four fixed 20-pixel rows so the rows holding the growing flow
            // panels are not held at that height.
            panelList.RowStyles.Clear();

            string mcMajorVersion = Main.installer.getMcMajorVersion();
            var addons = Main.installer.addonRegistry.store.addons[mcMajorVersion];

            ToolTip toolTip = new ToolTip()
            {
                AutomaticDelay = 500
            };

            // Records whether any listed performance addon starts enabled; the None button is
            // preselected only when none does.
            bool enabled = false;
            foreach (var addon in addons)
            {
                if(addon.performance) {
                    if (addon.installer)
                    {
                        var rbPerformance = (RadioButton)this.createEntry(new RadioButton(), addon.name);
                        rbPerformance.Checked = addon.enabled;
                        toolTip.SetToolTip(rbPerformance, addon.description);
                        this.panelPerformance.Controls.Add(rbPerformance);
                        if (addon.enabled)
                        {
                            enabled = true;
                        }
                        
                        // Clearing every installer performance addon first, the clicked one
                        // included, and only then setting the clicked one keeps a single
                        // performance addon enabled in the shared data.
                        rbPerformance.Click += (o, a) =>
                        {
                            foreach(var other in addons)
                            {
                                if(other.performance && other.installer)
                                {
                                    other.enabled = false;
                                }
                            }
                            addon.enabled = rbPerformance.Checked;
                        };
                    }
                }
            }
            var rbNoneAddon =
                (RadioButton)this.createEntry(new RadioButton(), "None");
            rbNoneAddon.Checked = !enabled;
            this.panelPerformance.Controls.Add(rbNoneAddon);
            // Selecting None clears all installer performance addons, leaving no performance
            // choice enabled.
            rbNoneAddon.Click += (o, a) =>
            {
                foreach (var addon in addons)
                {
                    if (addon.performance && addon.installer)
                    {
                        addon.enabled = false;
                    }
                }
            };

            foreach (var addon in addons)
            {
                if (!addon.performance) {
                    if (addon.installer)
                    {
                        var cbAddon = (CheckBox)createEntry(new CheckBox(), addon.name);
                        cbAddon.Checked = addon.enabled;
                        toolTip.SetToolTip(cbAddon, addon.description);
                        panelAddons.Controls.Add(cbAddon);
                        
                        // Checkboxes are independent, so each click only mirrors its own checked
                        // state into its addon.
                        cbAddon.Click += (o, a) =>
                        {
                            addon.enabled = cbAddon.Checked;
                        };
                    }
                }
            }

            if (Main.installer.launcherType == EnumLauncherType.MULTIMC)
            {
                // With no executable chosen yet, the field stays empty.
                this.inputGameDirectory.Text = Main.installer.fileMultiMcExecutable == null ? "" : Main.installer.fileMultiMcExecutable.getAbsolutePath();
            }
            else
            {
                this.inputGameDirectory.Text = Main.installer.fileGameDirectory.getAbsolutePath();
            }
            // The field is read-only; clicking it opens a picker, and only a confirmed choice
            // replaces both the displayed text and the Installer field in one assignment.
            this.inputGameDirectory.Click += (o, a) =>
            {
                if(Main.installer.launcherType == EnumLauncherType.MULTIMC)
                {
                    using (OpenFileDialog multimcDialog = new OpenFileDialog())
                    {
                        multimcDialog.Title = "Select MultiMC executable";
                        multimcDialog.Filter = "Executable (*.exe)|*.exe";
                        if (multimcDialog.ShowDialog() == DialogResult.OK)
                        {
                            Main.installer.fileMultiMcExecutable = new File(this.inputGameDirectory.Text = multimcDialog.FileName);
                        }
                    }
                }
                else
                {
                    using (var folderDialog = new FolderBrowserDialog())
                    {
                        // Opens the folder browser at the current directory.
                        folderDialog.SelectedPath = this.inputGameDirectory.Text;
                        DialogResult folderResult = folderDialog.ShowDialog();
                        // A cancelled dialog or a blank path leaves the previous directory in
                        // place.
                        if (folderResult == DialogResult.OK && !string.IsNullOrWhiteSpace(folderDialog.SelectedPath))
                        {
                            Main.installer.fileGameDirectory = new File(this.inputGameDirectory.Text = folderDialog.SelectedPath);
                        }
                    }
                }
            };
            this.titleDirectory.Text = Main.installer.launcherType == EnumLauncherType.MULTIMC ? "MultiMC executable" : "Game directory";
        }
        /// <summary>
        /// Applies the shared font, zero spacing and width to a radio button or checkbox and
        /// returns the same instance, so callers cast it back to its concrete type.
        /// </summary>
        private ButtonBase createEntry(ButtonBase element, string text)
        {
            element.Font = new Font("Arial", 9, FontStyle.Regular);
            element.Padding = new Padding(0);
            element.Margin = new Padding(0);
            element.Width = 200;
            element.AutoSize = true;
            element.Text = text;
            return element;
        }
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Only MULTIMC mode needs a selection before continuing; the message box keeps the
            // user on this page.
            if(Main.installer.launcherType == EnumLauncherType.MULTIMC && Main.installer.fileMultiMcExecutable == null)
            {
                MessageBox.Show("Please select a MultiMC executable!", "LabyMod Installer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            WindowUtils.displayWindow(new PageTermsAndConditions());
        }
        private void buttonBack_Click(object sender, EventArgs e)
        {
            WindowUtils.displayWindow(new PageVersions());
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
        /// Designer-built layout: two titled top-down flow panels inside a scrolling table on the
        /// left, the image on the right with the path field and its label below it, and Next and
        /// Back at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageAddons));
            this.buttonNext = new Button();
            this.buttonBack = new Button();
            this.image = new PictureBox();
            this.panelList = new TableLayoutPanel();
            this.titlePerformance = new Title();
            this.panelPerformance = new FlowLayoutPanel();
            this.titleAddons = new Title();
            this.panelAddons = new FlowLayoutPanel();
            this.inputGameDirectory = new TextBox();
            this.titleDirectory = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
            this.panelList.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = SystemColors.Highlight;
            this.buttonNext.FlatStyle = FlatStyle.Flat;
            this.buttonNext.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonNext.ForeColor = SystemColors.ButtonFace;
            this.buttonNext.Location = new Point(429, 306);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(110, 36);
            this.buttonNext.TabIndex = 0;
            this.buttonNext.Text = "Next";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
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
            // image
            // 
            this.image.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.image.Image = ((Image)(resources.GetObject("image.Image")));
            this.image.Location = new Point(293, 12);
            this.image.Name = "image";
            this.image.Size = new Size(246, 246);
            this.image.SizeMode = PictureBoxSizeMode.CenterImage;
            this.image.TabIndex = 2;
            this.image.TabStop = false;
            // 
            // panelList
            // 
            this.panelList.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 280F));
            this.panelList.Controls.Add(this.titlePerformance);
            this.panelList.Controls.Add(this.panelPerformance);
            this.panelList.Controls.Add(this.titleAddons);
            this.panelList.Controls.Add(this.panelAddons);
            this.panelList.Location = new Point(12, 12);
            this.panelList.Name = "panelList";
            this.panelList.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.panelList.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.panelList.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.panelList.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.panelList.Size = new Size(280, 288);
            this.panelList.TabIndex = 3;
            this.panelList.HorizontalScroll.Maximum = 0;
            this.panelList.AutoScroll = false;
            this.panelList.VerticalScroll.Visible = false;
            this.panelList.AutoScroll = true;
            // 
            // titlePerformance
            // 
            this.titlePerformance.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.titlePerformance.Location = new Point(3, 0);
            this.titlePerformance.Name = "titlePerformance";
            this.titlePerformance.Size = new Size(230, 20);
            this.titlePerformance.TabIndex = 1;
            this.titlePerformance.Text = "Performance";
            this.titlePerformance.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelPerformance
            // 
            this.panelPerformance.AutoSize = true;
            this.panelPerformance.FlowDirection = FlowDirection.TopDown;
            this.panelPerformance.Location = new Point(3, 23);
            this.panelPerformance.Name = "panelPerformance";
            this.panelPerformance.Size = new Size(0, 0);
            this.panelPerformance.TabIndex = 0;
            // 
            // titleAddons
            // 
            this.titleAddons.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.titleAddons.Location = new Point(3, 40);
            this.titleAddons.Name = "titleAddons";
            this.titleAddons.Size = new Size(230, 20);
            this.titleAddons.TabIndex = 2;
            this.titleAddons.Text = "Addons";
            this.titleAddons.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelAddons
            // 
            this.panelAddons.AutoSize = true;
            this.panelAddons.FlowDirection = FlowDirection.TopDown;
            this.panelAddons.Location = new Point(3, 63);
            this.panelAddons.Name = "panelAddons";
            this.panelAddons.Size = new Size(0, 0);
            this.panelAddons.TabIndex = 0;
            // 
            // inputGameDirectory
            // 
            this.inputGameDirectory.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.inputGameDirectory.Location = new Point(298, 280);
            this.inputGameDirectory.Name = "inputGameDirectory";
            this.inputGameDirectory.ReadOnly = true;
            this.inputGameDirectory.Size = new Size(241, 20);
            this.inputGameDirectory.TabIndex = 4;
            // 
            // titleDirectory
            // 
            this.titleDirectory.AutoSize = true;
            this.titleDirectory.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.titleDirectory.Location = new Point(296, 261);
            this.titleDirectory.Name = "titleDirectory";
            this.titleDirectory.Size = new Size(81, 14);
            this.titleDirectory.TabIndex = 5;
            // 
            // PageAddons
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(548, 353);
            this.Controls.Add(this.titleDirectory);
            this.Controls.Add(this.inputGameDirectory);
            this.Controls.Add(this.panelList);
            this.Controls.Add(this.image);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Name = "PageAddons";
            ((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
            this.panelList.ResumeLayout(false);
            this.panelList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
