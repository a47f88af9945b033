using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using WindowsInstaller.src.api;
using WindowsInstaller.src.api.model;
using WindowsInstaller.src.utils;
using File = WindowsInstaller.src.utils.File;

namespace WindowsInstaller.src.installer
{
    /// <summary>
    /// Holds the choices made in the wizard and installs the mod for the chosen launcher. An
    /// install writes the files where the launcher reads them.
    /// </summary>
    public class Installer
    {
        public const string VERSION = "v1.0.0";

        public VersionRegistry versionRegistry = new VersionRegistry();
        public AddonRegistry addonRegistry = new AddonRegistry();
        public TosRegistry tosRegistry = new TosRegistry();

        public PeldeLorVersion selectedVersion;
        public bool selectedForge;
        public EnumLauncherType launcherType = EnumLauncherType.MINECRAFT_LAUNCHER;
        public File fileGameDirectory = new File(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".minecraft"));

        /// <summary>
        /// Null until the addons page has picked one.
        /// </summary>
        public File fileMultiMcExecutable;

        /// <returns>Returns the addons key of the selected version: 1.8.9 gives 1.8.</returns>
        public string getMcMajorVersion()
        {
            string[] parts = selectedVersion.mcVersion.Split('.');
            return parts[0] + "." + parts[1];
        }

        /// <summary>
        /// Adds the mod as a version of its own, with a profile, to the Minecraft Launcher.
        /// </summary>
        public bool installVanilla(ProgressCallback.ProgressEventHandler progress, ProgressCallback.ErrorEventHandler message)
        {
            string name = "PeldeLor-" + selectedVersion.mcVersion;
            string gameDirectory = fileGameDirectory.getAbsolutePath();
            string versionDirectory = Path.Combine(gameDirectory, "versions", name);

            progress(0, "Downloading " + name);
            download(selectedVersion.url, Path.Combine(versionDirectory, name + ".jar"));

            progress(30, "Writing the version file");
            writeJson(Path.Combine(versionDirectory, name + ".json"), new JObject
            {
                ["id"] = name,
                ["inheritsFrom"] = selectedVersion.mcVersion,
                ["type"] = "release"
            });

            progress(40, "Adding the launcher profile");
            // The launcher's own profiles stay; the file is created where it is missing.
            string profilesFile = Path.Combine(gameDirectory, "launcher_profiles.json");
            JObject launcherProfiles = System.IO.File.Exists(profilesFile) ? JObject.Parse(System.IO.File.ReadAllText(profilesFile)) : new JObject();
            JObject profiles = (JObject) (launcherProfiles["profiles"] ?? (launcherProfiles["profiles"] = new JObject()));
            profiles[name] = new JObject
            {
                ["name"] = "PeldeLor " + selectedVersion.mcVersion,
                ["type"] = "custom",
                ["lastVersionId"] = name
            };
            writeJson(profilesFile, launcherProfiles);

            return installAddons(gameDirectory, progress);
        }

        /// <summary>
        /// Puts the mod's Forge build into mods/. The Forge build it runs on must be installed.
        /// </summary>
        public bool installForge(ProgressCallback.ProgressEventHandler progress, ProgressCallback.ErrorEventHandler message)
        {
            PeldeLorForge forge = selectedVersion.forge;
            string gameDirectory = fileGameDirectory.getAbsolutePath();
            if (!Directory.Exists(Path.Combine(gameDirectory, "versions", forge.name)))
            {
                message(true, "Forge " + forge.name + " is not installed. Install it first, then run this installer again.");
                return false;
            }

            progress(0, "Downloading PeldeLor for Forge");
            download(forge.url, Path.Combine(gameDirectory, "mods", "PeldeLor-" + selectedVersion.mcVersion + ".jar"));

            return installAddons(gameDirectory, progress);
        }

        /// <summary>
        /// Creates a MultiMC instance with the mod as a jar mod, beside the chosen executable.
        /// </summary>
        public bool installMultiMC(ProgressCallback.ProgressEventHandler progress, ProgressCallback.ErrorEventHandler message)
        {
            string name = "PeldeLor-" + selectedVersion.mcVersion;
            string jarModUid = "org.multimc.jarmod." + name;
            string instanceDirectory = Path.Combine(Path.GetDirectoryName(fileMultiMcExecutable.getAbsolutePath()), "instances", name);

            progress(0, "Downloading " + name);
            download(selectedVersion.url, Path.Combine(instanceDirectory, "jarmods", name + ".jar"));

            progress(30, "Writing the instance");
            System.IO.File.WriteAllText(Path.Combine(instanceDirectory, "instance.cfg"),
                "InstanceType=OneSix\nname=PeldeLor " + selectedVersion.mcVersion + "\n");
            writeJson(Path.Combine(instanceDirectory, "mmc-pack.json"), new JObject
            {
                ["formatVersion"] = 1,
                ["components"] = new JArray(
                    new JObject { ["uid"] = "net.minecraft", ["version"] = selectedVersion.mcVersion, ["important"] = true },
                    new JObject { ["uid"] = jarModUid, ["cachedName"] = name })
            });
            // The jar mod's component names its jar under jarmods/.
            writeJson(Path.Combine(instanceDirectory, "patches", jarModUid + ".json"), new JObject
            {
                ["formatVersion"] = 1,
                ["uid"] = jarModUid,
                ["name"] = name,
                ["jarMods"] = new JArray(new JObject
                {
                    ["name"] = "org.multimc.jarmods:" + name + ":1",
                    ["MMC-filename"] = name + ".jar",
                    ["MMC-hint"] = "local"
                })
            });

            return installAddons(Path.Combine(instanceDirectory, ".minecraft"), progress);
        }

        /// <summary>
        /// Downloads the enabled addons of the selected major version into
        /// PeldeLor/addons-&lt;major&gt;/ of the given game folder, from 50 to 100 percent.
        /// </summary>
        private bool installAddons(string gameDirectory, ProgressCallback.ProgressEventHandler progress)
        {
            string mcMajorVersion = getMcMajorVersion();
            string addonDirectory = Path.Combine(gameDirectory, "PeldeLor", "addons-" + mcMajorVersion);
            List<Addon> addons = addonRegistry.store.addons[mcMajorVersion].FindAll(addon => addon.enabled);
            for (int i = 0; i < addons.Count; i++)
            {
                progress(50 + 50 * i / addons.Count, "Downloading " + addons[i].name);
                download(addons[i].url, Path.Combine(addonDirectory, Path.GetFileName(new Uri(addons[i].url).LocalPath)));
            }
            progress(100, "Done");
            return true;
        }

        private static void writeJson(string file, JObject json)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            System.IO.File.WriteAllText(file, json.ToString());
        }

        /// <summary>
        /// A failed download throws to the caller.
        /// </summary>
        private static void download(string url, string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(url, file);
            }
        }
    }
}
