/*
 * Setup page for choosing the Minecraft version, Vanilla or Forge, and the launcher, writing each
 * choice straight into the shared installer state. The constructor fills the three dropdowns from
 * the version registry, the two fixed loader options and the launcher enum. Setting each
 * SelectedIndex fires its change handler, which stores the choice and calls update to keep the
 * Forge dropdown consistent. The Next button then picks the following page from the chosen
 * launcher and loader.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsInstaller.src.api.model;
using WindowsInstaller.src.installer;
using WindowsInstaller.src.utils;
using WindowsInstaller.src.window.elements;

namespace WindowsInstaller.src.window
{
    public class PageVersions : Form
    {
        private Label labelInstallerVersion;
        private Button buttonNext;
        private PictureBox banner;
        private Label labelVersion;
        private Label labelLauncher;
        private Label labelModLoader;
        private DropDown dropdownVersion;
        private DropDown dropdownForge;
        private DropDown dropdownLauncher;
        private IContainer components = null;

        public PageVersions()
        {
            Main.setupWindow.Text = "PeldeLor - Select Minecraft version";

            InitializeComponent();

            Installer installer       = Main.installer;
            // Defaults to the last registry key unless a previously chosen version matches one of
            // the keys, so going back to this page keeps the earlier choice.
            int       versionSelected = Main.installer.versionRegistry.versions.Count - 1;

            int i = 0;
            foreach (string mcVersion in Main.installer.versionRegistry.versions.Keys)
            {
                dropdownVersion.Items.Add(mcVersion);

                if (installer.selectedVersion != null)
                {
                    if (mcVersion == installer.selectedVersion.mcVersion)
                    {
                        versionSelected = i;
                    }
                }
                i++;
            }
            // Fires dropdownVersion_SelectedIndexChanged, which sets installer.selectedVersion;
            // this must happen before the Forge dropdown is filled, because update then reads
            // selectedVersion.forge.
            dropdownVersion.SelectedIndex = versionSelected;

            dropdownForge.Items.AddRange(new[] { "Vanilla", "Forge" });
            dropdownForge.SelectedIndex = installer.selectedForge ? 1 : 0;

            foreach (EnumLauncherType type in Enum.GetValues(typeof(EnumLauncherType)))
            {
                dropdownLauncher.Items.Add(type.getDisplayName());
            }
            // The list index is used as the enum value, so the items must be added in the order of
            // the enum's numeric values.
            dropdownLauncher.SelectedIndex = (int) installer.launcherType;

            update();
        }

        private void update()
        {
            Installer installer = Main.installer;

            // Selected launcher type
            if (dropdownLauncher.SelectedIndex != -1)
            {
                // A selected index of -1 means nothing is chosen yet, so the stored launcher type
                // is left unchanged.
                installer.launcherType = (EnumLauncherType) dropdownLauncher.SelectedIndex;
            }

            // Update forge dropdown
            if (dropdownForge.SelectedIndex != -1)
            {
                // Forge is only selectable when the chosen version has Forge data; otherwise the
                // box is forced back to Vanilla at index 0, which fires the Forge handler and
                // clears selectedForge.
                bool enabled = dropdownForge.Enabled = installer.selectedVersion.forge != null;
                if (!enabled)
                {
                    dropdownForge.SelectedIndex = 0;
                }
            }

            // Update installation version
            labelInstallerVersion.Parent = banner;
            labelInstallerVersion.Text   = Installer.VERSION;
        }

        #region Events

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Extract goes to the terms page; MultiMC with Forge stays on this page with a
            // warning; every other case goes to the add-ons page.
            if (Main.installer.launcherType == EnumLauncherType.EXTRACT)
            {
                WindowUtils.displayWindow(new PageTermsAndConditions());
            }
            else
            {
                if (Main.installer.launcherType == EnumLauncherType.MULTIMC)
                {
                    if (Main.installer.selectedForge)
                    {
                        MessageBox.Show(
                            "If you want to use forge for MultiMC then please select the extract method.",
                            "PeldeLor Installer",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        WindowUtils.displayWindow(new PageAddons());
                    }
                }
                else
                {
                    WindowUtils.displayWindow(new PageAddons());
                }
            }
        }

        private void dropdownVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            Installer installer = Main.installer;

            string            mcVersion = (string) dropdownVersion.SelectedItem;
            PeldeLorVersion    version   = installer.selectedVersion = installer.versionRegistry.versions[mcVersion];
            // Stores the registry key on the version object so the constructor can match it when
            // this page is rebuilt.
            version.mcVersion = mcVersion;

            update();
        }

        #endregion

        #region Listener

        private void dropdownForge_SelectedIndexChanged(object sender, EventArgs e)
        {
            Installer installer = Main.installer;
            // Index 1 is "Forge" and index 0 is "Vanilla", matching the order of the items added
            // in the constructor.
            installer.selectedForge = dropdownForge.SelectedIndex == 1;

            update();
        }

        private void dropdownLauncher_SelectedIndexChanged(object sender, EventArgs e)
        {
            Installer installer = Main.installer;
            installer.launcherType = (EnumLauncherType) dropdownLauncher.SelectedIndex;

            update();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PageVersions));
            buttonNext            = new Button();
            banner                = new PictureBox();
            dropdownVersion       = new DropDown();
            dropdownForge         = new DropDown();
            dropdownLauncher      = new DropDown();
            labelVersion          = new Label();
            labelModLoader        = new Label();
            labelLauncher         = new Label();
            labelInstallerVersion = new Label();
            ((ISupportInitialize) banner).BeginInit();
            SuspendLayout();

            // buttonNext
            buttonNext.BackColor               = SystemColors.Highlight;
            buttonNext.FlatStyle               = FlatStyle.Flat;
            buttonNext.Font                    = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            buttonNext.ForeColor               = SystemColors.ButtonFace;
            buttonNext.Location                = new Point(429, 306);
            buttonNext.Name                    = "buttonNext";
            buttonNext.Size                    = new Size(110, 36);
            buttonNext.TabIndex                = 0;
            buttonNext.Text                    = "Next";
            buttonNext.UseVisualStyleBackColor = false;
            buttonNext.Click                  += buttonNext_Click;

            // banner
            banner.Image    = (Image) resources.GetObject("banner.Image");
            banner.Location = new Point(12, 12);
            banner.Name     = "banner";
            banner.Size     = new Size(527, 270);
            banner.TabIndex = 1;
            banner.TabStop  = false;

            // dropdownVersion
            dropdownVersion.BackColor             = Color.White;
            dropdownVersion.DrawMode              = DrawMode.OwnerDrawFixed;
            dropdownVersion.DropDownHeight        = 120;
            dropdownVersion.DropDownStyle         = ComboBoxStyle.DropDownList;
            dropdownVersion.Font                  = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dropdownVersion.FormattingEnabled     = true;
            dropdownVersion.IntegralHeight        = false;
            dropdownVersion.ItemHeight            = 30;
            dropdownVersion.Location              = new Point(12, 306);
            dropdownVersion.Name                  = "dropdownVersion";
            dropdownVersion.Size                  = new Size(100, 36);
            dropdownVersion.TabIndex              = 2;
            dropdownVersion.SelectedIndexChanged += dropdownVersion_SelectedIndexChanged;

            // dropdownForge
            dropdownForge.BackColor             = Color.White;
            dropdownForge.DrawMode              = DrawMode.OwnerDrawFixed;
            dropdownForge.DropDownHeight        = 120;
            dropdownForge.DropDownStyle         = ComboBoxStyle.DropDownList;
            dropdownForge.Font                  = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dropdownForge.FormattingEnabled     = true;
            dropdownForge.IntegralHeight        = false;
            dropdownForge.ItemHeight            = 30;
            dropdownForge.Location              = new Point(118, 306);
            dropdownForge.Name                  = "dropdownForge";
            dropdownForge.Size                  = new Size(102, 36);
            dropdownForge.TabIndex              = 3;
            dropdownForge.SelectedIndexChanged += dropdownForge_SelectedIndexChanged;

            // dropdownLauncher
            dropdownLauncher.BackColor             = Color.White;
            dropdownLauncher.DrawMode              = DrawMode.OwnerDrawFixed;
            dropdownLauncher.DropDownHeight        = 120;
            dropdownLauncher.DropDownStyle         = ComboBoxStyle.DropDownList;
            dropdownLauncher.Font                  = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dropdownLauncher.FormattingEnabled     = true;
            dropdownLauncher.IntegralHeight        = false;
            dropdownLauncher.ItemHeight            = 30;
            dropdownLauncher.Location              = new Point(226, 306);
            dropdownLauncher.Name                  = "dropdownLauncher";
            dropdownLauncher.Size                  = new Size(151, 36);
            dropdownLauncher.TabIndex              = 4;
            dropdownLauncher.SelectedIndexChanged += dropdownLauncher_SelectedIndexChanged;

            // labelVersion
            labelVersion.Location = new Point(10, 288);
            labelVersion.Name     = "labelVersion";
            labelVersion.Size     = new Size(100, 18);
            labelVersion.TabIndex = 0;
            labelVersion.Text     = "Minecraft Version";

            // labelModLoader
            labelModLoader.Location = new Point(116, 288);
            labelModLoader.Name     = "labelModLoader";
            labelModLoader.Size     = new Size(100, 18);
            labelModLoader.TabIndex = 5;
            labelModLoader.Text     = "Mod Loader";

            // labelLauncher
            labelLauncher.Location = new Point(224, 288);
            labelLauncher.Name     = "labelLauncher";
            labelLauncher.Size     = new Size(100, 18);
            labelLauncher.TabIndex = 6;
            labelLauncher.Text     = "Launcher";

            // labelInstallerVersion
            labelInstallerVersion.AutoSize  = true;
            labelInstallerVersion.ForeColor = Color.White;
            labelInstallerVersion.BackColor = Color.Transparent;
            labelInstallerVersion.Location  = new Point(0, 0);
            labelInstallerVersion.Name      = "labelInstallerVersion";
            labelInstallerVersion.Size      = new Size(37, 13);
            labelInstallerVersion.TabIndex  = 7;
            labelInstallerVersion.Text      = "v0.0.0";

            // PageVersions
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode       = AutoScaleMode.Font;
            BackColor           = SystemColors.Control;
            ClientSize          = new Size(548, 353);
            Controls.Add(labelInstallerVersion);
            Controls.Add(labelLauncher);
            Controls.Add(labelModLoader);
            Controls.Add(dropdownLauncher);
            Controls.Add(dropdownForge);
            Controls.Add(dropdownVersion);
            Controls.Add(banner);
            Controls.Add(buttonNext);
            Controls.Add(labelVersion);
            Location = new Point(15, 15);
            Name     = "PageVersions";
            ((ISupportInitialize) banner).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
