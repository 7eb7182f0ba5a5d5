/*
 * Shows a window for viewing and editing the tags of one device by wiring a tag editor control to
 * callbacks on this class. LoadedHandler, handed to the editor as its first callback, fetches the
 * device from BSNAPIInterface into _device. GetTags and GetTagValue then read that device.
 * GetTagValue answers ALROVIK-controlled tag names from the cached device and from the passed
 * BAUnitInfo, fetching full wall and group records on demand. Edited tags are written back through
 * OverwriteTags, and the OK callback sets DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for UnitTagsDlg.xaml
    /// </summary>
    public partial class UnitTagsDlg : Window
    {

        // BAUnitInfo object has tag information
        private BAUnitInfo _unitInfo;

        // Device and BrightWall objects contain related device/wall data
        private Device _device = null;
        /// <summary>
        /// Filled by GetTagValue for "TargetBrightWall.Name"; stays null until that tag is
        /// requested.
        /// </summary>
        private BrightWall _brightWall = null;
        // Group that contains _device
        private Group _targetGroup = null;

        /// <summary>
        /// unitInfo supplies the device ID, label and name; every editor callback registered below
        /// runs against this instance.
        /// </summary>
        public UnitTagsDlg(BAUnitInfo unitInfo)
        {
            _unitInfo = unitInfo;

            // Must precede SetDelegates, since editTags is created from the XAML here.
            InitializeComponent();
            this.Title = "Device " + unitInfo.Label + " Tags";

            editTags.SetDelegates(
                LoadedHandler,
                GetTagValue,
                GetTags,
                GetAllTagSpecs,
                OverwriteTags,
                okButton
                );
        }

        private void LoadedHandler()
        {
            // This thing can take a few seconds to load the first time because so much data is involved
            Mouse.OverrideCursor = Cursors.Wait;

            // GetTags and most GetTagValue cases dereference _device, so they rely on this call
            // having run first.
            _device = BSNAPIInterface.GetDevice(_unitInfo.DeviceID);

            // Get the list of valid ALROVIK-controlled tags (no user-defined tags)
            BSNAPIInterface.GetAllDeviceTagNames();

            Mouse.OverrideCursor = null;
        }

        // Something ALROVIK-controlled needed by tag editor
        private string GetTagValue (string tagName)
        {
            // We already have the device in memory- no need to constantly poll ALROVIK
            switch (tagName)
            {
                case "CardFreeSize": return _device.CardFreeSize;
                case "CardSize": return _device.CardSize;
                case "ContentCheckPeriod": return BSNAPIInterface.ContentCheckToStringConverter(_device.ContentCheckPeriod);

                // Each subscription field returns an empty string when the device has no current
                // subscription, and a null date also becomes empty through the converter.
                case "CurrentSubscription.ActivationDate":
                    if (_device.CurrentSubscription == null) return string.Empty;
                    DateTime? activationDate = _device.CurrentSubscription.ActivationDate;
                    return NullableDateTimeToStringConverter(activationDate);
                case "CurrentSubscription.ExpirationDate":
                    if (_device.CurrentSubscription == null) return string.Empty;
                    DateTime? expDate = _device.CurrentSubscription.ExpirationDate;
                    return NullableDateTimeToStringConverter(expDate);
                case "CurrentSubscription.Status":
                    if (_device.CurrentSubscription == null) return string.Empty;
                    return _device.CurrentSubscription.Status.ToString();
                case "CurrentSubscription.SuspensionDate":
                    if (_device.CurrentSubscription == null) return string.Empty;
                    DateTime? suspensionDate = _device.CurrentSubscription.SuspensionDate;
                    return NullableDateTimeToStringConverter(suspensionDate);

                case "Description": return _device.Description;
                case "DeviceHealthStatus": return _device.HealthStatus.ToString();
                case "DeviceModel": return _device.Model.ToString();
                case "FirmwareVersion": return _device.FirmwareVersion;
                case "GPSLatitude":
                    // The null-conditional turns a missing DeviceLocation into null, which the
                    // converter then renders as an empty string.
                    double? latitude = _device.DeviceLocation?.GPSLatitude;
                    return NullableDoubleToStringConverter(latitude);
                case "GPSLongitude":
                    double? longitude = _device.DeviceLocation?.GPSLongitude;
                    return NullableDoubleToStringConverter(longitude);
                case "HealthReportingPeriod": return _device.HealthReportingPeriod.ToString();
                case "LastErrorTime": return _device.LastErrorTime.ToString();
                // Name and Serial come from the BAUnitInfo passed to the constructor rather than
                // from the fetched device.
                case "Name": return _unitInfo.UnitName;
                case "Presentation.Name":
                    if (_device.Presentation == null) return string.Empty;
                    else return _device.Presentation.Name;
                case "ReportedTimeZone": return _device.ReportedTimeZone;
                case "Serial": return _unitInfo.Label;
                case "TargetBrightWall.Id":
                    int? wallId = _device.TargetBrightWall?.Id;
                    return NullableIntToStringConverter(wallId);
                case "TargetBrightWall.Name":
                    // Whenever the device has a target wall, the full wall is fetched again on
                    // every request. Otherwise any wall already held in _brightWall from an
                    // earlier request is still returned.
                    if (_device.TargetBrightWall != null)
                        // We need the full BrightWall, not just partial
                        _brightWall = BSNAPIInterface.GetBrightWall(_device.TargetBrightWall.Id, false);
                    if (_brightWall == null) return string.Empty;
                    return _brightWall.Name;
                case "TargetBrightWall.ScreenNumber":
                    // The cast widens the nullable byte so the int converter can be reused; for
                    // example, 2 gives "2" and null gives "".
                    int? screenNumber = (int?)_device.TargetBrightWallScreenNumber; // is nullable byte
                    return NullableIntToStringConverter(screenNumber);
                case "TargetGroup.Id":
                    int? groupId = _device.TargetGroup?.Id;
                    return NullableIntToStringConverter(groupId);
                case "TargetGroup.Name":
                    // Unlike the wall, the group is fetched only once and then reused from
                    // _targetGroup on later requests.
                    if (_targetGroup == null && _device.TargetGroup != null)
                        // We need the full group, not partial
                        _targetGroup = BSNAPIInterface.GetGroup(_device.TargetGroup.Id, false);
                    if (_targetGroup != null) return _targetGroup.Name;
                    return string.Empty;

                // Unknown tag names yield an empty string instead of throwing.
                default:
                    return ""; // Situation should not be reached
            }
            
        }

        private Dictionary<string, string> GetTags()
        {
            // Reads _device, so LoadedHandler must have run before the editor calls this.
            return _device.Tags;
        }

        // We want all ALROVIK-controlled tags, not user-defined
        private List<string> GetAllTagSpecs()
        {
            return BSNAPIInterface.GetAllDeviceTagNames();
        }

        private void OverwriteTags(Dictionary<string, string> tags)
        {
            // The API takes an array of device IDs; this dialog sends only its single device.
            int[] deviceIDs = { _unitInfo.DeviceID };

            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                bool success = BSNAPIInterface.OverwriteDeviceTags(deviceIDs, tags);
                // The cursor is reset before any message box appears, so the error dialog does not
                // show a wait cursor.
                Mouse.OverrideCursor = null;
                if (!success)
                {
                    MessageBox.Show("Tag Update Failure", "Tag Update Failure", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception e)
            {
                // Reset here too, because an exception skips the reset inside the try block.
                Mouse.OverrideCursor = null;
                MessageBox.Show("Tag Update Exception", "Tag Update Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                // Only the exception message goes to the trace output; the user sees fixed text.
                Trace.WriteLine("Exception in OverwriteDeviceTags: " + e.Message);
            }
        }

        private void okButton()
        {
            // Setting DialogResult closes a window shown with ShowDialog and makes ShowDialog
            // return true.
            DialogResult = true;
        }

        private string NullableDateTimeToStringConverter(DateTime? dt)
        {
            // A non-null value is formatted by ToString using the current culture's date and time
            // format.
            if (dt == null) return string.Empty;
            else return dt.ToString();
        }

        private string NullableDoubleToStringConverter(double? d)
        {
            if (d == null) return string.Empty;
            else return d.ToString();
        }

        /// <summary>
        /// For example, 42 returns "42" and null returns an empty string.
        /// </summary>
        private string NullableIntToStringConverter(int? i)
        {
            if (i == null) return string.Empty;
            else return i.ToString();
        }
    }
}
