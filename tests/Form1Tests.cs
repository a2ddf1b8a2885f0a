/*
 * Checks Form1 through its files and hotkeys: each test starts the form, sends it hotkey messages,
 * and asserts on the player's URL, play state and position, or on the form's size and location.
 * The constructor saves MasterIndex.txt and deletes FormLocation.txt, and Dispose restores the
 * index and removes the saved location and any Lessons folder, so every test starts from the same
 * files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WMPLib;
using Xunit;

// The tests share the Support files of the output folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrainingInv2014.Tests
{
    // Each test shows Form1 as Program does, so Load and StartTheCourse run, and leaves the
    // Support files as the build left them: no FormLocation.txt and no Lessons folder.
    public class Form1Tests : IDisposable
    {
        private static readonly string Support = Path.GetDirectoryName(typeof(Form1).Assembly.Location) + "/Support/";
        private readonly string MasterIndexFile = Support + "Control/MasterIndex.txt";
        private readonly string FormLocationFile = Support + "Control/FormLocation.txt";
        /// <summary>
        /// MasterIndex.txt as it was before the test, written back in Dispose because several tests
        /// overwrite it.
        /// </summary>
        private readonly string SavedIndex;
        // The lessons' names, which StartTheCourse sorts; they are made in the reverse order.
        private readonly string[] Lessons = { "01 Sketch.wmv", "02 Extrude.wmv" };

        public Form1Tests()
        {
            SavedIndex = File.ReadAllText(MasterIndexFile);
            // File.Delete does nothing when the file is missing, so this does not fail on a fresh
            // output folder.
            File.Delete(FormLocationFile);
        }

        public void Dispose()
        {
            File.WriteAllText(MasterIndexFile, SavedIndex);
            File.Delete(FormLocationFile);
            // Directory.Delete throws on a missing folder, and tests that pass false never create
            // it; true also removes the lesson files inside.
            if (Directory.Exists(Support + "Lessons"))
            {
                Directory.Delete(Support + "Lessons", true);
            }
        }

        private Form1 Start(bool WithLessons)
        {
            if (WithLessons)
            {
                Directory.CreateDirectory(Support + "Lessons");
                File.WriteAllText(Support + "Lessons/" + Lessons[1], "");
                File.WriteAllText(Support + "Lessons/" + Lessons[0], "");
            }

            Form1 TheForm = new Form1();
            TheForm.Show();
            return TheForm;
        }

        // What Windows sends when a registered hotkey is pressed.
        private static void Hotkey(Form1 TheForm, int id)
        {
            // 0x0312 is WM_HOTKEY; its wParam carries the hotkey id, and lParam, which would hold
            // the key, is left zero.
            object[] Args = { Message.Create(TheForm.Handle, 0x0312, (IntPtr)id, IntPtr.Zero) };
            // WndProc is protected, so reflection calls it directly, needing no real key press and
            // no message queue.
            typeof(Form1).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(TheForm, Args);
        }

        [Fact]
        public void StartOpensAtTheSavedSizeAndResumesTheSavedLesson()
        {
            // A saved index of 1 must select the second lesson in sorted order, 02 Extrude.wmv.
            File.WriteAllText(MasterIndexFile, "1\n");
            My.MySettingsProperty.Settings.Form_Size = new Size(640, 480);
            using (Form1 TheForm = Start(true))
            {
                Assert.Equal(new Size(640, 480), TheForm.Size);
                Hotkey(TheForm, 100);
                Assert.EndsWith(Lessons[1], TheForm.AxWindowsMediaPlayer1.URL);
            }
        }

        [Fact]
        public void SizeAndLocationComeBackAtTheNextStart()
        {
            using (Form1 TheForm = new Form1())
            {
                // Creating the form must not yet write the location file.
                Assert.False(File.Exists(FormLocationFile));
                TheForm.Show();
                TheForm.Location = new Point(123, 45);
                TheForm.Size = new Size(700, 500);
                TheForm.Close();
            }

            using (Form1 TheForm = Start(false))
            {
                Assert.Equal(new Point(123, 45), TheForm.Location);
                Assert.Equal(new Size(700, 500), TheForm.Size);
            }
        }

        [Fact]
        public void ClosingWritesTheCurrentLessonIndex()
        {
            using (Form1 TheForm = Start(true))
            {
                // Id 200 moves from lesson 0 to lesson 1, so closing must leave 1 as the file's
                // only line.
                Hotkey(TheForm, 200);
                TheForm.Close();
            }

            Assert.Equal(new[] { "1" }, File.ReadAllLines(MasterIndexFile));
        }

        [Fact]
        public void ShortCutKeyButtonShowsAndHidesTheHotkeyList()
        {
            using (Form1 TheForm = Start(false))
            {
                // Each click toggles the panel, which the designer starts hidden.
                TheForm.ShortCutKeyButton.PerformClick();
                Assert.True(TheForm.ShortCutKeyPanel.Visible);
                TheForm.ShortCutKeyButton.PerformClick();
                Assert.False(TheForm.ShortCutKeyPanel.Visible);
            }
        }

        [Fact]
        public void HotkeysPlayPauseChangeAndStepTheLessons()
        {
            using (Form1 TheForm = Start(true))
            {
                AxWMPLib.AxWindowsMediaPlayer ThePlayer = TheForm.AxWindowsMediaPlayer1;
                // Trace: 100 plays lesson 0, 100 pauses, 100 plays again, 200 loads lesson 1, and
                // 300 goes back to lesson 0, playing from 0; then 500, 500 and 400 give 0 + 10 +
                // 10 - 10 = 10 seconds.
                Hotkey(TheForm, 100);
                Assert.EndsWith(Lessons[0], ThePlayer.URL);
                Assert.Equal(WMPPlayState.wmppsPlaying, ThePlayer.playState);
                Hotkey(TheForm, 100);
                Assert.Equal(WMPPlayState.wmppsPaused, ThePlayer.playState);
                Hotkey(TheForm, 100);
                Hotkey(TheForm, 200);
                Assert.EndsWith(Lessons[1], ThePlayer.URL);
                Hotkey(TheForm, 300);
                Assert.EndsWith(Lessons[0], ThePlayer.URL);
                Assert.Equal(WMPPlayState.wmppsPlaying, ThePlayer.playState);
                Hotkey(TheForm, 500);
                Hotkey(TheForm, 500);
                Hotkey(TheForm, 400);
                Assert.Equal(10d, ThePlayer.Ctlcontrols.currentPosition);
            }
        }

        [Fact]
        public void HotkeysStopAtTheFirstAndLastLessonAndAtZeroAndIgnoreOtherIds()
        {
            using (Form1 TheForm = Start(true))
            {
                AxWMPLib.AxWindowsMediaPlayer ThePlayer = TheForm.AxWindowsMediaPlayer1;
                Hotkey(TheForm, 100);
                // After 500 the position is 10; 300 on the first lesson must change nothing, and
                // because setting a URL resets the position to 0, a position still at 10 shows no
                // reload.
                Hotkey(TheForm, 500);
                Hotkey(TheForm, 300);
                Assert.EndsWith(Lessons[0], ThePlayer.URL);
                Assert.Equal(10d, ThePlayer.Ctlcontrols.currentPosition);
                // Two steps back from 10 would give -10; the position stops at 0.
                Hotkey(TheForm, 400);
                Hotkey(TheForm, 400);
                Assert.Equal(0d, ThePlayer.Ctlcontrols.currentPosition);
                Hotkey(TheForm, 200);
                Hotkey(TheForm, 500);
                // 200 on the last lesson keeps that lesson and its position of 10, and the form
                // does not act on id 600.
                Hotkey(TheForm, 200);
                Hotkey(TheForm, 600);
                Assert.EndsWith(Lessons[1], ThePlayer.URL);
                Assert.Equal(10d, ThePlayer.Ctlcontrols.currentPosition);
            }
        }
    }
}
