// Stand-in for the WPF Toolkit's calendar: maps the toolkit's XAML namespace and
// Microsoft.Windows.Controls.Calendar onto WPF's own System.Windows.Controls.Calendar,
// which the toolkit's calendar became part of.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
	/// <summary>
	/// The toolkit calendar: SelectedDate, DisplayDate and SelectedDatesChanged come from WPF's calendar.
	/// </summary>
	public class Calendar : System.Windows.Controls.Calendar
	{
	}
}
