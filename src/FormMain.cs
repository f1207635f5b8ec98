/*
 * Manages several save profiles for the regular and VR editions of a game by renaming save folders
 * under the user's AppData\LocalLow game folder. The live save is the bare folder and each parked
 * profile is that folder name plus "_" and the profile name. Profiles.json records the active
 * profile's name for each edition, and the form keeps it in memory as a JObject, rewriting the
 * whole file after each change. Startup checks write access, loads or creates that file and scans
 * the folders to fill the two lists. The button handlers then park the live folder under the
 * active name before either moving a selected profile into place or recording a new name whose
 * save the game will create.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SuperHot_MultiProfileManager
{
    /// <summary>
    /// Static helpers for file access and JSON parsing; most swallow errors and report them through
    /// a return value instead.
    /// </summary>
    public static class FileEditing
    {
        /// <summary>
        /// Probes write access by creating a throwaway file in the folder; a missing folder also
        /// counts as not writable.
        /// </summary>
        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                // A random file name avoids clashing with existing files, and DeleteOnClose
                // removes the probe once the using block disposes the stream, so nothing is left
                // behind on success.
                using (FileStream fs = File.Create(
                    Path.Combine(
                        dirPath,
                        Path.GetRandomFileName()
                    ),
                    1,
                    FileOptions.DeleteOnClose)
                )
                { }
                return true;
            }
            catch
            {
                // Any failure, whether denied access, a missing path or an I/O error, gives false
                // unless the caller asked for the exception to be rethrown.
                if (throwIfFails)
                    throw;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the whole text of the file, or an empty string if it can't be read, so a missing
        /// file and an empty file look the same to callers.
        /// </summary>
        public static string OpenFile(string sFile)
        {
            try
            {
                using (StreamReader srFileReader = new StreamReader(sFile))
                {
                    return srFileReader.ReadToEnd();
                }

            }
            catch (Exception) { }
            return string.Empty;
        }

        /// <summary>
        /// Writes the text, replacing any existing file, and returns false instead of throwing on
        /// any failure.
        /// </summary>
        public static bool SaveTextFile(string sFileName, string sFileText)
        {
            try
            {
                FileInfo f = new FileInfo(sFileName);
                StreamWriter sWriter = f.CreateText();

                sWriter.Write(sFileText);

                sWriter.Flush();
                sWriter.Close();
                return true;
            }
            catch (Exception)
            { return false; }
        }

        /// <summary>
        /// Blank or whitespace-only input yields an empty JObject; any parse error is rethrown as a
        /// generic Exception with a fixed message.
        /// </summary>
        public static JObject JSONParseJObject(object oJSON)
        {
            if (oJSON.ToString().Trim().Length == 0)
                return new JObject();
            try
            {
                return JObject.Parse(oJSON.ToString());
            }
            catch
            {
                throw new Exception("A JSON Object provided was not reconized as correctly formated JSON.");
            }
        }

        /// <summary>
        /// Same contract as JSONParseJObject, but for a JSON array: blank input gives an empty
        /// JArray.
        /// </summary>
        public static JArray JSONParseJArray(object oJSON)
        {
            if (oJSON.ToString().Trim().Length == 0)
                return new JArray();
            try
            {
                return JArray.Parse(oJSON.ToString());
            }
            catch
            {
                throw new Exception("A JSON JArray provided was not reconized as correctly formated JSON.");
            }
        }

        /// <summary>
        /// A missing key gives an empty string, which callers use to mean "no active profile name
        /// is known"; for a string value, ToString gives the text itself without quotes.
        /// </summary>
        public static string GetJSONSetting(JObject oJObject, string sSetting)
        {
            if (oJObject[sSetting] != null)
            {
                return oJObject[sSetting].ToString();
            }
            return string.Empty;
        }

    }

    public partial class FormMain : Form
    {
        private System.Windows.Forms.ListBox listProfilesReg;
        private System.Windows.Forms.Button btnReg_ActivateSelected;
        private System.Windows.Forms.Button btnReg_NewProfile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnVR_NewProfile;
        private System.Windows.Forms.Button btnVR_ActivateSelected;
        private System.Windows.Forms.ListBox listProfilesVR;
        private System.Windows.Forms.Label lblReg_Active;
        private System.Windows.Forms.Label lblVR_Active;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtReg_NewProfile;
        private System.Windows.Forms.TextBox txtVR_NewProfile;
        /// <summary>
        /// Root folder that holds every live and parked save folder; all paths below are built by
        /// appending "\" and a folder name to it.
        /// </summary>
        private string sUserFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\AppData\LocalLow\SUPERHOT_Team";
        /// <summary>
        /// Cleared when the write probe or the first save of Profiles.json fails; every button
        /// handler checks it first and stops.
        /// </summary>
        private bool bCanWrite = true;

        /// <summary>
        /// In-memory copy of Profiles.json. It stays null if the constructor returns early, which
        /// is safe only because bCanWrite is false in that case and the handlers return before
        /// reading it.
        /// </summary>
        private JObject joProfiles = null;

        /// <summary>
        /// True when the startup scan found the live folder; the handlers also check the disk,
        /// because the game may create the live folder after a New Profile click set the flag to
        /// false.
        /// </summary>
        private bool bRegGameExist = false;
        private bool bVRGameExist = false;

        public FormMain()
        {
            // Controls are created in InitializeComponent, so the Enter and Leave handlers can
            // only be attached after it; the generated layout wires only the Click events.
            InitializeComponent();

            txtVR_NewProfile.Enter += txtVR_NewProfile_Enter;
            txtVR_NewProfile.Leave += txtVR_NewProfile_Leave;
            txtReg_NewProfile.Enter += txtReg_NewProfile_Enter;
            txtReg_NewProfile.Leave += txtReg_NewProfile_Leave;

            // Without write access, the rest of startup is skipped: no profile file is read and
            // the lists stay empty.
            if (!FileEditing.IsDirectoryWritable(sUserFolder))
            {
                bCanWrite = false;
                MessageBox.Show("This program does not have read/write access to your game folder. Please report this bug. Include what your operating system is, and if you can find it, the address to your saved game folder.");
                return;
            }

            // Only a warning here; each button handler repeats this check and refuses to act while
            // the game runs.
            if (IsSuperHotRunning())
            {
                MessageBox.Show("Altering saves while the game is running is not wise. While the game is running, edits to profiles with this program will be prevented.");
            }

            // A missing or unreadable file comes back as an empty string and is treated as a first
            // run.
            var sJProfiles = FileEditing.OpenFile(sUserFolder + @"\Profiles.json");
            // On first run, any live folder that already exists is named "Original", so a later
            // activation can park it under that name without asking.
            if (sJProfiles.Length == 0)
            {
                joProfiles = new JObject();
                if (Directory.Exists(sUserFolder + @"\SUPERHOT"))
                    joProfiles["SUPERHOT_Active"] = "Original";
                if (Directory.Exists(sUserFolder + @"\SUPERHOT_VR"))
                    joProfiles["SUPERHOT_VR_Active"] = "Original";
                // A failed first save is the second way bCanWrite becomes false; joProfiles is
                // still set, but the handlers never reach it.
                if (!FileEditing.SaveTextFile(sUserFolder + @"\Profiles.json", joProfiles.ToString()))
                {
                    bCanWrite = false;
                    MessageBox.Show("This program does not have read/write access to your game folder. It won't be able to change profiles for you. See the wiki page for this program to learn how to manually do this.");
                    return;
                }
            } else {
                // Non-blank content that isn't a JSON object makes JSONParseJObject throw, and
                // that exception leaves the constructor.
                joProfiles = FileEditing.JSONParseJObject(sJProfiles);
            }
            
            var sActive = FileEditing.GetJSONSetting(joProfiles, "SUPERHOT_Active");
            if (sActive.Length > 0)
            {
                lblReg_Active.Text = "Active: " + sActive;
            }

            sActive = FileEditing.GetJSONSetting(joProfiles, "SUPERHOT_VR_Active");
            if (sActive.Length > 0)
            {
                lblVR_Active.Text = "Active: " + sActive;
            }

            // The wildcard matches the live folders and every parked profile folder; names that
            // fit none of the branches below are ignored.
            var asFolders = Directory.GetDirectories(sUserFolder, "SUPERHOT*");
            string sDir = string.Empty;
            foreach (var sFolder in asFolders)
            {
                sDir = Path.GetFileName(sFolder);

                // Exact names are the live saves and are tested first, so "SUPERHOT_VR" is never
                // taken as a regular profile named "VR".
                if (sDir == "SUPERHOT")
                {
                    bRegGameExist = true;
                    continue;
                }
                if (sDir == "SUPERHOT_VR")
                {
                    bVRGameExist = true;
                    continue;
                }

                // The VR prefix must be tested before the shorter regular prefix, which it also
                // matches. For example, "SUPERHOT_VR_Speedrun" drops its 12-character prefix to
                // list "Speedrun", and "SUPERHOT_Speedrun" drops 9 characters to list the same
                // name under the regular edition.
                if (sDir.StartsWith("SUPERHOT_VR_"))
                {
                    listProfilesVR.Items.Add(sDir.Substring(12));
                    continue;
                }

                if (sDir.StartsWith("SUPERHOT_"))
                {
                    listProfilesReg.Items.Add(sDir.Substring(9));
                    continue;
                }
            }

        }

        /// <summary>
        /// Swaps the selected parked VR profile into the live slot. The guards run in order: write
        /// access, game not running, a selection made and the selected folder still on disk. The
        /// live folder is then parked under the active name before the selected folder takes its
        /// place.
        /// </summary>
        private void btnVR_ActivateSelected_Click(object sender, EventArgs e)
        {
            if (!bCanWrite)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("The user that ran this program doesn't appear to have write access to the following folder: ");
                sb.Append(Environment.NewLine);
                sb.Append(sUserFolder);
                MessageBox.Show(sb.ToString());
                return;
            }

            if (IsSuperHotRunning())
            {
                MessageBox.Show("Altering saves while the game is running is not wise. While the game is running, edits to profiles with this program will be prevented.");
                return;
            }

            if (listProfilesVR.SelectedIndex == -1)
            {
                MessageBox.Show("Please select a profile to activate.");
                return;
            }

            // Empty when Profiles.json records no VR name, which leads to the name prompt below if
            // a live folder must be parked.
            string sActive = FileEditing.GetJSONSetting(joProfiles, "SUPERHOT_VR_Active");
            string sNewActive = listProfilesVR.SelectedItem.ToString();

            // The list reflects only the startup scan and this program's own moves, so the folder
            // is checked again before anything is renamed.
            if (!Directory.Exists(sUserFolder + @"\SUPERHOT_VR_" + sNewActive))
            {
                MessageBox.Show("The folder for the profile selected doesn't appear to exist anymore. This program poorly assumes that there isn't any folder manipulation outside of itself. Restart the program to make it see changes.");
                return;
            }

            // Parking is skipped when no live folder exists, for example right after New Profile,
            // when the game has not yet created a new save.
            if (bVRGameExist || Directory.Exists(sUserFolder + @"\SUPERHOT_VR"))
            {
                if (sActive.Length == 0)
                {
                    // InputBox returns an empty string on Cancel, and that aborts before any
                    // folder has moved.
                    sActive = Microsoft.VisualBasic.Interaction.InputBox("The current profile doesn't appear to have a name. What would you like to call this profile?", "Current Profile Name", "Original", -1, -1);
                    if (sActive.Length == 0)
                        return;
                }
                // If a parked folder already has the active name, the live folder is renamed with
                // a "2" suffix instead, e.g. "Original" becomes "Original2"; each further
                // collision asks again and adds another "2".
                while (Directory.Exists(sUserFolder + @"\SUPERHOT_VR_" + sActive))
                {
                    StringBuilder sbConfirm = new StringBuilder();
                    sbConfirm.Append("Something seems to have gone wrong. The active profile appears to already have it's inactive slot taken.");
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Invalid Target: ");
                    sbConfirm.Append(sUserFolder);
                    sbConfirm.Append(@"\SUPERHOT_VR_");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Should I try moving the current profile to \"");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append("2\"?");

                    DialogResult dr = MessageBox.Show(sbConfirm.ToString(), "Continue?", MessageBoxButtons.YesNo);
                    if (dr != DialogResult.Yes)
                        return;
                    sActive += "2";
                }
                // The parked folder keeps the name under which the profile was active, so
                // reactivating it later restores that save.
                Directory.Move(sUserFolder + @"\SUPERHOT_VR", sUserFolder + @"\SUPERHOT_VR_" + sActive);
                listProfilesVR.Items.Add(sActive);
            }

            // This rename needs the live slot to be free, which the parking step above ensures
            // whenever a live folder was known or found.
            Directory.Move(sUserFolder + @"\SUPERHOT_VR_" + sNewActive, sUserFolder + @"\SUPERHOT_VR");
            bVRGameExist = true;
            // The file is saved only after both moves succeed; a throwing Directory.Move leaves
            // joProfiles and the file unchanged.
            joProfiles["SUPERHOT_VR_Active"] = sNewActive;
            FileEditing.SaveTextFile(sUserFolder + @"\Profiles.json", joProfiles.ToString());
            lblVR_Active.Text = "Active: " + sNewActive;
            // Removes the first list entry equal to the new active name. If the active and
            // selected names were equal, the parked copy was renamed with a "2" suffix and added,
            // so "Original" leaves and "Original2" stays.
            listProfilesVR.Items.RemoveAt(listProfilesVR.Items.IndexOf(sNewActive));
        }

        /// <summary>
        /// Regular-edition counterpart of btnVR_ActivateSelected_Click, with the same guards and
        /// the same park-then-swap order, using the "SUPERHOT" live folder and the "SUPERHOT_"
        /// prefix.
        /// </summary>
        private void btnReg_ActivateSelected_Click(object sender, EventArgs e)
        {
            if (!bCanWrite)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("The user that ran this program doesn't appear to have write access to the following folder: ");
                sb.Append(Environment.NewLine);
                sb.Append(sUserFolder);
                MessageBox.Show(sb.ToString());
                return;
            }

            if (IsSuperHotRunning())
            {
                MessageBox.Show("Altering saves while the game is running is not wise. While the game is running, edits to profiles with this program will be prevented.");
                return;
            }

            if (listProfilesReg.SelectedIndex == -1)
            {
                MessageBox.Show("Please select a profile to activate.");
                return;
            }

            string sActive = FileEditing.GetJSONSetting(joProfiles, "SUPERHOT_Active");
            string sNewActive = listProfilesReg.SelectedItem.ToString();

            if (!Directory.Exists(sUserFolder + @"\SUPERHOT_" + sNewActive))
            {
                MessageBox.Show("The folder for the profile selected doesn't appear to exist anymore. This program poorly assumes that there isn't any folder manipulation outside of itself. Restart the program to make it see changes.");
                return;
            }

            // The flag covers a live folder seen at startup or placed by an earlier activation;
            // the disk check catches one the game created later.
            if (bRegGameExist || Directory.Exists(sUserFolder + @"\SUPERHOT"))
            {
                if (sActive.Length == 0)
                {
                    sActive = Microsoft.VisualBasic.Interaction.InputBox("The current profile doesn't appear to have a name. What would you like to call this profile?", "Current Profile Name", "Original", -1, -1);
                    if (sActive.Length == 0)
                        return;
                }
                // On a name collision the user may retry with a "2" suffix, e.g. "Original"
                // becomes "Original2"; declining returns before any folder moves.
                while (Directory.Exists(sUserFolder + @"\SUPERHOT_" + sActive))
                {
                    StringBuilder sbConfirm = new StringBuilder();
                    sbConfirm.Append("Something seems to have gone wrong. The active profile appears to already have it's inactive slot taken.");
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Invalid Target: ");
                    sbConfirm.Append(sUserFolder);
                    sbConfirm.Append(@"\SUPERHOT_");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Should I try moving the current profile to \"");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append("2\"?");

                    DialogResult dr = MessageBox.Show(sbConfirm.ToString(), "Continue?", MessageBoxButtons.YesNo);
                    if (dr != DialogResult.Yes)
                        return;
                    sActive += "2";
                }

                // Parks the live save so the selected profile can take its place.
                Directory.Move(sUserFolder + @"\SUPERHOT", sUserFolder + @"\SUPERHOT_" + sActive);
                listProfilesReg.Items.Add(sActive);
            }

            // This rename succeeds only when no "SUPERHOT" folder exists, which the park step
            // above ensures whenever a live folder was known or found.
            Directory.Move(sUserFolder + @"\SUPERHOT_" + sNewActive, sUserFolder + @"\SUPERHOT");
            // A live folder now exists, so the next activation or new profile must park it first.
            bRegGameExist = true;
            joProfiles["SUPERHOT_Active"] = sNewActive;
            FileEditing.SaveTextFile(sUserFolder + @"\Profiles.json", joProfiles.ToString());
            lblReg_Active.Text = "Active: " + sNewActive;
            // The newly active profile no longer has a parked folder, so it leaves the list, while
            // the previously active name was added above.
            listProfilesReg.Items.RemoveAt(listProfilesReg.Items.IndexOf(sNewActive));
        }

        /// <summary>
        /// Clears the placeholder text when the box gets focus, so typing starts from an empty
        /// field.
        /// </summary>
        private void txtVR_NewProfile_Enter(object sender, EventArgs e)
        {
            if (txtVR_NewProfile.Text == "New Profile Name")
                txtVR_NewProfile.Text = string.Empty;
        }

        private void txtVR_NewProfile_Leave(object sender, EventArgs e)
        {
            txtNewProfile_Leave((TextBox) sender);
        }

        private void txtReg_NewProfile_Enter(object sender, EventArgs e)
        {
            if (txtReg_NewProfile.Text == "New Profile Name")
                txtReg_NewProfile.Text = string.Empty;
        }

        private void txtReg_NewProfile_Leave(object sender, EventArgs e)
        {
            txtNewProfile_Leave((TextBox)sender);
        }

        /// <summary>
        /// Shared Leave logic: an empty box gets the placeholder back; otherwise every character
        /// other than ASCII letters, digits, space and hyphen becomes "_", keeping the name usable
        /// as part of a folder name. For example, "My.Save!" becomes "My_Save_".
        /// </summary>
        private void txtNewProfile_Leave(TextBox tb)
        {
            if (tb.Text == string.Empty)
                tb.Text = "New Profile Name";
            else
            {
                var rgxInvalidChars = new Regex("[^a-zA-Z0-9 -]");
                tb.Text = rgxInvalidChars.Replace(tb.Text, "_");
            }
        }

        /// <summary>
        /// Starts a fresh VR profile without creating any folder. The live folder is parked under
        /// the current active name, and the new name is recorded as active. The game is then left
        /// to build a new save, which a later activation finds on disk and parks under this
        /// recorded name.
        /// </summary>
        private void btnVR_NewProfile_Click(object sender, EventArgs e)
        {
            if (!bCanWrite)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("The user that ran this program doesn't appear to have write access to the following folder: ");
                sb.Append(Environment.NewLine);
                sb.Append(sUserFolder);
                MessageBox.Show(sb.ToString());
                return;
            }

            if (IsSuperHotRunning())
            {
                MessageBox.Show("Altering saves while the game is running is not wise. While the game is running, edits to profiles with this program will be prevented.");
                return;
            }

            // The placeholder text counts as no name, since the Leave handler puts it back
            // whenever the box is left empty.
            if ((txtVR_NewProfile.Text.Length == 0) || (txtVR_NewProfile.Text == "New Profile Name"))
            {
                MessageBox.Show("A new profile needs a name.");
                return;
            }

            // Names are capped at 20 characters, checked on the text as sanitized by the Leave
            // handler.
            if (txtVR_NewProfile.Text.Length > 20)
            {
                MessageBox.Show("New profiles can't have names longer than 20 chars.");
                return;
            }

            string sActive = FileEditing.GetJSONSetting(joProfiles, "SUPERHOT_VR_Active");
            string sNewActive = txtVR_NewProfile.Text;

            // With no live folder there is nothing to park, and only the recorded active name
            // changes.
            if (bVRGameExist || Directory.Exists(sUserFolder + @"\SUPERHOT_VR"))
            {
                if (sActive.Length == 0)
                {
                    sActive = Microsoft.VisualBasic.Interaction.InputBox("The current profile doesn't appear to have a name. What would you like to call this profile?", "Current Profile Name", "Original", -1, -1);
                    if (sActive.Length == 0)
                        return;
                }
                while (Directory.Exists(sUserFolder + @"\SUPERHOT_VR_" + sActive))
                {
                    StringBuilder sbConfirm = new StringBuilder();
                    sbConfirm.Append("Something seems to have gone wrong. The active profile appears to already have it's inactive slot taken.");
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Invalid Target: ");
                    sbConfirm.Append(sUserFolder);
                    sbConfirm.Append(@"\SUPERHOT_VR_");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Should I try moving the current profile to \"");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append("2\"?");

                    DialogResult dr = MessageBox.Show(sbConfirm.ToString(), "Continue?", MessageBoxButtons.YesNo);
                    if (dr != DialogResult.Yes)
                        return;

                    sActive += "2";
                }
                // After this move the live slot is empty, which is the state the game needs in
                // order to start a new save.
                Directory.Move(sUserFolder + @"\SUPERHOT_VR", sUserFolder + @"\SUPERHOT_VR_" + sActive);
                listProfilesVR.Items.Add(sActive);

                // No live VR folder remains after parking; the game is left to create a fresh
                // save folder, which the next activation finds on disk and parks.
                bVRGameExist = false;
            }

            // The new name is not added to the list because no parked folder exists for it; it
            // becomes a folder only when a later activation parks the game's new save.
            joProfiles["SUPERHOT_VR_Active"] = sNewActive;
            FileEditing.SaveTextFile(sUserFolder + @"\Profiles.json", joProfiles.ToString());
            // The "(New Game)" suffix appears only on the label and is not written to
            // Profiles.json.
            lblVR_Active.Text = "Active: " + sNewActive + " (New Game)";
        }

        /// <summary>
        /// Regular-edition counterpart of btnVR_NewProfile_Click, with the same checks and steps on
        /// the "SUPERHOT" folder and the "SUPERHOT_" prefix.
        /// </summary>
        private void btnReg_NewProfile_Click(object sender, EventArgs e)
        {
            if (!bCanWrite)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("The user that ran this program doesn't appear to have write access to the following folder: ");
                sb.Append(Environment.NewLine);
                sb.Append(sUserFolder);
                MessageBox.Show(sb.ToString());
                return;
            }

            if (IsSuperHotRunning())
            {
                MessageBox.Show("Altering saves while the game is running is not wise. While the game is running, edits to profiles with this program will be prevented.");
                return;
            }

            if ((txtReg_NewProfile.Text.Length == 0) || (txtReg_NewProfile.Text == "New Profile Name"))
            {
                MessageBox.Show("A new profile needs a name.");
                return;
            }

            if (txtReg_NewProfile.Text.Length > 20)
            {
                MessageBox.Show("New profiles can't have names longer than 20 chars.");
                return;
            }

            string sActive = FileEditing.GetJSONSetting(joProfiles, "SUPERHOT_Active");
            string sNewActive = txtReg_NewProfile.Text;

            // A live folder, whether known from the flag or found on disk, is parked before the
            // new name is recorded.
            if (bRegGameExist || Directory.Exists(sUserFolder + @"\SUPERHOT"))
            {
                if (sActive.Length == 0)
                {
                    sActive = Microsoft.VisualBasic.Interaction.InputBox("The current profile doesn't appear to have a name. What would you like to call this profile?", "Current Profile Name", "Original", -1, -1);
                    if (sActive.Length == 0)
                        return;
                }
                while (Directory.Exists(sUserFolder + @"\SUPERHOT_" + sActive))
                {
                    StringBuilder sbConfirm = new StringBuilder();
                    sbConfirm.Append("Something seems to have gone wrong. The active profile appears to already have it's inactive slot taken.");
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Invalid Target: ");
                    sbConfirm.Append(sUserFolder);
                    sbConfirm.Append(@"\SUPERHOT_");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append(Environment.NewLine);
                    sbConfirm.Append("Should I try moving the current profile to \"");
                    sbConfirm.Append(sActive);
                    sbConfirm.Append("2\"?");

                    DialogResult dr = MessageBox.Show(sbConfirm.ToString(), "Continue?", MessageBoxButtons.YesNo);
                    if (dr != DialogResult.Yes)
                        return;
                    sActive += "2";
                }

                Directory.Move(sUserFolder + @"\SUPERHOT", sUserFolder + @"\SUPERHOT_" + sActive);
                listProfilesReg.Items.Add(sActive);
                // After parking, no "SUPERHOT" folder exists, so the game starts a new save,
                // which later activations find on disk and park.
                bRegGameExist = false;
            }

            // Overwrites the recorded active name, so the next activation parks the game-created
            // save under this name.
            joProfiles["SUPERHOT_Active"] = sNewActive;
            FileEditing.SaveTextFile(sUserFolder + @"\Profiles.json", joProfiles.ToString());
            lblReg_Active.Text = "Active: " + sNewActive + " (New Game)";
        }

        /// <summary>
        /// Returns true if a process with either of the two names is running; every handler checks
        /// it before changing folders.
        /// </summary>
        private bool IsSuperHotRunning()
        {
            // GetProcessesByName matches on the process name without its ".exe" extension.
            if (Process.GetProcessesByName("SH").Length > 0)
                return true;
            if (Process.GetProcessesByName("SUPERHOTVR").Length > 0)
                return true;
            return false;
        }
    }
}
