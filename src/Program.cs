namespace TrainingInv2014
{
    internal static class Program
    {
        [System.STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.Run(new Form1());
            // As VB's My.Settings does on exit, the user settings (Form_Size) are saved.
            TrainingInv2014.My.MySettingsProperty.Settings.Save();
        }
    }
}
