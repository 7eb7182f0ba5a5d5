namespace BrightAuthor
{
    /// <summary>
    /// Which parts of the progress dialog show: the sub label, the cancel button, and whether the bar
    /// runs without a known end.
    /// </summary>
    public class ProgressDlgSettings
    {
        public static readonly ProgressDlgSettings WithLabelOnly = new ProgressDlgSettings();

        public static readonly ProgressDlgSettings WithSubLabelAndCancel = new ProgressDlgSettings
        {
            ShowSubLabel = true,
            ShowCancelButton = true
        };

        public bool ShowSubLabel { get; set; }

        public bool ShowCancelButton { get; set; }

        public bool ShowProgressBarIndeterminate { get; set; }
    }
}
