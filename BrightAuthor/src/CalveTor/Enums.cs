// Data contracts of the network service's SOAP API that the client files name (enumerations).
namespace BrightAuthor.CalveTor {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Every enum in this file is a data contract. The data contract serializer writes a value as
    /// the name of its [EnumMember] member, not as its number. Renaming a member therefore changes
    /// the wire text, while renumbering changes only what an int cast gives in code. A value with
    /// no matching member, such as (AnalogOutputMode)5, cannot be serialized.
    /// </summary>
    [DataContract(Name="AnalogOutputMode", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum AnalogOutputMode : int {
        /// <summary>
        /// Zero is the default of any enum field, so an unset value, or one whose element is
        /// missing from a message, reads as the member numbered 0, here None.
        /// </summary>
        [EnumMember] None = 0,
        /// <summary>
        /// Only None and PCM exist here, unlike the HDMI and SPDIF modes, which also have
        /// PassThrough.
        /// </summary>
        [EnumMember] PCM = 1,
    }

    /// <summary>
    /// Stereo is 0, so a mixing type that was never set reads as Stereo.
    /// </summary>
    [DataContract(Name="AudioMixingType", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum AudioMixingType : int {
        [EnumMember] Stereo = 0,
        [EnumMember] Left = 1,
        [EnumMember] Right = 2,
    }

    /// <summary>
    /// HDMI is 0 and so is the default connector of an unset field.
    /// </summary>
    [DataContract(Name="ConnectorType", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum ConnectorType : int {
        [EnumMember] HDMI = 0,
        [EnumMember] VGA = 1,
        [EnumMember] Component = 2,
    }

    /// <summary>
    /// The numbers 0 to 8 are positions in this list, not lengths of time: OneHour is 5 and OneDay
    /// is 8. Code that needs a duration must map each member itself.
    /// </summary>
    [DataContract(Name="DeviceConnectionsPeriod", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum DeviceConnectionsPeriod : int {
        [EnumMember] ThirtySeconds = 0,
        [EnumMember] OneMinute = 1,
        [EnumMember] FiveMinutes = 2,
        [EnumMember] FifteenMinutes = 3,
        [EnumMember] ThirtyMinutes = 4,
        [EnumMember] OneHour = 5,
        [EnumMember] SixHours = 6,
        [EnumMember] TwelveHours = 7,
        [EnumMember] OneDay = 8,
    }

    /// <summary>
    /// The members are numbered 0 to 12 in order, and only their names travel in messages.
    /// </summary>
    [DataContract(Name="DeviceFamily", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum DeviceFamily : int {
        [EnumMember] Monaco = 0,
        [EnumMember] Panther = 1,
        [EnumMember] Cheetah = 2,
        [EnumMember] Puma = 3,
        [EnumMember] Tiger = 4,
        [EnumMember] Bobcat = 5,
        [EnumMember] Lynx = 6,
        [EnumMember] Pantera = 7,
        [EnumMember] Impala = 8,
        [EnumMember] Malibu = 9,
        [EnumMember] Pagani = 10,
        [EnumMember] Raptor = 11,
        [EnumMember] Cobra = 12,
    }

    /// <summary>
    /// NoSubscriptions is 3, after Error at 2, so ranking statuses by number would place it above
    /// Error. Test members by name instead.
    /// </summary>
    [DataContract(Name="DeviceHealthStatus", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum DeviceHealthStatus : int {
        [EnumMember] Normal = 0,
        [EnumMember] Warning = 1,
        [EnumMember] Error = 2,
        [EnumMember] NoSubscriptions = 3,
    }

    /// <summary>
    /// HDMIOutputMode and SPDIFOutputMode have the same three members with the same numbers 0 to 2,
    /// so an int cast between them keeps the member. They are still separate contracts.
    /// </summary>
    [DataContract(Name="HDMIOutputMode", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum HDMIOutputMode : int {
        [EnumMember] None = 0,
        [EnumMember] PCM = 1,
        [EnumMember] PassThrough = 2,
    }

    [DataContract(Name="SPDIFOutputMode", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum SPDIFOutputMode : int {
        [EnumMember] None = 0,
        [EnumMember] PCM = 1,
        [EnumMember] PassThrough = 2,
    }

    /// <summary>
    /// This has the same two members and numbers as AnalogOutputMode.
    /// </summary>
    [DataContract(Name="USBOutputMode", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum USBOutputMode : int {
        [EnumMember] None = 0,
        [EnumMember] PCM = 1,
    }

    /// <summary>
    /// Percent and Millimeter carry no [EnumMember], so they are not in the contract. Because they
    /// share the numbers of Percentage and Millimeters, a value set through an alias is written as
    /// Percentage or Millimeters, and reading never yields the alias. ToString on such a value may
    /// return either name.
    /// </summary>
    [DataContract(Name="MeasureUnit", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum MeasureUnit : int {
        [EnumMember] Percentage = 0,
        [EnumMember] Millimeters = 1,
        Percent = Percentage,
        Millimeter = Millimeters,
    }

    /// <summary>
    /// Landscape is 0 and so is the orientation of an unset field.
    /// </summary>
    [DataContract(Name="ScreenOrientation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum ScreenOrientation : int {
        [EnumMember] Landscape = 0,
        [EnumMember] Portrait = 1,
        [EnumMember] PortraitBottomOnLeft = 2,
        [EnumMember] PortraitBottomOnRight = 3,
    }

    /// <summary>
    /// NoOverscan is 0, so overscan is off unless set.
    /// </summary>
    [DataContract(Name="ScreenOverscan", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum ScreenOverscan : int {
        [EnumMember] NoOverscan = 0,
        [EnumMember] OverscanActionSafeArea = 1,
        [EnumMember] OverscanTitleSafeArea = 2,
    }

    /// <summary>
    /// ScaleToFill is 0 here but 3 in ImageMode, so an int cast between ViewMode and ImageMode
    /// changes the meaning. Map them by name.
    /// </summary>
    [DataContract(Name="ViewMode", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum ViewMode : int {
        [EnumMember] ScaleToFill = 0,
        [EnumMember] LetterboxedAndCentered = 1,
        [EnumMember] FillScreenAndCentered = 2,
    }

    [DataContract(Name="ImageMode", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum ImageMode : int {
        [EnumMember] CenterImage = 0,
        [EnumMember] ScaleToFit = 1,
        [EnumMember] ScaleToFillAndCrop = 2,
        [EnumMember] ScaleToFill = 3,
    }

    /// <summary>
    /// Other at 4 is the last member.
    /// </summary>
    [DataContract(Name="MediaType", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum MediaType : int {
        [EnumMember] Image = 0,
        [EnumMember] Video = 1,
        [EnumMember] Audio = 2,
        [EnumMember] Text = 3,
        [EnumMember] Other = 4,
    }

    /// <summary>
    /// Draft is 0, so a new or omitted status reads as Draft.
    /// </summary>
    [DataContract(Name="PresentationStatus", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum PresentationStatus : int {
        [EnumMember] Draft = 0,
        [EnumMember] Published = 1,
    }

    /// <summary>
    /// The five log types are numbered 0 to 4 in order.
    /// </summary>
    [DataContract(Name="DeviceLogType", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum DeviceLogType : int {
        [EnumMember] Playback = 0,
        [EnumMember] Event = 1,
        [EnumMember] Diagnostic = 2,
        [EnumMember] State = 3,
        [EnumMember] Variable = 4,
    }

    /// <summary>
    /// None is the only member, so any other number set on a TransitionEffect field fails to
    /// serialize.
    /// </summary>
    [DataContract(Name="TransitionEffect", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum TransitionEffect : int {
        [EnumMember] None = 0,
    }

    /// <summary>
    /// This is a separate type from MeasureUnit even though both start with Percentage at 0.
    /// </summary>
    [DataContract(Name="StorageSpaceLimitUnit", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum StorageSpaceLimitUnit : int {
        [EnumMember] Percentage = 0,
        [EnumMember] Megabytes = 1,
    }

    /// <summary>
    /// Inside this namespace the name DayOfWeek means this enum rather than System.DayOfWeek, whose
    /// numbering differs: there Monday is 1, which here is Sunday. Convert by member, not by
    /// number. Each day is one bit, so a set of days is a bitwise OR.
    /// </summary>
    [DataContract(Name="DayOfWeek", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Flags]
    public enum DayOfWeek : int {
        [EnumMember] None = 0,
        [EnumMember] Sunday = 1,
        [EnumMember] Monday = 2,
        [EnumMember] Tuesday = 4,
        [EnumMember] Wednesday = 8,
        [EnumMember] Thursday = 16,
        [EnumMember] Friday = 32,
        [EnumMember] Saturday = 64,
        /// <summary>
        /// EveryWeekday is 62, which is Monday 2 + Tuesday 4 + Wednesday 8 + Thursday 16 + Friday
        /// 32. EveryWeekend is 65, which is Sunday 1 + Saturday 64. EveryDay is 127, covering all
        /// seven bits. Thus (days &amp; Monday) != 0 holds for EveryWeekday and EveryDay but not
        /// EveryWeekend.
        /// </summary>
        [EnumMember] EveryWeekday = 62,
        [EnumMember] EveryWeekend = 65,
        [EnumMember] EveryDay = 127,
    }

    /// <summary>
    /// The first eleven members, 0 to 10, are plain names. The rest start with an underscore
    /// because a C# identifier cannot begin with a digit, and each Value gives the wire text
    /// without it: _1920x1080x60p is sent as "1920x1080x60p". The numbers run without gaps from 0
    /// to 94.
    /// </summary>
    [DataContract(Name="VideoMode", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum VideoMode : int {
        [EnumMember] Graphics = 0,
        [EnumMember] NTSCM = 1,
        [EnumMember] NTSCMJPN = 2,
        [EnumMember] PALBG = 3,
        [EnumMember] PALI = 4,
        [EnumMember] PALM = 5,
        [EnumMember] PALN = 6,
        [EnumMember] PALNC = 7,
        [EnumMember] SECAM = 8,
        [EnumMember] NTSCCOMPONENT = 9,
        [EnumMember] PALCOMPONENT = 10,
        /// <summary>
        /// For members with a Value, the wire text comes from Value alone, so renaming the
        /// identifier leaves messages unchanged but editing Value does not.
        /// </summary>
        [EnumMember(Value="640x480x60p")] _640x480x60p = 11,
        [EnumMember(Value="720x480x50i")] _720x480x50i = 12,
        [EnumMember(Value="720x480x5994p")] _720x480x5994p = 13,
        [EnumMember(Value="720x480x60i")] _720x480x60i = 14,
        [EnumMember(Value="720x480x60p")] _720x480x60p = 15,
        [EnumMember(Value="720x576x50i")] _720x576x50i = 16,
        [EnumMember(Value="720x576x50p")] _720x576x50p = 17,
        [EnumMember(Value="800x600x60p")] _800x600x60p = 18,
        [EnumMember(Value="800x600x75p")] _800x600x75p = 19,
        [EnumMember(Value="800x1280x60p")] _800x1280x60p = 20,
        [EnumMember(Value="848x480x60p")] _848x480x60p = 21,
        [EnumMember(Value="960x960x60p")] _960x960x60p = 22,
        [EnumMember(Value="1024x768x60p")] _1024x768x60p = 23,
        [EnumMember(Value="1024x768x75p")] _1024x768x75p = 24,
        [EnumMember(Value="1200x1920x60p")] _1200x1920x60p = 25,
        [EnumMember(Value="1280x720x23976p")] _1280x720x23976p = 26,
        [EnumMember(Value="1280x720x24p")] _1280x720x24p = 27,
        [EnumMember(Value="1280x720x25p")] _1280x720x25p = 28,
        [EnumMember(Value="1280x720x50p")] _1280x720x50p = 29,
        [EnumMember(Value="1280x720x5994p")] _1280x720x5994p = 30,
        [EnumMember(Value="1280x720x60p")] _1280x720x60p = 31,
        [EnumMember(Value="1280x768x60p")] _1280x768x60p = 32,
        [EnumMember(Value="1280x800x60p")] _1280x800x60p = 33,
        [EnumMember(Value="1280x800x75p")] _1280x800x75p = 34,
        [EnumMember(Value="1280x960x60p")] _1280x960x60p = 35,
        [EnumMember(Value="1280x1024x60p")] _1280x1024x60p = 36,
        [EnumMember(Value="1280x1024x75p")] _1280x1024x75p = 37,
        [EnumMember(Value="1360x768x60p")] _1360x768x60p = 38,
        [EnumMember(Value="1366x768x60p")] _1366x768x60p = 39,
        [EnumMember(Value="1400x1050x60p")] _1400x1050x60p = 40,
        [EnumMember(Value="1400x1050x75p")] _1400x1050x75p = 41,
        [EnumMember(Value="1440x900x60p")] _1440x900x60p = 42,
        [EnumMember(Value="1440x900x75p")] _1440x900x75p = 43,
        [EnumMember(Value="1440x1080x60p")] _1440x1080x60p = 44,
        [EnumMember(Value="1600x900x60p")] _1600x900x60p = 45,
        [EnumMember(Value="1600x1200x60p")] _1600x1200x60p = 46,
        [EnumMember(Value="1680x1050x60p")] _1680x1050x60p = 47,
        [EnumMember(Value="1792x1344x60p")] _1792x1344x60p = 48,
        [EnumMember(Value="1920x540x60p")] _1920x540x60p = 49,
        [EnumMember(Value="1920x1080x23976p")] _1920x1080x23976p = 50,
        [EnumMember(Value="1920x1080x24p")] _1920x1080x24p = 51,
        [EnumMember(Value="1920x1080x25p")] _1920x1080x25p = 52,
        [EnumMember(Value="1920x1080x2997p")] _1920x1080x2997p = 53,
        [EnumMember(Value="1920x1080x30p")] _1920x1080x30p = 54,
        [EnumMember(Value="1920x1080x50i")] _1920x1080x50i = 55,
        [EnumMember(Value="1920x1080x50p")] _1920x1080x50p = 56,
        [EnumMember(Value="1920x1080x5994i")] _1920x1080x5994i = 57,
        [EnumMember(Value="1920x1080x5994p")] _1920x1080x5994p = 58,
        [EnumMember(Value="1920x1080x60i")] _1920x1080x60i = 59,
        [EnumMember(Value="1920x1080x60p")] _1920x1080x60p = 60,
        [EnumMember(Value="1920x1200x50p")] _1920x1200x50p = 61,
        [EnumMember(Value="1920x1200x60p")] _1920x1200x60p = 62,
        [EnumMember(Value="1920x1920x60p")] _1920x1920x60p = 63,
        [EnumMember(Value="2048x1152x60p")] _2048x1152x60p = 64,
        [EnumMember(Value="2376x288x60p")] _2376x288x60p = 65,
        [EnumMember(Value="2560x960x60p")] _2560x960x60p = 66,
        [EnumMember(Value="2560x1080x60p")] _2560x1080x60p = 67,
        [EnumMember(Value="2560x1440x30p")] _2560x1440x30p = 68,
        [EnumMember(Value="2560x1440x60p")] _2560x1440x60p = 69,
        [EnumMember(Value="2560x1600x60p")] _2560x1600x60p = 70,
        [EnumMember(Value="3440x1440x30p")] _3440x1440x30p = 71,
        [EnumMember(Value="3440x1440x50p")] _3440x1440x50p = 72,
        [EnumMember(Value="3440x1440x60p")] _3440x1440x60p = 73,
        [EnumMember(Value="3840x600x60p")] _3840x600x60p = 74,
        [EnumMember(Value="3840x1080x25p")] _3840x1080x25p = 75,
        [EnumMember(Value="3840x1080x30p")] _3840x1080x30p = 76,
        [EnumMember(Value="3840x1080x50p")] _3840x1080x50p = 77,
        [EnumMember(Value="3840x1080x60p")] _3840x1080x60p = 78,
        [EnumMember(Value="3840x2160x23976p")] _3840x2160x23976p = 79,
        [EnumMember(Value="3840x2160x24p")] _3840x2160x24p = 80,
        [EnumMember(Value="3840x2160x25p")] _3840x2160x25p = 81,
        [EnumMember(Value="3840x2160x2997p")] _3840x2160x2997p = 82,
        [EnumMember(Value="3840x2160x30p")] _3840x2160x30p = 83,
        [EnumMember(Value="3840x2160x50p")] _3840x2160x50p = 84,
        [EnumMember(Value="3840x2160x5994p")] _3840x2160x5994p = 85,
        [EnumMember(Value="3840x2160x60p")] _3840x2160x60p = 86,
        [EnumMember(Value="4096x2160x23976p")] _4096x2160x23976p = 87,
        [EnumMember(Value="4096x2160x24p")] _4096x2160x24p = 88,
        [EnumMember(Value="4096x2160x25p")] _4096x2160x25p = 89,
        [EnumMember(Value="4096x2160x2997p")] _4096x2160x2997p = 90,
        [EnumMember(Value="4096x2160x30p")] _4096x2160x30p = 91,
        [EnumMember(Value="4096x2160x50p")] _4096x2160x50p = 92,
        [EnumMember(Value="4096x2160x5994p")] _4096x2160x5994p = 93,
        [EnumMember(Value="4096x2160x60p")] _4096x2160x60p = 94,
    }

    /// <summary>
    /// Unknown is 0, so an unset or omitted model reads as Unknown.
    /// </summary>
    [DataContract(Name="DeviceModel", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public enum DeviceModel : int {
        [EnumMember] Unknown = 0,
        [EnumMember] HD210 = 1,
        [EnumMember] HD220 = 2,
        [EnumMember] HD222 = 3,
        [EnumMember] HD223 = 4,
        [EnumMember] HD224 = 5,
        [EnumMember] HD225 = 6,
        [EnumMember] HD920 = 7,
        [EnumMember] HD922 = 8,
        [EnumMember] HD970 = 9,
        [EnumMember] HD972 = 10,
        [EnumMember] HD1010 = 11,
        [EnumMember] HD1020 = 12,
        [EnumMember] HD1022 = 13,
        [EnumMember] HD1023 = 14,
        [EnumMember] HD1024 = 15,
        [EnumMember] HD1025 = 16,
        [EnumMember] HD1423 = 17,
        [EnumMember] HO523 = 18,
        [EnumMember] HS123 = 19,
        [EnumMember] HS125 = 20,
        [EnumMember] HS145 = 21,
        [EnumMember] AU320 = 22,
        [EnumMember] LS322 = 23,
        [EnumMember] LS422 = 24,
        [EnumMember] LS423 = 25,
        [EnumMember] LS424 = 26,
        [EnumMember] LS425 = 27,
        [EnumMember] LS445 = 28,
        [EnumMember] TD1012 = 29,
        [EnumMember] XC2055 = 30,
        [EnumMember] XC4055 = 31,
        [EnumMember] XD230 = 32,
        [EnumMember] XD232 = 33,
        [EnumMember] XD233 = 34,
        [EnumMember] XD234 = 35,
        [EnumMember] XD235 = 36,
        [EnumMember] XD1030 = 37,
        [EnumMember] XD1032 = 38,
        [EnumMember] XD1033 = 39,
        [EnumMember] XD1034 = 40,
        [EnumMember] XD1035 = 41,
        [EnumMember] XD1132 = 42,
        [EnumMember] XD1133 = 43,
        [EnumMember] XD1230 = 44,
        [EnumMember] XT243 = 45,
        [EnumMember] XT244 = 46,
        [EnumMember] XT245 = 47,
        [EnumMember] XT1043 = 48,
        [EnumMember] XT1143 = 49,
        [EnumMember] XT1144 = 50,
        [EnumMember] XT1145 = 51,
        [EnumMember] XT2145 = 52,
        /// <summary>
        /// Like VideoMode, these identifiers need a leading underscore, and Value supplies the wire
        /// text, so _4K242 travels as "4K242".
        /// </summary>
        [EnumMember(Value="4K242")] _4K242 = 53,
        [EnumMember(Value="4K1042")] _4K1042 = 54,
        [EnumMember(Value="4K1142")] _4K1142 = 55,
    }

}
