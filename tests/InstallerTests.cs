/*
 * Runs each installer path against the download server set in the config, writing into a temporary
 * folder that serves as the game folder. The constructor puts a new Installer on Main.installer
 * and points its game folder there; select then picks a version from the server's list as the
 * version page would. Each install gets onProgress and onMessage, which record progress and errors
 * for the asserts. The helpers read the written files back and compare downloaded jars byte for
 * byte with what the server sends. Dispose deletes the folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using WindowsInstaller.src.installer;
using Xunit;
using File = WindowsInstaller.src.utils.File;

namespace WindowsInstaller.Tests
{
    /// <summary>
    /// Installs from the download server's stand-in into a temporary game folder.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own folder under the
        /// temp path and never sees another test's files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "PeldeLor-" + Guid.NewGuid());
        private readonly List<string> errors = new List<string>();
        /// <summary>
        /// Last percentage reported; it starts at zero, so the first report may be any value from 0
        /// to 100.
        /// </summary>
        private double progress;

        public InstallerTests()
        {
            // A fresh Installer per test also brings fresh lazy registries, so an addon disabled
            // in one test is enabled again in the next.
            Main.installer = new Installer();
            Main.installer.fileGameDirectory = new File(folder);
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void installVanillaAddsTheVersionAndItsProfileBesideTheLaunchersOwn()
        {
            Directory.CreateDirectory(folder);
            // A profile of the launcher's own, so the test can check that installVanilla keeps it
            // when it adds the mod's profile.
            System.IO.File.WriteAllText(path("launcher_profiles.json"), "{\"profiles\":{\"own\":{\"lastVersionId\":\"1.16.5\"}}}");
            Installer installer = select("1.16.5");

            Assert.True(installer.installVanilla(onProgress, onMessage));
            // installAddons reports 100 last, whether or not any addon was downloaded.
            Assert.Equal(100, progress);
            assertServed(installer.selectedVersion.url, path("versions", "PeldeLor-1.16.5", "PeldeLor-1.16.5.jar"));
            Assert.Equal("1.16.5", (string) json("versions", "PeldeLor-1.16.5", "PeldeLor-1.16.5.json")["inheritsFrom"]);
            JObject profiles = (JObject) json("launcher_profiles.json")["profiles"];
            Assert.Equal("1.16.5", (string) profiles["own"]["lastVersionId"]);
            Assert.Equal("PeldeLor-1.16.5", (string) profiles["PeldeLor-1.16.5"]["lastVersionId"]);
            // Jars are named by the last segment of each addon URL; which ones appear depends on
            // the enabled flags the server sends for 1.16.
            Assert.Equal(new[] { "LightChunks.jar", "Minimap.jar" }, files("PeldeLor", "addons-1.16"));
        }

        [Fact]
        public void installForgePutsTheModIntoModsAndTheChosenAddonsBesideIt()
        {
            Installer installer = select("1.8.9");
            // installForge only checks that this folder exists, so an empty one is enough.
            Directory.CreateDirectory(path("versions", installer.selectedVersion.forge.name));
            // The store is loaded once per installer and installAddons filters this same list by
            // enabled, so this change decides what gets downloaded.
            installer.addonRegistry.store.addons["1.8"].Single(addon => addon.name == "Minimap").enabled = false;

            Assert.True(installer.installForge(onProgress, onMessage));
            assertServed(installer.selectedVersion.forge.url, path("mods", "PeldeLor-1.8.9.jar"));
            Assert.Equal(new[] { "FastRender.jar" }, files("PeldeLor", "addons-1.8"));
        }

        [Fact]
        public void installForgeWithoutItsForgeBuildSaysSoAndFails()
        {
            Installer installer = select("1.8.9");

            Assert.False(installer.installForge(onProgress, onMessage));
            // Assert.Single fails unless exactly one message was sent, and onMessage fails unless
            // it was flagged as an error.
            Assert.Contains(installer.selectedVersion.forge.name, Assert.Single(errors));
            // The Forge check returns before any download, so mods/ is never created.
            Assert.False(Directory.Exists(path("mods")));
        }

        [Fact]
        public void installMultiMCCreatesAnInstanceWithTheModAsJarMod()
        {
            Installer installer = select("1.16.5");
            // The executable need not exist: installMultiMC only takes its folder and builds
            // instances/ beside it.
            installer.fileMultiMcExecutable = new File(path("MultiMC", "MultiMC.exe"));

            Assert.True(installer.installMultiMC(onProgress, onMessage));
            string instance = Path.Combine("MultiMC", "instances", "PeldeLor-1.16.5");
            Assert.Contains("name=PeldeLor 1.16.5", System.IO.File.ReadAllText(path(instance, "instance.cfg")));
            JArray components = (JArray) json(instance, "mmc-pack.json")["components"];
            Assert.Equal("1.16.5", (string) components.Single(component => (string) component["uid"] == "net.minecraft")["version"]);
            assertServed(installer.selectedVersion.url, path(instance, "jarmods", "PeldeLor-1.16.5.jar"));
            Assert.Equal(new[] { "LightChunks.jar", "Minimap.jar" }, files(instance, ".minecraft", "PeldeLor", "addons-1.16"));
        }

        [Fact]
        public void aFailedDownloadThrows()
        {
            Installer installer = select("1.16.4");
            // The server answers this URL with an error, WebClient throws WebException, and
            // download and installVanilla pass it on unchanged.
            installer.selectedVersion.url += ".missing";

            Assert.Throws<WebException>(() => installer.installVanilla(onProgress, onMessage));
        }

        [Fact]
        public void theMajorVersionKeepsTheFirstTwoParts()
        {
            Assert.Equal("1.8", select("1.8.9").getMcMajorVersion());
            Assert.Equal("1.16", select("1.16.5").getMcMajorVersion());
        }

        /// <summary>
        /// Selects a version as PageVersions does.
        /// </summary>
        private static Installer select(string mcVersion)
        {
            Installer installer = Main.installer;
            installer.selectedVersion = installer.versionRegistry.versions[mcVersion];
            // mcVersion is not in the server's JSON; without it getMcMajorVersion and every file
            // name built from it would fail on null.
            installer.selectedVersion.mcVersion = mcVersion;
            return installer;
        }

        private void onProgress(double percentage, string message)
        {
            // Each report must be at least the previous one and at most 100: installVanilla with
            // two addons sends 0, 30, 40, 50, 75, 100 and passes, while any drop fails the test.
            Assert.InRange(percentage, progress, 100);
            progress = percentage;
        }

        private void onMessage(bool isError, string message)
        {
            Assert.True(isError);
            errors.Add(message);
        }

        private string path(params string[] parts)
        {
            return Path.Combine(folder, Path.Combine(parts));
        }

        private JObject json(params string[] parts)
        {
            return JObject.Parse(System.IO.File.ReadAllText(path(parts)));
        }

        private string[] files(params string[] parts)
        {
            // Sorted by name so the comparison does not depend on the order the file system lists
            // files in.
            return Directory.GetFiles(path(parts)).Select(Path.GetFileName).OrderBy(name => name).ToArray();
        }

        private static void assertServed(string url, string file)
        {
            using (WebClient client = new WebClient())
            {
                // Downloads the URL again and compares bytes, so a partial or different file
                // fails.
                Assert.Equal(client.DownloadData(url), System.IO.File.ReadAllBytes(file));
            }
        }
    }
}
