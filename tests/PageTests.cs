/*
 * Drives the setup window through its pages by finding controls by name and clicking buttons, then
 * checks both what the controls show and what they wrote to Main.installer. Each test starts from
 * Wizard.open, which replaces the installer and the window, so no test depends on another's
 * choices; the assembly runs tests one at a time because they all share Main's static fields.
 * Version lists, addon names and the terms come from the download server named in the config.
 */
using System.Linq;
using System.Windows.Forms;
using WindowsInstaller.src.installer;
using WindowsInstaller.src.utils;
using Xunit;
using static WindowsInstaller.Tests.Wizard;

namespace WindowsInstaller.Tests
{
    public class PageTests
    {
        [Fact]
        public void versionPageListsTheServersVersionsAndOffersForgeOnlyWhereThereIsOne()
        {
            open();
            ComboBox versions = find<ComboBox>("dropdownVersion");
            Assert.Equal(new[] { "1.8.9", "1.16.4", "1.16.5" }, versions.Items.Cast<string>());
            // With nothing chosen yet, the version page selects the last version listed and sets
            // the installer's selection to it.
            Assert.Equal("1.16.5", Main.installer.selectedVersion.mcVersion);
            Assert.Equal(Installer.VERSION, find<Label>("labelInstallerVersion").Text);

            ComboBox forge = find<ComboBox>("dropdownForge");
            // Forge can only be turned on while the selected version offers it, as 1.16.5 does
            // here.
            forge.SelectedIndex = 1;
            Assert.True(Main.installer.selectedForge);
            // Switching to a version without a Forge build disables the dropdown and also clears
            // the choice already made, so no Forge install can follow for that version.
            versions.SelectedItem = "1.16.4";
            Assert.False(forge.Enabled);
            Assert.False(Main.installer.selectedForge);
        }

        [Fact]
        public void addonsPageShowsInstallerAddonsAndKeepsThePerformanceChoiceExclusive()
        {
            open();
            find<ComboBox>("dropdownVersion").SelectedItem = "1.8.9";
            click("buttonNext");

            // Performance addons come as radio buttons with a None entry last; the other installer
            // addons go to a separate panel in the server's order.
            Assert.Equal(new[] { "Fast Render", "Light Chunks", "None" }, names("panelPerformance"));
            Assert.Equal(new[] { "Minimap", "Keystrokes" }, names("panelAddons"));
            Assert.Equal(Main.installer.fileGameDirectory.getAbsolutePath(), find<TextBox>("inputGameDirectory").Text);

            var addons = Main.installer.addonRegistry.store.addons["1.8"];
            // Choosing one performance radio enables that addon and leaves the other performance
            // ones disabled; None disables them all.
            radio("Light Chunks").PerformClick();
            Assert.Equal(new[] { "Light Chunks" }, addons.Where(addon => addon.performance && addon.enabled).Select(addon => addon.name));
            radio("None").PerformClick();
            Assert.DoesNotContain(addons, addon => addon.performance && addon.enabled);

            click("buttonBack");
            // Going back keeps the version chosen before.
            Assert.Equal("1.8.9", find<ComboBox>("dropdownVersion").SelectedItem);
        }

        [Fact]
        public void termsPageShowsTheServersTermsAndInstallWaitsForTheBox()
        {
            open();
            // The launcher values are the dropdown's indices, so the cast selects MultiMC.
            find<ComboBox>("dropdownLauncher").SelectedIndex = (int) EnumLauncherType.MULTIMC;
            click("buttonNext");
            // The executable the addons page's file dialog would pick.
            Main.installer.fileMultiMcExecutable = new File("MultiMC/MultiMC.exe");
            click("buttonNext");

            Assert.Contains("PeldeLor Terms of Service<br>", find<WebBrowser>("tos").DocumentText);
            Button install = find<Button>("buttonInstall");
            Assert.Equal("Install", install.Text);
            // Install stays disabled until the terms box is ticked and goes back to disabled when
            // it is cleared.
            Assert.False(install.Enabled);
            find<CheckBox>("accept").Checked = true;
            Assert.True(install.Enabled);
            find<CheckBox>("accept").Checked = false;
            Assert.False(install.Enabled);

            click("buttonBack");
            // Back from the terms returns to the addons page, whose folder field is relabelled for
            // MultiMC's executable.
            Assert.Equal("MultiMC executable", find<Label>("titleDirectory").Text);
        }

        [Fact]
        public void extractGoesFromTheVersionPageToTheTermsAndBack()
        {
            open();
            find<ComboBox>("dropdownLauncher").SelectedIndex = (int) EnumLauncherType.EXTRACT;
            // For extract, Next leads straight from the version page to the terms, whose button
            // then reads Extract.
            click("buttonNext");

            Assert.Equal("Extract", find<Button>("buttonInstall").Text);
            click("buttonBack");
            Assert.Equal(EnumLauncherType.EXTRACT.getDisplayName(), find<ComboBox>("dropdownLauncher").SelectedItem);
        }

        private static string[] names(string panel)
        {
            return find<FlowLayoutPanel>(panel).Controls.Cast<Control>().Select(control => control.Text).ToArray();
        }

        private static RadioButton radio(string text)
        {
            // Single fails the test if no radio, or more than one, carries the text.
            return find<FlowLayoutPanel>("panelPerformance").Controls.OfType<RadioButton>().Single(button => button.Text == text);
        }
    }
}
