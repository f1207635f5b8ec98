/*
 * Drives FormMain through its real Windows Forms controls against a scratch save folder, checking
 * how it lists parked profiles, swaps the live save with a parked one, starts new profiles and
 * refuses bad input. Each test rebuilds the folder with MakeSaves and opens the form through
 * Start. It clicks buttons inside Run so that a timer can answer the modal dialogs they raise. It
 * then checks folders, the active names in Profiles.json, labels, list items and the recorded
 * dialog texts.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SuperHot_MultiProfileManager.Tests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so lsDialogs and form start empty every time,
    /// and Dispose closes the form that test opened.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        // test.runsettings starts the run with HOME on a scratch folder, so this is the save
        // folder that FormMain reads.
        private static readonly string sTeam = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData", "LocalLow", "SUPERHOT_Team");
        /// <summary>
        /// The refusal tests click these in this order, once each.
        /// </summary>
        private static readonly string[] asButtons = new[] { "btnReg_ActivateSelected", "btnReg_NewProfile", "btnVR_ActivateSelected", "btnVR_NewProfile" };
        private readonly List<string> lsDialogs = new List<string>();
        private FormMain form;

        public void Dispose()
        {
            form?.Dispose();
        }

        // Each folder gets a file naming it, so a test can tell whose save ended where.
        private static void MakeSaves(string sProfilesJson, params string[] asFolders)
        {
            // Deleting first leaves exactly the listed folders; with no folders and null JSON the
            // save folder stays absent, which Buttons_RefuseWithoutTheSaveFolder needs.
            if (Directory.Exists(sTeam))
                Directory.Delete(sTeam, true);
            foreach (var sFolder in asFolders)
            {
                Directory.CreateDirectory(Path.Combine(sTeam, sFolder));
                File.WriteAllText(Path.Combine(sTeam, sFolder, "from.txt"), sFolder);
            }
            // Null leaves Profiles.json absent, so FormMain has to create it itself, as the start
            // test then reads active names from it.
            if (sProfilesJson != null)
                File.WriteAllText(Path.Combine(sTeam, "Profiles.json"), sProfilesJson);
        }

        private static string SaveIn(string sFolder)
        {
            return File.ReadAllText(Path.Combine(sTeam, sFolder, "from.txt"));
        }

        /// <summary>
        /// Reads the name FormMain records for a live folder under the key formed by that folder's
        /// name plus "_Active".
        /// </summary>
        private static string Active(string sLive)
        {
            return (string)JObject.Parse(File.ReadAllText(Path.Combine(sTeam, "Profiles.json")))[sLive + "_Active"];
        }

        /// <summary>
        /// Sorted folder paths plus the raw Profiles.json text: equal snapshots mean no folder was
        /// added, removed or renamed and the JSON was not rewritten, though files inside folders
        /// are not compared.
        /// </summary>
        private static string Snapshot()
        {
            if (!Directory.Exists(sTeam))
                return "no folder";
            var sJson = File.Exists(Path.Combine(sTeam, "Profiles.json")) ? File.ReadAllText(Path.Combine(sTeam, "Profiles.json")) : "";
            return string.Join("|", Directory.GetDirectories(sTeam).OrderBy(s => s)) + sJson;
        }

        /// <summary>
        /// The string indexer searches only the form's direct children, so every name used here
        /// must be a top-level control.
        /// </summary>
        private T Get<T>(string sName) where T : Control
        {
            return (T)form.Controls[sName];
        }

        private string[] Items(string sList)
        {
            return Get<ListBox>(sList).Items.Cast<string>().ToArray();
        }

        // Runs act while a timer answers each dialog it opens with the next answer ("Yes", "No" or
        // "OK" for a message box, the text to type for an input box) and records the dialog's text.
        private void Run(Action act, params string[] asAnswers)
        {
            var qAnswers = new Queue<string>(asAnswers);
            // A Windows Forms timer ticks from the message loop, including the nested loop a modal
            // dialog runs, so the handler fires while ShowDialog is blocking inside act.
            using (var tmr = new Timer { Interval = 100 })
            {
                tmr.Tick += (s, e) =>
                {
                    // Requiring Modal skips the main form, which is shown modeless.
                    var dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (dlg == null)
                        return;
                    // Once the given answers run out, every further dialog gets "OK", so the
                    // refusal tests pass no answers at all.
                    var sAnswer = qAnswers.Count > 0 ? qAnswers.Dequeue() : "OK";
                    // Mono's message box draws its text itself and keeps it in this field.
                    var fiText = dlg.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fiText != null)
                    {
                        lsDialogs.Add((string)fiText.GetValue(dlg));
                        // Setting DialogResult closes the modal form; Enum.Parse throws unless the
                        // answer is a DialogResult name such as Yes, No or OK.
                        dlg.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), sAnswer);
                    }
                    else
                    {
                        // Input box path: its first Label holds the prompt, and clicking its
                        // accept button submits the typed text.
                        lsDialogs.Add(dlg.Controls.OfType<Label>().First().Text);
                        dlg.Controls.OfType<TextBox>().First().Text = sAnswer;
                        dlg.AcceptButton.PerformClick();
                    }
                };
                tmr.Start();
                // act runs on this thread, and each dialog it opens blocks here until a tick
                // answers it.
                act();
            }
        }

        /// <summary>
        /// Run wraps this because the form can raise a dialog while it loads, which the refusal
        /// tests count.
        /// </summary>
        private void Start()
        {
            Run(() =>
            {
                form = new FormMain();
                form.Show();
            });
        }

        [Fact]
        public void Start_ListsParkedProfilesByShortName_AndNamesLiveSavesOriginal()
        {
            // With no JSON, the two unsuffixed folders are the live saves, and the suffixed ones
            // are listed without their prefix.
            MakeSaves(null, "SUPERHOT", "SUPERHOT_VR", "SUPERHOT_Alt", "SUPERHOT_VR_Fast");
            Start();

            Assert.Equal(new[] { "Alt" }, Items("listProfilesReg"));
            Assert.Equal(new[] { "Fast" }, Items("listProfilesVR"));
            Assert.Equal("Active: Original", Get<Label>("lblReg_Active").Text);
            Assert.Equal("Active: Original", Get<Label>("lblVR_Active").Text);
            Assert.Equal("Original", Active("SUPERHOT"));
            Assert.Equal("Original", Active("SUPERHOT_VR"));
            Assert.Empty(lsDialogs);
        }

        [Theory]
        [InlineData("SUPERHOT", "Reg")]
        [InlineData("SUPERHOT_VR", "VR")]
        public void ActivateSelected_ParksLiveSaveAndSwapsInSelected(string sLive, string sSide)
        {
            // The live save is recorded as A, so activating B must park it under the "_A" suffix
            // and move "_B" into the live slot.
            MakeSaves("{\"" + sLive + "_Active\": \"A\"}", sLive, sLive + "_B");
            Start();
            Get<ListBox>("listProfiles" + sSide).SelectedItem = "B";
            Run(() => Get<Button>("btn" + sSide + "_ActivateSelected").PerformClick());

            Assert.Equal(sLive, SaveIn(sLive + "_A"));
            Assert.Equal(sLive + "_B", SaveIn(sLive));
            Assert.False(Directory.Exists(Path.Combine(sTeam, sLive + "_B")));
            Assert.Equal("B", Active(sLive));
            Assert.Equal("Active: B", Get<Label>("lbl" + sSide + "_Active").Text);
            Assert.Equal(new[] { "A" }, Items("listProfiles" + sSide));
            Assert.Empty(lsDialogs);
        }

        [Fact]
        public void RegActivateSelected_NamesUnnamedLiveSaveFirst_ThenMovesItAsideWhenItsSlotIsTaken()
        {
            // No active name is recorded and an "_Original" folder already exists, so naming the
            // live save Original collides.
            MakeSaves("{}", "SUPERHOT", "SUPERHOT_Original", "SUPERHOT_B");
            Start();
            Get<ListBox>("listProfilesReg").SelectedItem = "B";
            // "Original" is typed into the name prompt, and "Yes" accepts the offered alternative
            // "Original2" in the next message box.
            Run(() => Get<Button>("btnReg_ActivateSelected").PerformClick(), "Original", "Yes");

            Assert.Equal(2, lsDialogs.Count);
            Assert.Contains("doesn't appear to have a name", lsDialogs[0]);
            Assert.Contains("\"Original2\"", lsDialogs[1]);
            Assert.Equal("SUPERHOT", SaveIn("SUPERHOT_Original2"));
            Assert.Equal("SUPERHOT_Original", SaveIn("SUPERHOT_Original"));
            Assert.Equal("SUPERHOT_B", SaveIn("SUPERHOT"));
            Assert.Equal("B", Active("SUPERHOT"));
        }

        [Theory]
        [InlineData("SUPERHOT", "Reg")]
        [InlineData("SUPERHOT_VR", "VR")]
        public void NewProfile_ParksLiveSaveAndRecordsNewName(string sLive, string sSide)
        {
            MakeSaves("{\"" + sLive + "_Active\": \"A\"}", sLive, sLive + "_B");
            Start();
            Get<TextBox>("txt" + sSide + "_NewProfile").Text = "Fresh";
            Run(() => Get<Button>("btn" + sSide + "_NewProfile").PerformClick());

            Assert.Equal(sLive, SaveIn(sLive + "_A"));
            // New Profile only parks the live save and creates no live folder in its place.
            Assert.False(Directory.Exists(Path.Combine(sTeam, sLive)));
            Assert.Equal("Fresh", Active(sLive));
            Assert.Equal("Active: Fresh (New Game)", Get<Label>("lbl" + sSide + "_Active").Text);
            Assert.Empty(lsDialogs);

            // The game then makes a new live save, which the next activation parks as "Fresh".
            Directory.CreateDirectory(Path.Combine(sTeam, sLive));
            File.WriteAllText(Path.Combine(sTeam, sLive, "from.txt"), "played");
            Get<ListBox>("listProfiles" + sSide).SelectedItem = "B";
            Run(() => Get<Button>("btn" + sSide + "_ActivateSelected").PerformClick());
            Assert.Equal("played", SaveIn(sLive + "_Fresh"));
            Assert.Equal(sLive + "_B", SaveIn(sLive));
        }

        [Fact]
        public void NameBox_EnterClearsPlaceholder_LeaveRestoresItOrCleansTheName()
        {
            MakeSaves(null, "SUPERHOT");
            Start();
            foreach (var sSide in new[] { "Reg", "VR" })
            {
                var txt = Get<TextBox>("txt" + sSide + "_NewProfile");
                // Setting ActiveControl moves focus, which raises Enter on the box and later Leave
                // when focus goes to the list.
                form.ActiveControl = txt;
                Assert.Equal(string.Empty, txt.Text);
                form.ActiveControl = Get<ListBox>("listProfilesReg");
                Assert.Equal("New Profile Name", txt.Text);
                form.ActiveControl = txt;
                txt.Text = "a/b:c-d 1.é";
                form.ActiveControl = Get<ListBox>("listProfilesReg");
                // Leave keeps letters, digits, spaces and hyphens and turns everything else into
                // "_": "/", ":", "." and "é" each become one, so "a/b:c-d 1.é" becomes "a_b_c-d
                // 1__".
                Assert.Equal("a_b_c-d 1__", txt.Text);
            }
        }

        [Fact]
        public void Buttons_RefuseMissingSelectionOrName()
        {
            MakeSaves("{\"SUPERHOT_Active\": \"A\", \"SUPERHOT_VR_Active\": \"V\"}", "SUPERHOT", "SUPERHOT_B", "SUPERHOT_VR", "SUPERHOT_VR_W");
            Start();
            var sBefore = Snapshot();
            foreach (var sSide in new[] { "Reg", "VR" })
            {
                var txt = Get<TextBox>("txt" + sSide + "_NewProfile");
                var btnNew = Get<Button>("btn" + sSide + "_NewProfile");
                // In order: nothing selected, the placeholder counted as no name, an empty name,
                // and a 21-character name one past the 20 limit.
                Run(() => Get<Button>("btn" + sSide + "_ActivateSelected").PerformClick());
                Run(() => btnNew.PerformClick());
                txt.Text = string.Empty;
                Run(() => btnNew.PerformClick());
                txt.Text = new string('x', 21);
                Run(() => btnNew.PerformClick());
            }

            var asExpected = new[] { "Please select a profile to activate.", "A new profile needs a name.", "A new profile needs a name.", "New profiles can't have names longer than 20 chars." };
            Assert.Equal(asExpected.Concat(asExpected), lsDialogs);
            // Start raised no dialog here, since only the eight refusals were recorded, and none
            // of them changed the folder.
            Assert.Equal(sBefore, Snapshot());
        }

        [Theory]
        [InlineData("SH")]
        [InlineData("SUPERHOTVR")]
        public void Buttons_RefuseWhileGameRuns(string sGame)
        {
            MakeSaves("{\"SUPERHOT_Active\": \"A\", \"SUPERHOT_VR_Active\": \"V\"}", "SUPERHOT", "SUPERHOT_B", "SUPERHOT_VR", "SUPERHOT_VR_W");
            var sBefore = Snapshot();
            var sGameExe = Path.Combine(Path.GetTempPath(), sGame);
            // Copying the sleep binary under a name the form treats as the game gives a process
            // with that name that lives for 60 seconds.
            File.Copy("/bin/sleep", sGameExe, true);
            using (var prGame = Process.Start(sGameExe, "60"))
            {
                try
                {
                    Start();
                    Get<ListBox>("listProfilesReg").SelectedItem = "B";
                    Get<ListBox>("listProfilesVR").SelectedItem = "W";
                    Get<TextBox>("txtReg_NewProfile").Text = "Fresh";
                    Get<TextBox>("txtVR_NewProfile").Text = "Fresh";
                    foreach (var sButton in asButtons)
                        Run(() => Get<Button>(sButton).PerformClick());
                }
                finally
                {
                    // Killing in finally stops the sleeper from outliving a failed assertion.
                    prGame.Kill();
                }
            }

            // Four clicks give five dialogs because Start also shows this warning once.
            Assert.Equal(5, lsDialogs.Count);
            Assert.All(lsDialogs, s => Assert.StartsWith("Altering saves while the game is running is not wise.", s));
            Assert.Equal(sBefore, Snapshot());
        }

        [Fact]
        public void Buttons_RefuseWithoutTheSaveFolder()
        {
            MakeSaves(null);
            Start();
            foreach (var sButton in asButtons)
                Run(() => Get<Button>(sButton).PerformClick());

            Assert.Equal(5, lsDialogs.Count);
            Assert.StartsWith("This program does not have read/write access to your game folder.", lsDialogs[0]);
            // After the start-up access warning, each refusal names the expected save path, ending
            // in the backslash form whatever the platform.
            Assert.All(lsDialogs.Skip(1), s => Assert.EndsWith(@"\AppData\LocalLow\SUPERHOT_Team", s));
            Assert.Equal("no folder", Snapshot());
        }
    }
}
