/*
 * Each zone kind gets its own modal properties dialog here: EditZoneParameters picks the editor by
 * the zone's runtime type, and that editor copies the zone's values into the dialog, shows it
 * owned by the main window and stops on anything but OK. On OK the editor takes an undo snapshot,
 * writes the dialog's values back into the zone and, when
 * UserPreferences.SavePropertiesForAllFuture is set, copies some of them into UserPreferences.
 * Those preferences also seed the ticker and clock dialogs when a zone has no widget yet. UndoMgr
 * and UserPreferences are the shared state all these editors touch.
 */
using System;

namespace BrightAuthor
{
    /// <summary>
    /// The zone properties dialog of each zone kind. Kept apart from the zone's state, so the
    /// state loads where WPF is absent.
    /// </summary>
    public partial class Zone
    {
        /// <summary>
        /// Opens the properties dialog of the zone's kind on the zone; OK stores the settings in
        /// the zone (undo can take them back). A background image zone has no settings.
        /// </summary>
        public void EditZoneParameters(Window1 mainWindow)
        {
            // The video test comes first and returns at once, so a zone that would also pass a
            // later test still gets only the video dialog; moving the tests would change which
            // dialog such a zone sees.
            VideoZone videoZone = this as VideoZone;
            if (videoZone != null)
            {
                EditVideoZone(mainWindow, videoZone);
                return;
            }

            AudioZone audioZone = this as AudioZone;
            if (audioZone != null)
            {
                EditAudioZone(mainWindow, audioZone);
                return;
            }

            // Only these three kinds match; a zone of none of the tested kinds falls through and
            // no dialog opens.
            if (this is ImageZone)
                EditImageZone(mainWindow, (ImageZone)this);
            else if (this is TickerZone)
                EditTickerZone(mainWindow, (TickerZone)this);
            else if (this is ClockZone)
                EditClockZone(mainWindow, (ClockZone)this);
        }

        private static void EditVideoZone(Window1 mainWindow, VideoZone zone)
        {
            // Null for a plain video-only zone. Whether it is null tells the dialog whether to
            // offer an image mode, and it decides whether ImageMode is loaded, written back and
            // saved as a preference.
            VideoOrImagesZone videoOrImagesZone = zone as VideoOrImagesZone;
            EditVideoImagesZoneDlg dlg = new EditVideoImagesZoneDlg(videoOrImagesZone != null, true, zone.Mosaic);
            dlg.Owner = mainWindow;
            // The zone's view mode goes to the dialog through GetViewModeSpec and comes back
            // through GetViewModeValue, so the two conversions must stay inverse pairs.
            dlg.ViewMode = BrightAuthorUtils.GetViewModeSpec(zone.ViewMode);
            if (videoOrImagesZone != null)
                dlg.ImageMode = BrightAuthorUtils.GetImageModeSpec(videoOrImagesZone.ImageMode);
            // Output, mode and mapping travel as one trio: SetAudioSettings loads them and
            // GetAudioSettings returns them through out parameters after OK.
            dlg.SetAudioSettings(zone.AudioOutput, zone.AudioMode, zone.AudioMapping);
            dlg.InitialVideoVolume = zone.InitialVideoVolume;
            dlg.InitialAudioVolume = zone.InitialAudioVolume;
            dlg.MinimumVolume = zone.MinimumVolume;
            dlg.MaximumVolume = zone.MaximumVolume;
            dlg.LiveVideoInput = zone.LiveVideoInput;
            dlg.LiveVideoStandard = zone.LiveVideoStandard;
            dlg.Brightness = zone.Brightness;
            dlg.Contrast = zone.Contrast;
            dlg.Saturation = zone.Saturation;
            dlg.Hue = zone.Hue;
            dlg.MaxContentResolution = zone.MaxResolution;
            // Each output is loaded through its own dialog property, but after OK all of them go
            // back as a single AudioOutputs array.
            dlg.AnalogOutput = zone.AnalogOutput;
            dlg.Analog2Output = zone.Analog2Output;
            dlg.Analog3Output = zone.Analog3Output;
            dlg.HDMIOutput = zone.HDMIOutput;
            dlg.SPDIFOutput = zone.SPDIFOutput;
            dlg.USBOutput = zone.USBOutput;
            dlg.USBOutputA = zone.USBOutputA;
            dlg.USBOutputB = zone.USBOutputB;
            dlg.USBOutputC = zone.USBOutputC;
            dlg.USBOutputD = zone.USBOutputD;
            dlg.USBOutputTypeA = zone.USBOutputTypeA;
            dlg.USBOutputTypeC = zone.USBOutputTypeC;
            dlg.USBOutput700_1 = zone.USBOutput700_1;
            dlg.USBOutput700_2 = zone.USBOutput700_2;
            dlg.USBOutput700_3 = zone.USBOutput700_3;
            dlg.USBOutput700_4 = zone.USBOutput700_4;
            dlg.USBOutput700_5 = zone.USBOutput700_5;
            dlg.USBOutput700_6 = zone.USBOutput700_6;
            dlg.USBOutput700_7 = zone.USBOutput700_7;
            dlg.AudioMixMode = zone.MixMode;
            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as cancel. The zone stays untouched and no undo snapshot is taken.
            if (dlg.ShowDialog() != true)
                return;

            // The snapshot must come after OK and before the first write so that undo returns the
            // pre-edit values. Taken after the writes, it would hold the edited state instead.
            UndoMgr.SnapshotForUndo();
            zone.ViewMode = BrightAuthorUtils.GetViewModeValue(dlg.ViewMode);
            if (videoOrImagesZone != null)
                videoOrImagesZone.ImageMode = BrightAuthorUtils.GetImageModeValue(dlg.ImageMode);
            AudioZone.AudioOutputSelection audioOutput;
            AudioZone.AudioModeSelection audioMode;
            AudioZone.AudioMappingSelection audioMapping;
            dlg.GetAudioSettings(out audioOutput, out audioMode, out audioMapping);
            zone.AudioOutput = audioOutput;
            zone.AudioMode = audioMode;
            zone.AudioMapping = audioMapping;
            zone.InitialVideoVolume = dlg.InitialVideoVolume;
            zone.InitialAudioVolume = dlg.InitialAudioVolume;
            zone.MinimumVolume = dlg.MinimumVolume;
            zone.MaximumVolume = dlg.MaximumVolume;
            zone.LiveVideoInput = dlg.LiveVideoInput;
            zone.LiveVideoStandard = dlg.LiveVideoStandard;
            zone.Brightness = dlg.Brightness;
            zone.Contrast = dlg.Contrast;
            zone.Saturation = dlg.Saturation;
            zone.Hue = dlg.Hue;
            // The array ties a value to an output by position alone: analog 1 to 3, HDMI, SPDIF,
            // the USB outputs, then the seven 700 outputs. The list at 235 uses the same order,
            // and both must keep it.
            zone.AudioOutputs = new AudioZone.AudioOutputType[] { dlg.AnalogOutput, dlg.Analog2Output, dlg.Analog3Output,
                dlg.HDMIOutput, dlg.SPDIFOutput, dlg.USBOutput, dlg.USBOutputA, dlg.USBOutputB, dlg.USBOutputC, dlg.USBOutputD,
                dlg.USBOutputTypeA, dlg.USBOutputTypeC, dlg.USBOutput700_1, dlg.USBOutput700_2, dlg.USBOutput700_3,
                dlg.USBOutput700_4, dlg.USBOutput700_5, dlg.USBOutput700_6, dlg.USBOutput700_7 };
            zone.MixMode = dlg.AudioMixMode;

            // Only this subset becomes a default. Volume limits, audio routing and the per-output
            // values stay with this zone alone.
            if (UserPreferences.SavePropertiesForAllFuture)
            {
                // View and image mode are stored in the dialog's spec form. The other values are
                // read back from the zone after the write-back, so they equal the dialog's values.
                UserPreferences.ViewMode = dlg.ViewMode;
                if (videoOrImagesZone != null)
                    UserPreferences.ImageMode = dlg.ImageMode;
                UserPreferences.InitialVideoVolume = zone.InitialVideoVolume;
                UserPreferences.InitialAudioVolume = zone.InitialAudioVolume;
                UserPreferences.LiveVideoInput = zone.LiveVideoInput;
                UserPreferences.LiveVideoStandard = zone.LiveVideoStandard;
                UserPreferences.Brightness = zone.Brightness;
                UserPreferences.Contrast = zone.Contrast;
                UserPreferences.Saturation = zone.Saturation;
                UserPreferences.Hue = zone.Hue;
                UserPreferences.AudioMixMode = zone.MixMode;
            }
        }

        private static void EditAudioZone(Window1 mainWindow, AudioZone zone)
        {
            // Null for a plain audio zone. Its presence decides whether the dialog shows a fade
            // length and whether FadeLength is loaded, written back and saved as a preference.
            EnhancedAudioZone enhancedAudioZone = zone as EnhancedAudioZone;
            EditAudioZoneDlg dlg = new EditAudioZoneDlg(enhancedAudioZone != null);
            dlg.Owner = mainWindow;
            dlg.SetAudioSettings(zone.AudioOutput, zone.AudioMode, zone.AudioMapping);
            dlg.InitialAudioVolume = zone.InitialAudioVolume;
            dlg.MinimumVolume = zone.MinimumVolume;
            dlg.MaximumVolume = zone.MaximumVolume;
            if (enhancedAudioZone != null)
                dlg.FadeLength = enhancedAudioZone.FadeLength;
            dlg.AnalogOutput = zone.AnalogOutput;
            dlg.Analog2Output = zone.Analog2Output;
            dlg.Analog3Output = zone.Analog3Output;
            dlg.HDMIOutput = zone.HDMIOutput;
            dlg.SPDIFOutput = zone.SPDIFOutput;
            dlg.USBOutput = zone.USBOutput;
            dlg.USBOutputA = zone.USBOutputA;
            dlg.USBOutputB = zone.USBOutputB;
            dlg.USBOutputC = zone.USBOutputC;
            dlg.USBOutputD = zone.USBOutputD;
            dlg.USBOutputTypeA = zone.USBOutputTypeA;
            dlg.USBOutputTypeC = zone.USBOutputTypeC;
            dlg.USBOutput700_1 = zone.USBOutput700_1;
            dlg.USBOutput700_2 = zone.USBOutput700_2;
            dlg.USBOutput700_3 = zone.USBOutput700_3;
            dlg.USBOutput700_4 = zone.USBOutput700_4;
            dlg.USBOutput700_5 = zone.USBOutput700_5;
            dlg.USBOutput700_6 = zone.USBOutput700_6;
            dlg.USBOutput700_7 = zone.USBOutput700_7;
            dlg.AudioMixMode = zone.MixMode;
            if (dlg.ShowDialog() != true)
                return;

            UndoMgr.SnapshotForUndo();
            AudioZone.AudioOutputSelection audioOutput;
            AudioZone.AudioModeSelection audioMode;
            AudioZone.AudioMappingSelection audioMapping;
            dlg.GetAudioSettings(out audioOutput, out audioMode, out audioMapping);
            zone.AudioOutput = audioOutput;
            zone.AudioMode = audioMode;
            zone.AudioMapping = audioMapping;
            zone.InitialAudioVolume = dlg.InitialAudioVolume;
            zone.MinimumVolume = dlg.MinimumVolume;
            zone.MaximumVolume = dlg.MaximumVolume;
            if (enhancedAudioZone != null)
                enhancedAudioZone.FadeLength = dlg.FadeLength;
            zone.AudioOutputs = new AudioZone.AudioOutputType[] { dlg.AnalogOutput, dlg.Analog2Output, dlg.Analog3Output,
                dlg.HDMIOutput, dlg.SPDIFOutput, dlg.USBOutput, dlg.USBOutputA, dlg.USBOutputB, dlg.USBOutputC, dlg.USBOutputD,
                dlg.USBOutputTypeA, dlg.USBOutputTypeC, dlg.USBOutput700_1, dlg.USBOutput700_2, dlg.USBOutput700_3,
                dlg.USBOutput700_4, dlg.USBOutput700_5, dlg.USBOutput700_6, dlg.USBOutput700_7 };
            zone.MixMode = dlg.AudioMixMode;

            // For audio zones only the initial volume, the mix mode and, for enhanced zones, the
            // fade length become defaults.
            if (UserPreferences.SavePropertiesForAllFuture)
            {
                UserPreferences.InitialAudioVolume = zone.InitialAudioVolume;
                UserPreferences.AudioMixMode = zone.MixMode;
                if (enhancedAudioZone != null)
                    UserPreferences.FadeLength = enhancedAudioZone.FadeLength;
            }
        }

        private static void EditImageZone(Window1 mainWindow, ImageZone zone)
        {
            // An image zone has only its image mode to edit, converted to the dialog's form and
            // back in the same way as the video zone's.
            EditImagesZoneDlg dlg = new EditImagesZoneDlg();
            dlg.Owner = mainWindow;
            dlg.ImageMode = BrightAuthorUtils.GetImageModeSpec(zone.ImageMode);
            if (dlg.ShowDialog() != true)
                return;

            UndoMgr.SnapshotForUndo();
            zone.ImageMode = BrightAuthorUtils.GetImageModeValue(dlg.ImageMode);
            if (UserPreferences.SavePropertiesForAllFuture)
                UserPreferences.ImageMode = dlg.ImageMode;
        }

        private static void EditTickerZone(Window1 mainWindow, TickerZone zone)
        {
            // A ticker that has never been edited has no Widget or TextWidget, so these fallbacks
            // start the dialog from the saved ticker defaults. They are not attached to the zone
            // unless OK is pressed.
            Widget widget = zone.Widget ?? new Widget(UserPreferences.TickerForegroundTextColor, UserPreferences.TickerBackgroundTextColor, UserPreferences.TickerFont);
            TextWidget textWidget = zone.TextWidget ?? new TextWidget(UserPreferences.TickerNumberOfLines, UserPreferences.TickerDisplayTime,
                UserPreferences.TickerRotation, UserPreferences.TickerAlignment, UserPreferences.TickerTextAppearance);

            EditTickerZoneDlg dlg = new EditTickerZoneDlg();
            dlg.Owner = mainWindow;
            dlg.ForegroundTextColor = widget.ForegroundTextColor;
            dlg.BackgroundTextColor = widget.BackgroundTextColor;
            // The dialog's font path stays empty unless the font is a file. At 292 an empty path
            // maps back to Widget.SystemFont, so a file font keeps its path and any other font
            // returns as Widget.SystemFont.
            dlg.FontPath = widget.FontIsFile ? widget.Font : "";
            dlg.FontSize = widget.FontSize;
            dlg.NumberOfLines = textWidget.NumberOfLines;
            // Dialog and widget names differ: DisplayTime is the text widget's Delay, and
            // TextAppearance is its ScrollingMethod.
            dlg.DisplayTime = textWidget.Delay;
            dlg.Rotation = textWidget.Rotation;
            dlg.Alignment = textWidget.Alignment;
            dlg.TextAppearance = textWidget.ScrollingMethod;
            dlg.ScrollSpeed = zone.ScrollSpeed;
            dlg.BackgroundBitmapFile = widget.BackgroundBitmapFile;
            dlg.StretchBackgroundBitmap = widget.StretchBackgroundBitmap;
            dlg.SafeTextRegionX = widget.SafeTextRegionX;
            dlg.SafeTextRegionY = widget.SafeTextRegionY;
            dlg.SafeTextRegionWidth = widget.SafeTextRegionWidth;
            dlg.SafeTextRegionHeight = widget.SafeTextRegionHeight;
            if (dlg.ShowDialog() != true)
                return;

            UndoMgr.SnapshotForUndo();
            // After OK a new widget is built from the dialog's values and replaces the old one
            // rather than changing it. Any widget property not set in the following lines keeps
            // whatever the constructor gives it.
            Widget newWidget = new Widget(dlg.ForegroundTextColor, dlg.BackgroundTextColor, dlg.FontPath == "" ? Widget.SystemFont : dlg.FontPath);
            newWidget.FontSize = dlg.FontSize;
            newWidget.BackgroundBitmapFile = dlg.BackgroundBitmapFile;
            newWidget.StretchBackgroundBitmap = dlg.StretchBackgroundBitmap;
            newWidget.SafeTextRegionX = dlg.SafeTextRegionX;
            newWidget.SafeTextRegionY = dlg.SafeTextRegionY;
            newWidget.SafeTextRegionWidth = dlg.SafeTextRegionWidth;
            newWidget.SafeTextRegionHeight = dlg.SafeTextRegionHeight;
            zone.Widget = newWidget;
            // The text widget is rebuilt from the dialog as well, with the same argument order
            // that the fallback at 267 uses.
            zone.TextWidget = new TextWidget(dlg.NumberOfLines, dlg.DisplayTime, dlg.Rotation, dlg.Alignment, dlg.TextAppearance);
            zone.ScrollSpeed = dlg.ScrollSpeed;

            if (UserPreferences.SavePropertiesForAllFuture)
            {
                UserPreferences.TickerForegroundTextColor = newWidget.ForegroundTextColor;
                UserPreferences.TickerBackgroundTextColor = newWidget.BackgroundTextColor;
                // The preference takes the new widget's Font, so an empty font path is stored as
                // Widget.SystemFont.
                UserPreferences.TickerFont = newWidget.Font;
                UserPreferences.TickerNumberOfLines = dlg.NumberOfLines;
                UserPreferences.TickerDisplayTime = dlg.DisplayTime;
                UserPreferences.TickerRotation = dlg.Rotation;
                UserPreferences.TickerAlignment = dlg.Alignment;
                UserPreferences.TickerTextAppearance = dlg.TextAppearance;
                UserPreferences.TickerScrollSpeed = dlg.ScrollSpeed;
            }
        }

        private static void EditClockZone(Window1 mainWindow, ClockZone zone)
        {
            // A clock that has never been edited gets a fallback widget built from the saved clock
            // colours and font; the clock's rotation belongs to the zone, not to the widget.
            Widget widget = zone.Widget ?? new Widget(UserPreferences.ClockForegroundTextColor, UserPreferences.ClockBackgroundTextColor, UserPreferences.ClockFont);

            EditClockZoneDlg dlg = new EditClockZoneDlg();
            dlg.Owner = mainWindow;
            dlg.ForegroundTextColor = widget.ForegroundTextColor;
            dlg.BackgroundTextColor = widget.BackgroundTextColor;
            dlg.FontPath = widget.FontIsFile ? widget.Font : "";
            dlg.Rotation = zone.Rotation;
            dlg.BackgroundBitmapFile = widget.BackgroundBitmapFile;
            dlg.StretchBackgroundBitmap = widget.StretchBackgroundBitmap;
            dlg.SafeTextRegionX = widget.SafeTextRegionX;
            dlg.SafeTextRegionY = widget.SafeTextRegionY;
            dlg.SafeTextRegionWidth = widget.SafeTextRegionWidth;
            dlg.SafeTextRegionHeight = widget.SafeTextRegionHeight;
            if (dlg.ShowDialog() != true)
                return;

            UndoMgr.SnapshotForUndo();
            Widget newWidget = new Widget(dlg.ForegroundTextColor, dlg.BackgroundTextColor, dlg.FontPath == "" ? Widget.SystemFont : dlg.FontPath);
            // The clock dialog has no font size, so the old widget's size is carried over. For a
            // first edit that is the fallback widget's size.
            newWidget.FontSize = widget.FontSize;
            newWidget.BackgroundBitmapFile = dlg.BackgroundBitmapFile;
            newWidget.StretchBackgroundBitmap = dlg.StretchBackgroundBitmap;
            newWidget.SafeTextRegionX = dlg.SafeTextRegionX;
            newWidget.SafeTextRegionY = dlg.SafeTextRegionY;
            newWidget.SafeTextRegionWidth = dlg.SafeTextRegionWidth;
            newWidget.SafeTextRegionHeight = dlg.SafeTextRegionHeight;
            zone.Widget = newWidget;
            zone.Rotation = dlg.Rotation;

            if (UserPreferences.SavePropertiesForAllFuture)
            {
                UserPreferences.ClockForegroundTextColor = newWidget.ForegroundTextColor;
                UserPreferences.ClockBackgroundTextColor = newWidget.BackgroundTextColor;
                UserPreferences.ClockFont = newWidget.Font;
                // Rotation is saved here as a clock default, but the fallback at 320 reads only
                // the colours and the font.
                UserPreferences.ClockRotation = zone.Rotation;
            }
        }
    }
}
