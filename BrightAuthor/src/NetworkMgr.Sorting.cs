using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using BrightAuthor.ALROVIKServices;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
	/// <summary>
	/// The sort state of the network lists: the column each list is sorted on with the arrow drawn
	/// on its header, and the comparers of the columns that do not sort on a plain property.
	/// </summary>
	public partial class NetworkMgr
	{
		public class SortData
		{
			public GridViewColumnHeader SortColumn { get; set; }
			public SortAdorner SortAdorner { get; set; }
		}

		public class BrightScreensSortInfo
		{
			public GridViewColumnHeader CurrentUnitsSortColumn { get; set; }
			public SortAdorner CurrentUnitsAdorner { get; set; }
		}

		public class UnitsInGroupSortInfo
		{
			public GridViewColumnHeader CurrentUnitsSortColumn { get; set; }
			public SortAdorner CurrentUnitsAdorner { get; set; }
		}

		public class BrightWallScreensSortInfo
		{
			public GridViewColumnHeader CurrentBrightWallScreensSortColumn { get; set; }
			public SortAdorner CurrentBrightWallScreensAdorner { get; set; }
		}

		public class BrightWallsInGroupSortInfo
		{
			public GridViewColumnHeader CurrentBrightWallsSortColumn { get; set; }
			public SortAdorner CurrentBrightWallsAdorner { get; set; }
		}

		public class GroupExpanderData
		{
		}

		/// <summary>
		/// The arrow on a sorted column's header: up for ascending, down for descending.
		/// </summary>
		public class SortAdorner : Adorner
		{
			private static readonly Geometry AscGeometry = Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");
			private static readonly Geometry DescGeometry = Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

			public SortAdorner(UIElement element, ListSortDirection direction)
				: base(element)
			{
				Direction = direction;
			}

			public ListSortDirection Direction { get; private set; }

			protected override void OnRender(DrawingContext drawingContext)
			{
				base.OnRender(drawingContext);

				if (AdornedElement.RenderSize.Width < 20)
					return;

				drawingContext.PushTransform(new TranslateTransform(AdornedElement.RenderSize.Width - 12, (AdornedElement.RenderSize.Height - 5) / 2));
				drawingContext.DrawGeometry(Brushes.Black, null, Direction == ListSortDirection.Ascending ? AscGeometry : DescGeometry);
				drawingContext.Pop();
			}
		}

		/// <summary>
		/// Orders list items by a key taken from each; an item without a key comes first.
		/// </summary>
		public abstract class SortByKey : IComparer
		{
			private readonly ListSortDirection _direction;

			protected SortByKey(ListSortDirection direction)
			{
				_direction = direction;
			}

			protected abstract IComparable Key(object item);

			public int Compare(object x, object y)
			{
				IComparable a = Key(x);
				IComparable b = Key(y);
				int result = (a == null) ? ((b == null) ? 0 : -1) : ((b == null) ? 1 : a.CompareTo(b));
				return (_direction == ListSortDirection.Ascending) ? result : -result;
			}

			/// <summary>
			/// The worst health among the devices: ranked as GetValFromHealthStatus ranks one.
			/// </summary>
			protected static int WorstHealth(IEnumerable<DeviceHealthStatus> statuses)
			{
				return (statuses == null) ? 0 : statuses.Select(s => GetValFromHealthStatus(s)).DefaultIfEmpty(0).Max();
			}
		}

		public class SortByPresentationsDate : SortByKey
		{
			public SortByPresentationsDate(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => ((SyncListInfo)item).LastModifiedDate;
		}

		/// <summary>
		/// Used items of the library, data feed, web page and dynamic playlist lists.
		/// </summary>
		public class SortByUsed : SortByKey
		{
			public SortByUsed(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				if (item is BSNAPIContentData content) return content.FileUsed;
				if (item is ALROVIKServices.DynamicPlaylistInfo playlist) return playlist.DynamicPlaylistUsed;
				if (item is BAHTMLSite site) return site.Used;
				if (item is ALROVIKServices.LiveTextFeed feed) return feed.Presentations != null && feed.Presentations.Length > 0;
				return null;
			}
		}

		/// <summary>
		/// Last change of items of the library, data feed, web page and dynamic playlist lists.
		/// </summary>
		public class SortByDate : SortByKey
		{
			public SortByDate(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				if (item is BSNAPIContentData content) return content.Content.FileLastModifiedDate;
				if (item is ALROVIKServices.DynamicPlaylistInfo playlist) return playlist.DynamicPlaylist.LastModifiedDate;
				if (item is BAHTMLSite site) return site.LastModifiedDate;
				if (item is ALROVIKServices.LiveTextFeed feed) return feed.LastModifiedDate;
				return null;
			}
		}

		public class SortBySize : SortByKey
		{
			public SortBySize(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => ((BSNAPIContentData)item).Content.FileSize;
		}

		public class SortByType : SortByKey
		{
			public SortByType(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => ((BSNAPIContentData)item).Content.Type.ToString();
		}

		public class SortByGroupName : SortByKey
		{
			public SortByGroupName(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => ((BAGroupInfo)item).GroupName;
		}

		/// <summary>
		/// A group ranks by its worst unit: red, then yellow, then none.
		/// </summary>
		public class SortByGroupStatus : SortByKey
		{
			public SortByGroupStatus(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				BAGroupInfo group = (BAGroupInfo)item;
				return (group.RedUnitCount > 0) ? 2 : (group.YellowUnitCount > 0) ? 1 : 0;
			}
		}

		public class SortByUnitName : SortByKey
		{
			public SortByUnitName(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				BAUnitInfo unit = (BAUnitInfo)item;
				return GetUnitName(unit.UnitName, unit.Label, unit.UnitNamingMethod);
			}
		}

		public class SortByUnitStatus : SortByKey
		{
			public SortByUnitStatus(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => GetValFromStatus(((BAUnitInfo)item).Status);
		}

		/// <summary>
		/// The display form "yyyy-MM-dd HH:mm" orders as its text; a unit never connected has "".
		/// </summary>
		public class SortByUnitLastConnectTime : SortByKey
		{
			public SortByUnitLastConnectTime(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => ((BAUnitInfo)item).LastConnectTime;
		}

		public class SortByBrightWallGroupStatus : SortByKey
		{
			public SortByBrightWallGroupStatus(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => WorstHealth(((BABrightWallGroup)item).BrightWallGroup.DevicesHealthStatus);
		}

		public class SortByBrightWallsInGroupStatus : SortByKey
		{
			public SortByBrightWallsInGroupStatus(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => WorstHealth(((BABrightWall)item).BrightWall.DevicesHealthStatus);
		}

		/// <summary>
		/// The "Groups" column: how many BrightWall groups take the presentation's configuration.
		/// </summary>
		public class SortByBrightWallPresentationStatus : SortByKey
		{
			public SortByBrightWallPresentationStatus(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				CalveTor.BrightWallConfiguration configuration = ((CalveTor.BrightWallPresentation)item).Configuration;
				return (configuration == null || configuration.BrightWallGroups == null) ? 0 : configuration.BrightWallGroups.Count;
			}
		}

		public class SortByBrightWallPresentationDate : SortByKey
		{
			public SortByBrightWallPresentationDate(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => ((CalveTor.BrightWallPresentation)item).LastModifiedDate;
		}

		/// <summary>
		/// A configuration in use by groups or presentations ranks above one that is not.
		/// </summary>
		public class SortByBrightWallConfigurationStatus : SortByKey
		{
			public SortByBrightWallConfigurationStatus(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				CalveTor.BrightWallConfiguration configuration = (CalveTor.BrightWallConfiguration)item;
				return (configuration.BrightWallGroups?.Count ?? 0) + (configuration.BrightWallPresentations?.Count ?? 0);
			}
		}

		public class SortByBrightWallConfigurationDate : SortByKey
		{
			public SortByBrightWallConfigurationDate(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => ((CalveTor.BrightWallConfiguration)item).CreationDate;
		}

		public class SortByBrightWallScreenName : SortByKey
		{
			public SortByBrightWallScreenName(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				BABrightWallDeviceScreen screen = (BABrightWallDeviceScreen)item;
				return GetBrightWallScreenName(screen.Name, screen.Serial, screen.ConcatUnitNameAndSerial);
			}
		}

		public class SortByBrightWallScreenStatus : SortByKey
		{
			public SortByBrightWallScreenStatus(ListSortDirection direction) : base(direction) { }
			protected override IComparable Key(object item) => GetValFromHealthStatus(((BABrightWallDeviceScreen)item).DeviceHealthStatus);
		}

		/// <summary>
		/// A screen's device was last seen at the newest of its check, heartbeat, download and sync
		/// spec times.
		/// </summary>
		public class SortByBrightWallScreenLastConnectTime : SortByKey
		{
			public SortByBrightWallScreenLastConnectTime(ListSortDirection direction) : base(direction) { }

			protected override IComparable Key(object item)
			{
				BABrightWallDeviceScreen screen = (BABrightWallDeviceScreen)item;
				return GetMaxDateTime(screen.LastContentCheckTime, screen.LastHeartbeatTime, screen.LastContentDownloadEndTime, screen.LastSyncSpecProcessedTime);
			}
		}
	}
}
