namespace TrainingInv2014
{
    public partial class Form1
    {
        private void InitializeComponent()
        {
            AxWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            ShortCutKeyButton = new System.Windows.Forms.Button();
            ShortCutKeyPanel = new System.Windows.Forms.Panel();
            ShortCutKeyLabel = new System.Windows.Forms.Label();
            PurchaseButtonPanel = new System.Windows.Forms.Panel();
            RegisterButtonPanel = new System.Windows.Forms.Panel();
            MasterIndexComboBox = new System.Windows.Forms.ComboBox();
            ShortCutKeyPanel.SuspendLayout();
            SuspendLayout();
            AxWindowsMediaPlayer1.BackColor = System.Drawing.Color.Black;
            AxWindowsMediaPlayer1.ForeColor = System.Drawing.Color.White;
            AxWindowsMediaPlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
            ShortCutKeyButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            ShortCutKeyButton.Text = "Shortcut Keys";
            ShortCutKeyButton.Click += ShortCutKeyButton_Click;
            ShortCutKeyPanel.AutoSize = true;
            ShortCutKeyPanel.BackColor = System.Drawing.SystemColors.Info;
            ShortCutKeyPanel.Controls.Add(ShortCutKeyLabel);
            ShortCutKeyPanel.Location = new System.Drawing.Point(12, 40);
            ShortCutKeyPanel.Padding = new System.Windows.Forms.Padding(8);
            ShortCutKeyPanel.Visible = false;
            ShortCutKeyLabel.AutoSize = true;
            ShortCutKeyLabel.Location = new System.Drawing.Point(8, 8);
            ShortCutKeyLabel.Text = "Ctrl+Shift+P  Play / Pause\r\nCtrl+Shift+N  Next lesson\r\nCtrl+Shift+B  Previous lesson\r\nCtrl+Shift+Left  Back 10 seconds\r\nCtrl+Shift+Right  Forward 10 seconds";
            MasterIndexComboBox.Visible = false;
            ClientSize = new System.Drawing.Size(784, 561);
            Controls.Add(ShortCutKeyPanel);
            Controls.Add(AxWindowsMediaPlayer1);
            Controls.Add(ShortCutKeyButton);
            Controls.Add(PurchaseButtonPanel);
            Controls.Add(RegisterButtonPanel);
            Controls.Add(MasterIndexComboBox);
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "Lesson Player";
            ShortCutKeyPanel.ResumeLayout(false);
            ShortCutKeyPanel.PerformLayout();
            ResumeLayout(false);
        }

        internal AxWMPLib.AxWindowsMediaPlayer AxWindowsMediaPlayer1;
        internal System.Windows.Forms.Button ShortCutKeyButton;
        internal System.Windows.Forms.Panel ShortCutKeyPanel;
        internal System.Windows.Forms.Label ShortCutKeyLabel;
        internal System.Windows.Forms.Panel PurchaseButtonPanel;
        internal System.Windows.Forms.Panel RegisterButtonPanel;
        internal System.Windows.Forms.ComboBox MasterIndexComboBox;
    }
}
