/*
 * Plays a course's lesson videos in a Windows Media Player control, in a window that remembers its
 * place between runs. On load the form exits if another process with the same name is running.
 * Otherwise StartTheCourse reads the saved lesson index and window position from files under
 * Support\Control, collects the Support\Lessons WMV files and registers five Ctrl+Shift hotkeys.
 * WndProc sends those hotkeys to the same play, next, back and seek methods the buttons use, and
 * PlayLesson moves the index only within the lesson list. Moving or resizing rewrites
 * FormLocation.txt, and closing frees the hotkeys and writes the index back to MasterIndex.txt.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Forms;
using AxWMPLib;
using Xceed.FileSystem;
using Xceed.Zip;

namespace TrainingInv2014
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 call that registers a system-wide hotkey for this window; when it is pressed,
        /// Windows posts WM_HOTKEY with the chosen id in wParam, which WndProc reads.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        /// <summary>
        /// Window message number Windows sends for a registered hotkey.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// Modifier flags passed to RegisterHotKey are ORed together; MOD_CONTROL | MOD_SHIFT gives
        /// 0x6, so both Ctrl and Shift must be held.
        /// </summary>
        private const int MOD_CONTROL = 0x2;
        private const int MOD_SHIFT = 0x4;
        private string CADSoftware, CourseAbbriviation, TheAppPathFolder, CADSoftwareRelease;
        private string BundleName1, BundleName2, BundleName3, BundleName4, BundleName5, BundleName6;
        private string SingleCourseName1, SingleCourseName2, SingleCourseName3, SingleCourseName4, SingleCourseName5, SingleCourseName6, SingleCourseName7, SingleCourseName8;
        private string SingleCourseName9, SingleCourseName10, SingleCourseName11, SingleCourseName12, SingleCourseName13, SingleCourseName14, SingleCourseName15;
        private string Bundle1, Bundle2, Bundle3, Bundle4, Bundle5, Bundle6;
        private string SingleCourseCode1, SingleCourseCode2, SingleCourseCode3, SingleCourseCode4, SingleCourseCode5, SingleCourseCode6, SingleCourseCode7, SingleCourseCode8;
        private string SingleCourseCode9, SingleCourseCode10, SingleCourseCode11, SingleCourseCode12, SingleCourseCode13, SingleCourseCode14, SingleCourseCode15;
        private string CDCheckFile, ThisPath, AppPath, CommonAppPath, TheCourseName, OldCourseName, PotentialCourseName;
        private string InstallationCode, AuthorizationCode, TheRegistrationKey, TheRegKeyTestCode, TheProductKey, SingleCourseCode;
        private string TheRegistrationKey1, TheRegistrationKey2, TheRegistrationKey3, TheRegistrationKey4, TheRegistrationKey5, TheRegistrationKey6, TheRegistrationKey7, TheRegistrationKey8;
        private string TheRegistrationKey9, TheRegistrationKey10, TheRegistrationKey11, TheRegistrationKey12, TheRegistrationKey13, TheRegistrationKey14, TheRegistrationKey15;
        private string TheDate, FormLocation, CDDrive, ControlVisibility, InstallDriveLetter, ComputerName, CADSoftwareAbbreviation;
        /// <summary>
        /// TheMasterIndex is the zero-based position in LessonFiles of the current lesson; it is
        /// read from MasterIndex.txt at start and written back on close.
        /// </summary>
        private int MaxNumSingle, InstantMovieTimeSliderButton, WatchFromHistoryList, StaticPlay, BackButtonClick, HistoryCount, DeleteCount, TheMasterIndex;
        private int TrialMode, StartTheCourseClicked, LLFlag, SpeedButtonMouseOffset, SpeedBarCursorX, VolumeButtonMouseOffset, VolumeBarCursorX, MovieSliderMouseOffset;
        private double TotalMovieTime, CurrentMovieTime;
        private bool CourseInstalled, WorkOnline, SpeedButtonMouseDown, VolumeButtonMouseDown, MovieSliderButtonMouseDown;
        private bool Course1_OKStatus, Course2_OKStatus, Course3_OKStatus, Course4_OKStatus, Course5_OKStatus, Course6_OKStatus, Course7_OKStatus, Course8_OKStatus;
        private bool Course9_OKStatus, Course10_OKStatus, Course11_OKStatus, Course12_OKStatus, Course13_OKStatus, Course14_OKStatus, Course15_OKStatus;
        /// <summary>
        /// Backing field for the m_events property.
        /// </summary>
        private Xceed.Zip.ZipEvents _m_events;
        private System.Net.WebClient _wc;
        // The lesson movies, Support\Lessons\*.wmv sorted by name; TheMasterIndex points into it.
        private string[] LessonFiles = new string[0];

        /// <summary>
        /// Sets fixed course names and starting state, and calls InitializeComponent last, so the
        /// designer's controls exist only after every field here has a value; ThisPath is taken
        /// from the executable's folder now, while AppPath stays empty until StartTheCourse copies
        /// it over.
        /// </summary>
        public Form1()
        {
            // Handlers are attached before InitializeComponent. Layout changes it makes can
            // therefore raise LocationChanged and Resize; SaveFormLocation saves nothing until
            // StartTheCourse has set AppPath.
            Load += Form1_Load;
            LocationChanged += Form1_LocationChanged;
            FormClosing += Form1_FormClosing;
            ResizeEnd += Form1_ResizeEnd;
            Resize += Form1_Resize;
            CADSoftware = "Inventor";
            CourseAbbriviation = "Inv2014";
            TheAppPathFolder = "TrainingInv2014";
            CADSoftwareRelease = "2014";
            BundleName1 = "Inventor 2014: Advanced Bundle";
            BundleName2 = "Inventor 2014: Expert Bundle";
            BundleName3 = "Inventor 2014: Deluxe Bundle";
            BundleName4 = "";
            BundleName5 = "Inventor 2014: Ultimate Bundle";
            BundleName6 = "";
            MaxNumSingle = 7;
            SingleCourseName1 = "Inventor 2014: Solid Modeling";
            SingleCourseName2 = "Inventor 2014: Assemblies and Advanced Concepts";
            SingleCourseName3 = "Inventor 2014: 2D Drafting and Customization";
            SingleCourseName4 = "Inventor 2014: Sheet Metal Design";
            SingleCourseName5 = "Inventor 2014: Tube and Pipe Routed Systems";
            SingleCourseName6 = "Inventor 2014: Inventor Studio Made Simple";
            SingleCourseName7 = "Inventor 2014: iLogic Made Simple";
            SingleCourseName8 = "";
            SingleCourseName9 = "";
            SingleCourseName10 = "";
            SingleCourseName11 = "";
            SingleCourseName12 = "";
            SingleCourseName13 = "";
            SingleCourseName14 = "";
            SingleCourseName15 = "";
            Bundle1 = "N2V547GHJ99Kj65F4";
            Bundle2 = "x2Cdxz256Fd22Aas8";
            Bundle3 = "N2nb6777vF54shg3";
            Bundle4 = "Mk8fhu56qJi4k94";
            Bundle5 = "Mnh35Fr25rFkk2g";
            Bundle6 = "Ljfdw1221dFFDe";
            SingleCourseCode1 = "m28chye7UnBg6g5";
            SingleCourseCode2 = "bBgBt5G8ak8qRRti9";
            SingleCourseCode3 = "hBg67HgtrFd43D";
            SingleCourseCode4 = "9k8jH76Yt65F4er3";
            SingleCourseCode5 = "sSp92kUyj83jv64";
            SingleCourseCode6 = "LaJy47Bg39Kj22x";
            SingleCourseCode7 = "nL73bvh18753Ni8";
            SingleCourseCode8 = "Bjk7Hg35FD281K";
            SingleCourseCode9 = "NmnnnBh432rfV";
            SingleCourseCode10 = "AaszZ2Gudu7N";
            SingleCourseCode11 = "Qqwb89Mjk32";
            SingleCourseCode12 = "Ykn354rffcFF";
            SingleCourseCode13 = "2DfrdCdwgFF23";
            SingleCourseCode14 = "VvVbgr54fD2Hgg3";
            SingleCourseCode15 = "LaQwgI8n5SDC1";
            // Concatenation of the course abbreviation and a fixed suffix, here "Inv2014" +
            // "1001.ENCRYPTED".
            CDCheckFile = CourseAbbriviation + "1001.ENCRYPTED";
            m_events = new Xceed.Zip.ZipEvents();
            ThisPath = App_Path();
            AppPath = "";
            CommonAppPath = "";
            CourseInstalled = true;
            TheCourseName = "";
            OldCourseName = "";
            PotentialCourseName = "";
            TotalMovieTime = 0d;
            CurrentMovieTime = 0d;
            InstantMovieTimeSliderButton = 0;
            WatchFromHistoryList = 0;
            StaticPlay = 0;
            BackButtonClick = 0;
            HistoryCount = 1000;
            DeleteCount = 1;
            TheMasterIndex = 0;
            InstallationCode = "";
            AuthorizationCode = "";
            TheRegistrationKey = "";
            TheRegistrationKey1 = "";
            TheRegistrationKey2 = "";
            TheRegistrationKey3 = "";
            TheRegistrationKey4 = "";
            TheRegistrationKey5 = "";
            TheRegistrationKey6 = "";
            TheRegistrationKey7 = "";
            TheRegistrationKey8 = "";
            TheRegistrationKey9 = "";
            TheRegistrationKey10 = "";
            TheRegistrationKey11 = "";
            TheRegistrationKey12 = "";
            TheRegistrationKey13 = "";
            TheRegistrationKey14 = "";
            TheRegistrationKey15 = "";
            TheRegKeyTestCode = "";
            TheProductKey = "";
            SingleCourseCode = "";
            // Visual Basic TimeString is "HH:mm:ss" and DateString is "MM-dd-yyyy", so this holds
            // the start time and date joined by a hyphen.
            TheDate = Microsoft.VisualBasic.DateAndTime.TimeString + "-" + Microsoft.VisualBasic.DateAndTime.DateString;
            FormLocation = "";
            TrialMode = 1;
            wc = new System.Net.WebClient();
            CDDrive = "";
            ControlVisibility = "Hide Controls";
            StartTheCourseClicked = 0;
            InstallDriveLetter = "";
            LLFlag = 0;
            ComputerName = "";
            Course1_OKStatus = false;
            Course2_OKStatus = false;
            Course3_OKStatus = false;
            Course4_OKStatus = false;
            Course5_OKStatus = false;
            Course6_OKStatus = false;
            Course7_OKStatus = false;
            Course8_OKStatus = false;
            Course9_OKStatus = false;
            Course10_OKStatus = false;
            Course11_OKStatus = false;
            Course12_OKStatus = false;
            Course13_OKStatus = false;
            Course14_OKStatus = false;
            Course15_OKStatus = false;
            WorkOnline = true;
            CADSoftwareAbbreviation = "";
            SpeedButtonMouseDown = false;
            SpeedButtonMouseOffset = 0;
            SpeedBarCursorX = 0;
            VolumeButtonMouseDown = false;
            VolumeButtonMouseOffset = 0;
            VolumeBarCursorX = 0;
            MovieSliderButtonMouseDown = false;
            MovieSliderMouseOffset = 0;
            InitializeComponent();
        }

        /// <summary>
        /// Only the setter is Synchronized, which takes a lock on this form instance for the
        /// assignment; reads take no lock.
        /// </summary>
        private Xceed.Zip.ZipEvents m_events
        {
            get
            {
                return _m_events;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _m_events = value;
            }
        }

        /// <summary>
        /// Maps a four-character code to a course or bundle name in PotentialCourseName.
        /// string.Equals is an ordinal, case-sensitive match, so "0223" matches but " 0223" does
        /// not; a code that matches no branch, including null, leaves the previous
        /// PotentialCourseName in place.
        /// </summary>
        private void GetPotentialCourseName(string CourseCodeName)
        {
            if (string.Equals(CourseCodeName, "0223"))
            {
                PotentialCourseName = "Inventor 2014: Ultimate Bundle";
            }
            else if (string.Equals(CourseCodeName, "0224"))
            {
                PotentialCourseName = "Inventor 2014: Deluxe Bundle";
            }
            else if (string.Equals(CourseCodeName, "0225"))
            {
                PotentialCourseName = "Inventor 2014: Expert Bundle";
            }
            else if (string.Equals(CourseCodeName, "0226"))
            {
                PotentialCourseName = "Inventor 2014: Advanced Bundle";
            }
            else if (string.Equals(CourseCodeName, "0227"))
            {
                PotentialCourseName = "Inventor 2014: Solid Modeling";
            }
            else if (string.Equals(CourseCodeName, "0228"))
            {
                PotentialCourseName = "Inventor 2014: Assemblies and Advanced Concepts";
            }
            else if (string.Equals(CourseCodeName, "0301"))
            {
                PotentialCourseName = "Inventor 2014: 2D Drafting and Customization";
            }
            else if (string.Equals(CourseCodeName, "0302"))
            {
                PotentialCourseName = "Inventor 2014: Sheet Metal Design";
            }
            else if (string.Equals(CourseCodeName, "0303"))
            {
                PotentialCourseName = "Inventor 2014: Tube and Pipe Routed Systems";
            }
            else if (string.Equals(CourseCodeName, "0304"))
            {
                PotentialCourseName = "Inventor 2014: Inventor Studio Made Simple";
            }
            else if (string.Equals(CourseCodeName, "0305"))
            {
                PotentialCourseName = "Inventor 2014: iLogic Made Simple";
            }
        }

        /// <summary>
        /// Same pattern as m_events: the setter locks on the form instance, and the getter returns
        /// the field directly.
        /// </summary>
        private System.Net.WebClient wc
        {
            get
            {
                return _wc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _wc = value;
            }
        }

        /// <summary>
        /// Restores the saved window size, then compares the count of processes named
        /// TheAppPathFolder with 1, since the count includes this process, so a second copy sees at
        /// least 2. The check only works while the executable's process name equals that folder
        /// string.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string TheMessage;
            TheMessage = "Only one instance of the Lesson Player\r\ncan be open.\r\n" + " " + "\r\nClick the course icon in the task bar\r\non the bottom of your monitor\r\nscreen to open the course.";
            PurchaseButtonPanel.Visible = false;
            RegisterButtonPanel.Visible = false;
            ComputerName = Dns.GetHostName();
            Size = TrainingInv2014.My.MySettingsProperty.Settings.Form_Size;
            if (Process.GetProcessesByName(TheAppPathFolder).Length > 1)
            {
                MessageBox.Show(TheMessage, "The course is already open.");
                // This path never reaches StartTheCourse, so AppPath stays empty and FormClosing
                // skips writing MasterIndex.txt, and SaveFormLocation skips writing
                // FormLocation.txt.
                Application.Exit();
            }
            else
            {
                StartTheCourse();
            }
        }

        private void Form1_LocationChanged(object sender, EventArgs e)
        {
            SaveFormLocation();
        }

        /// <summary>
        /// Stores the size in settings for Form1_Load to read back and frees all five hotkey ids.
        /// The index is written through the combo box as one line; for example, TheMasterIndex 4
        /// gives a file whose first line is "4", which StartTheCourse reads with ReadAllLines()[0].
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            TrainingInv2014.My.MySettingsProperty.Settings.Form_Size = Size;
            UnregisterHotKey(this.Handle, 100);
            UnregisterHotKey(this.Handle, 200);
            UnregisterHotKey(this.Handle, 300);
            UnregisterHotKey(this.Handle, 400);
            UnregisterHotKey(this.Handle, 500);
            if (!string.IsNullOrEmpty(AppPath))
            {
                MasterIndexComboBox.Items.Clear();
                MasterIndexComboBox.Items.Add(TheMasterIndex);
                SaveComboBox(MasterIndexComboBox, AppPath + @"\Support\Control\MasterIndex.txt");
            }

        }

        /// <summary>
        /// Hotkey ids are compared through wParam's decimal string form; unmatched ids and every
        /// other message still go on to base.WndProc, so normal window handling is not lost.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                string TheHotKeyId;
                TheHotKeyId = m.WParam.ToString();
                if (TheHotKeyId == "100")
                {
                    PlayButtonWasClicked();
                }
                else if (TheHotKeyId == "200")
                {
                    NextButtonWasClicked();
                }
                else if (TheHotKeyId == "300")
                {
                    BackButtonWasClicked();
                }
                else if (TheHotKeyId == "400")
                {
                    StepLessonBack();
                }
                else if (TheHotKeyId == "500")
                {
                    StepLessonForward();
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Plays the click sound, then shows the shortcut panel if it is hidden or hides it if it
        /// is shown.
        /// </summary>
        private void ShortCutKeyButton_Click(object sender, EventArgs e)
        {
            ButtonClick();
            if (ShortCutKeyPanel.Visible == true)
            {
                ShortCutKeyPanel.Visible = false;
            }
            else
            {
                ShortCutKeyPanel.Visible = true;
            }
        }

        /// <summary>
        /// Folder of the running assembly, with no trailing backslash, so callers add paths that
        /// begin with "\".
        /// </summary>
        private string App_Path()
        {
            return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Requires Support\Control\MasterIndex.txt with an integer on its first line; a missing
        /// file or non-numeric text throws out of Form1_Load. The stored index is not range-checked
        /// here, because PlayLesson checks it when it is used. AppPath is set first because
        /// assigning Location raises LocationChanged, and SaveFormLocation then rewrites
        /// FormLocation.txt with the position just read.
        /// </summary>
        private void StartTheCourse()
        {
            AppPath = ThisPath;
            TheMasterIndex = System.Convert.ToInt32(System.IO.File.ReadAllLines(AppPath + @"\Support\Control\MasterIndex.txt")[0]);
            if (System.IO.File.Exists(AppPath + @"\Support\Control\FormLocation.txt"))
            {
                // The file holds "Left,Top", for example "120,80", which gives Point(120, 80);
                // text with fewer than two comma-separated numbers throws.
                string[] TheLocation = System.IO.File.ReadAllText(AppPath + @"\Support\Control\FormLocation.txt").Split(',');
                Location = new Point(System.Convert.ToInt32(TheLocation[0]), System.Convert.ToInt32(TheLocation[1]));
            }

            if (System.IO.Directory.Exists(AppPath + @"\Support\Lessons"))
            {
                // The index depends on file names: the ordinal sort puts "Lesson10.wmv" before
                // "Lesson2.wmv" because '1' sorts before '2'. A three-letter extension pattern in
                // Directory.GetFiles also matches longer extensions that begin with "wmv".
                LessonFiles = System.IO.Directory.GetFiles(AppPath + @"\Support\Lessons", "*.wmv");
                Array.Sort(LessonFiles, StringComparer.Ordinal);
            }

            // The same ids that WndProc answers and FormClosing unregisters.
            RegisterHotKey(this.Handle, 100, MOD_CONTROL | MOD_SHIFT, (int)Keys.P);
            RegisterHotKey(this.Handle, 200, MOD_CONTROL | MOD_SHIFT, (int)Keys.N);
            RegisterHotKey(this.Handle, 300, MOD_CONTROL | MOD_SHIFT, (int)Keys.B);
            RegisterHotKey(this.Handle, 400, MOD_CONTROL | MOD_SHIFT, (int)Keys.Left);
            RegisterHotKey(this.Handle, 500, MOD_CONTROL | MOD_SHIFT, (int)Keys.Right);
        }

        /// <summary>
        /// Resize fires repeatedly while the window changes size, and also when it is minimized or
        /// maximized; SaveFormLocation's WindowState test skips those two states.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            SaveFormLocation();
        }

        /// <summary>
        /// ResizeEnd fires once when a user drag-move or drag-resize finishes.
        /// </summary>
        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            SaveFormLocation();
        }

        private void SaveFormLocation()
        {
            // Nothing is saved before StartTheCourse has set AppPath, nor while minimized or maximized.
            if (!string.IsNullOrEmpty(AppPath) && WindowState == FormWindowState.Normal)
            {
                // Same "Left,Top" format that StartTheCourse splits on the comma.
                FormLocation = Left + "," + Top;
                System.IO.File.WriteAllText(AppPath + @"\Support\Control\FormLocation.txt", FormLocation);
            }
        }

        /// <summary>
        /// Overwrites the file (append is false) and writes one line per item using the item's
        /// ToString.
        /// </summary>
        private void SaveComboBox(ComboBox TheComboBox, string TheFile)
        {
            using (System.IO.StreamWriter TheWriter = new System.IO.StreamWriter(TheFile, false))
            {
                foreach (object TheItem in TheComboBox.Items)
                {
                    TheWriter.WriteLine(TheItem.ToString());
                }
            }
        }

        /// <summary>
        /// SoundPlayer.Play returns without waiting for the sound to finish; the file path depends
        /// on AppPath having been set.
        /// </summary>
        private void ButtonClick()
        {
            new System.Media.SoundPlayer(AppPath + @"\Support\Sounds\Click.wav").Play();
        }

        /// <summary>
        /// Pauses while playing and resumes while paused; in any other player state (stopped,
        /// ready, nothing loaded) it loads the current lesson again through PlayLesson.
        /// </summary>
        private void PlayButtonWasClicked()
        {
            if (AxWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
            {
                AxWindowsMediaPlayer1.Ctlcontrols.pause();
            }
            else if (AxWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPaused)
            {
                AxWindowsMediaPlayer1.Ctlcontrols.play();
            }
            else
            {
                PlayLesson(TheMasterIndex);
            }
        }

        /// <summary>
        /// At the last lesson the next index is out of range, so PlayLesson leaves both the index
        /// and the playing movie unchanged; for example, with 5 lessons and index 4, index 5 is
        /// refused.
        /// </summary>
        private void NextButtonWasClicked()
        {
            PlayLesson(TheMasterIndex + 1);
        }

        /// <summary>
        /// At the first lesson this asks for index -1, which PlayLesson refuses.
        /// </summary>
        private void BackButtonWasClicked()
        {
            PlayLesson(TheMasterIndex - 1);
        }

        // An index outside LessonFiles (no lessons, or before the first or after the last) changes nothing.
        private void PlayLesson(int TheIndex)
        {
            if (TheIndex >= 0 && TheIndex < LessonFiles.Length)
            {
                // The index moves only after the range check passes, so the value saved on close
                // always came from a valid lesson or from the file.
                TheMasterIndex = TheIndex;
                AxWindowsMediaPlayer1.URL = LessonFiles[TheIndex];
            }
        }

        /// <summary>
        /// Jumps ahead 10 seconds; no upper bound is applied here.
        /// </summary>
        private void StepLessonForward()
        {
            AxWindowsMediaPlayer1.Ctlcontrols.currentPosition = AxWindowsMediaPlayer1.Ctlcontrols.currentPosition + 10d;
        }

        private void StepLessonBack()
        {
            // Jumps back 10 seconds, stopping at the start: a position of 6.5 gives Max(0, -3.5) =
            // 0.
            AxWindowsMediaPlayer1.Ctlcontrols.currentPosition = Math.Max(0d, AxWindowsMediaPlayer1.Ctlcontrols.currentPosition - 10d);
        }
    }
}
