/*
 * Maps a three-way radio-button choice to AudioZone.AudioMixMode in both directions, so callers
 * can read and set the mix mode without touching the buttons.
 */
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AudioMixing.xaml
	/// </summary>
	public partial class AudioMixing : UserControl
	{
		public AudioMixing()
		{
			InitializeComponent();
		}

		public AudioZone.AudioMixMode AudioMixMode
		{
			get
			{
				// Left is tested before Right, and any state with neither checked reads as Stereo.
				if ((bool)rbLeft.IsChecked)
				{
					return AudioZone.AudioMixMode.Left;
				}

				if ((bool)rbRight.IsChecked)
				{
					return AudioZone.AudioMixMode.Right;
				}

				return AudioZone.AudioMixMode.Stereo;
			}
			set
			{
				// Any value other than Left or Right checks the Stereo button.
				if (value == AudioZone.AudioMixMode.Left)
				{
					rbLeft.IsChecked = true;
				}
				else if (value == AudioZone.AudioMixMode.Right)
				{
					rbRight.IsChecked = true;
				}
				else
				{
					rbStereo.IsChecked = true;
				}
			}
		}
	}
}
