/*
 * Holds the details of one device found on the local network as properties a view can bind to.
 * Several of the setters raise PropertyChanged through OnPropertyChanged. The static
 * CanConnectToFenmeTec sends an HTTP GET to the device's GetID endpoint and, on status 200, parses
 * the XML reply into the caller's ref strings through ParseIDXml and GetNodeString.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Media;
using System.Xml;

// Represents a FenmeTec on the local network

namespace BrightAuthor
{
	public class LocalFenmeTec:  INotifyPropertyChanged
    {
		private string	_ipAddress = "";
		
		private string	_label = "";
		private string	_unitName = "";
		private string	_unitNamingMethod = "";
		private string	_unitDescription = "";
		private string	_model = "";
		private string	_firmwareVersion = "";
		private string	_autorunVersion = "";
		private string	_deviceUptime = "";
		private string	_activePresentation = "";
		private string	_functionality = "";
		private string	_snapshotId = String.Empty;
		private LocalFenmeTecType	_localFenmeTecType;
		private bool	_isConnected;
		
		private byte[]  _thumbnailImageData;
		private System.Windows.Media.ImageSource	_thumbnail;

		private bool	_snapshotDisplayPortrait;

		/// <summary>
		/// Only setters that call OnPropertyChanged notify bindings. LocalFenmeTecType,
		/// Functionality, IsConnected, ThumbnailImageData, SnapshotId, SnapshotDisplayPortrait and
		/// the auto-properties change without any notification.
		/// </summary>
		public string IPAddress
		{
			get { return _ipAddress; }
			set { _ipAddress = value; OnPropertyChanged("IPAddress"); }
		}

		public string Label
		{
			get { return _label; }
			set { _label = value; OnPropertyChanged("Label"); }
		}
		public string UnitName
		{
			get { return _unitName; }
			set { _unitName = value; OnPropertyChanged("UnitName"); }
		}
		public string UnitNamingMethod
		{
			get { return _unitNamingMethod; }
			set { _unitNamingMethod = value; OnPropertyChanged("UnitNamingMethod"); }
		}

		public string UnitDescription
		{
			get { return _unitDescription; }
			set { _unitDescription = value; OnPropertyChanged("UnitDescription"); }
		}

		public string Model
		{
			get { return _model; }
			set { _model = value; OnPropertyChanged("Model"); }
		}

		public string FirmwareVersion
		{
			get { return _firmwareVersion; }
			set { _firmwareVersion = value; OnPropertyChanged("FirmwareVersion"); }
		}

		public string AutorunVersion
		{
			get { return _autorunVersion; }
			set { _autorunVersion = value; OnPropertyChanged("AutorunVersion"); }
		}

		public string DeviceUptime
		{
			get { return _deviceUptime; }
			set { _deviceUptime = value; OnPropertyChanged("DeviceUptime"); }
		}

		public string ActivePresentation
		{
			get { return _activePresentation; }
			set { _activePresentation = value; OnPropertyChanged("ActivePresentation"); }
		}

		public LocalFenmeTecType LocalFenmeTecType
		{
			get { return _localFenmeTecType; }
			set { _localFenmeTecType = value; }
		}

		public string Functionality
		{
			get { return _functionality; }
			set { _functionality = value; }
		}

		public bool IsConnected
		{
			get { return _isConnected; }
			set { _isConnected = value; }
		}

		/// <summary>
		/// The raw bytes and Thumbnail are set separately, and nothing here converts one into the
		/// other.
		/// </summary>
		public byte[] ThumbnailImageData
		{
			get { return _thumbnailImageData; }
			set { _thumbnailImageData = value; }
		}

		public ImageSource Thumbnail
		{
			get { return _thumbnail; }
			set { _thumbnail = value; OnPropertyChanged("Thumbnail"); }
		}

		public string SnapshotId
		{
			get { return _snapshotId; }
			set { _snapshotId = value; }
		}
		public bool SnapshotDisplayPortrait
		{
			get { return _snapshotDisplayPortrait; }
			set { _snapshotDisplayPortrait = value; }
		}

		public bool AccessDenied { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

		/// <summary>
		/// Registers the address with NetworkMgr's proxy bypass list, then requests the ID. It
		/// returns true only for status 200 with a reply that parses. Any other status, network
		/// error or malformed XML returns false, and a malformed reply throws in LoadXml before any
		/// ref argument is written.
		/// </summary>
		public static bool CanConnectToFenmeTec(string ipAddress, ref string unitName, ref string unitNamingMethod,
							ref string unitDescription, ref string serialNumber, ref string functionality)
        {
			 NetworkMgr.AddLocalAddresstoProxyBypassList(ipAddress);

			// Attempt a connection.
			try
			{
				var request = new HTTPGet {Timeout = 10000};

				string	uriString = "http://" + ipAddress + ":8080/GetID";
				
				request.Request(uriString);

				var ntpReponse = request.ResponseBody;

				if (request.StatusCode == 200)
				{
					ParseIDXml(ntpReponse, ref unitName, ref unitNamingMethod, ref unitDescription, ref serialNumber, ref functionality);
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Error in CanConnectToFenmeTec");
				System.Diagnostics.Trace.WriteLine("Exception is: " + ex.ToString());
				return false;
			}
			
            return true;
        }

		/// <summary>
		/// The resolver is cleared before loading, so the reply cannot make the parser fetch
		/// external resources. Each field is taken from its own element name.
		/// </summary>
		static private void ParseIDXml(string xml, ref string unitName, ref string unitNamingMethod, 
							ref string unitDescription, ref string serialNumber, ref string functionality)
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
            doc.LoadXml(xml);

          	unitName = GetNodeString(doc, "unitName");
			unitNamingMethod = GetNodeString(doc, "unitNamingMethod");
			unitDescription = GetNodeString(doc, "unitDescription");
			serialNumber = GetNodeString(doc, "serialNumber");
			functionality = GetNodeString(doc, "functionality");
		}

		/// <summary>
		/// Returns the trimmed text only when exactly one element with that tag exists anywhere in
		/// the document. Zero or several matches give "". Example: two unitName elements make
		/// unitName empty.
		/// </summary>
		static private string GetNodeString(XmlDocument doc, string tagName)
		{
			XmlNodeList nodes = doc.GetElementsByTagName(tagName);
            if (nodes.Count == 1)
            {
                return ((XmlElement)(nodes[0])).InnerText.Trim();
            }

			return "";
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// When there are no subscribers, PropertyChanged is null and the call does nothing.
		/// </summary>
		protected void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}
    }
}
