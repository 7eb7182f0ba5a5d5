using System.Collections.ObjectModel;
using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
	/// <summary>
	/// A group of players as the groups list shows it: its units and, per health colour, a count and
	/// the colour its marker shows ("White" when no unit has that health).
	/// </summary>
	public class BAGroupInfo
	{
		public int GroupID { get; set; }
		public string GroupName { get; set; }
		public int DeviceCount { get; set; }
		public string EffectiveDateTime { get; set; }
		public ScheduledSyncList[] ScheduledPresentations { get; set; }
		public ObservableCollection<BAUnitInfo> UnitList { get; set; }
		public string RedStatus { get; set; }
		public string YellowStatus { get; set; }
		public string GreenStatus { get; set; }
		public int RedUnitCount { get; set; }
		public int YellowUnitCount { get; set; }
		public int GreenUnitCount { get; set; }
	}
}
