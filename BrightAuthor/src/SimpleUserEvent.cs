using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// An event kind with at most one value typed by the user (a timeout, a key, a remote code...).
	/// TransitionEventMgr holds one of each kind; callers clone it.
	/// </summary>
	public partial class SimpleUserEvent : UserEvent
	{
		/// <summary>
		/// Bits of ValidationRules, checked by EventDlg.EventErrorsFound on the typed value.
		/// </summary>
		public const int ValueRequired = 1;
		public const int PositiveInteger = 2;

		public SimpleUserEvent()
		{
			Parameter = string.Empty;
		}

		public SimpleUserEvent(string userEventName)
			: this()
		{
			UserEventName = userEventName;
		}

		public string Parameter { get; set; }

		public bool ParameterRequired { get; set; }

		public string Prompt { get; set; }

		public string PromptI18NResource { get; set; }

		public string DialogTitleI18NResource { get; set; }

		public int ValidationRules { get; set; }

		/// <summary>
		/// The key of the message for a typed value that breaks the rules, or null.
		/// </summary>
		public static string GetParameterError(string value, int validationRules)
		{
			if ((validationRules & ValueRequired) != 0 && string.IsNullOrWhiteSpace(value))
			{
				return "ValueRequired";
			}
			int number;
			if ((validationRules & PositiveInteger) != 0 && (!int.TryParse(value, out number) || number <= 0))
			{
				return "TimeoutMustBeNumber";
			}
			return null;
		}

		private string _valueI18NResource;
		public override string ValueI18NResource
		{
			get { return _valueI18NResource ?? string.Empty; }
		}

		internal void SetValueI18NResource(string resource)
		{
			_valueI18NResource = resource;
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			writer.WriteElementString("parameter", Parameter);
		}

		protected override void ReadParameters(XElement parameters)
		{
			Parameter = GetString(parameters, "parameter");
		}
	}

	/// <summary>
	/// A simple event with a second value (the serial port's string, the port being the first).
	/// </summary>
	public partial class TwoParameterUserEvent : SimpleUserEvent
	{
		public TwoParameterUserEvent()
		{
			Parameter2 = string.Empty;
		}

		public string Parameter2 { get; set; }

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			base.WriteParameters(writer, publish);
			writer.WriteElementString("parameter2", Parameter2);
		}

		protected override void ReadParameters(XElement parameters)
		{
			base.ReadParameters(parameters);
			Parameter2 = GetString(parameters, "parameter2");
		}
	}
}
