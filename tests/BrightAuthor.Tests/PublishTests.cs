/*
 * Exercises scheduling, schedule-file writing, pool copying, gathering a presentation's files,
 * recurrence expiry and remote-file checks. Schedule tests put ScheduledPresentation entries into
 * a PresentationScheduler's AllScheduledPresentations list and read them back through
 * DayInSchedule, which filters that shared list for one date. Tests that touch the disk work in a
 * fresh temporary folder named with a GUID and delete it recursively in a finally block, so a
 * failed assertion still cleans up. The remote-file test answers the client with its own one-shot
 * HTTP responder on a loopback TcpListener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using BrightAuthor;
using Xunit;

namespace BrightAuthor.Tests
{
    public class PublishTests
    {
        /// <summary>
        /// Gives each presentation a file name and a relative path under presentations, both built
        /// from its name, so the publish test can check which file name reaches the schedule file.
        /// </summary>
        private static PresentationToSchedule Presentation(string name)
        {
            return new PresentationToSchedule { Name = name, FileName = name + ".bpf", FilePath = Path.Combine("presentations", name + ".bpf") };
        }

        /// <summary>
        /// Builds a new DayInSchedule on every call, so each date is filtered from the scheduler's
        /// current list; the names come back in the order the day holds them.
        /// </summary>
        private static List<string> NamesOn(PresentationScheduler scheduler, DateTime date)
        {
            return new DayInSchedule(scheduler, date).DaysScheduledPresentations.Select(sp => sp.PresentationToSchedule.Name).ToList();
        }

        [Fact]
        public void DaysListTheEntriesTheirRecurrenceRulesSelectInStartTimeOrder()
        {
            // No collaborators are passed, because these tests only use the in-memory schedule
            // list.
            var scheduler = new PresentationScheduler(null, null, null, false);
            var monday = new DateTime(2026, 1, 5);

            // Start times are minutes after midnight, so 12 * 60 is noon and 9 * 60 is 9:00; the
            // last argument is the duration in minutes. A non-recurring entry plays only on its
            // own date.
            var oneOff = new ScheduledPresentation(Presentation("OneOff"), monday, 12 * 60, 60);
            var weekdays = new ScheduledPresentation(Presentation("Weekdays"), monday, 9 * 60, 60)
            {
                Recurrence = true, RecurrencePattern = "Daily", RecurrencePatternDaily = "EveryWeekday",
                RecurrenceStartDate = monday, RecurrenceGoesForever = false, RecurrenceEndDate = monday.AddDays(9)
            };
            var weekends = new ScheduledPresentation(Presentation("Weekends"), monday, 10 * 60, 60)
            {
                Recurrence = true, RecurrencePattern = "Daily", RecurrencePatternDaily = "EveryWeekend",
                RecurrenceStartDate = monday, RecurrenceGoesForever = true
            };
            // Weekly on Monday (bit 1) and Wednesday (bit 3).
            var mondayWednesday = new ScheduledPresentation(Presentation("MonWed"), monday, 8 * 60, 30)
            {
                Recurrence = true, RecurrencePattern = "Weekly", RecurrencePatternDaysOfWeek = 2 + 8,
                RecurrenceStartDate = monday.AddDays(1), RecurrenceGoesForever = true
            };
            // AllDayEveryDay makes the entry appear on every date checked below without any
            // recurrence settings; its 23:00 start puts it last in each day's list.
            var allDay = new ScheduledPresentation(Presentation("AllDay"), monday, 23 * 60, 30) { AllDayEveryDay = true };
            foreach (var sp in new[] { oneOff, weekdays, weekends, mondayWednesday, allDay })
            {
                scheduler.AllScheduledPresentations.Add(sp);
            }

            // Monday: the weekly entry starts the next day; entries come sorted by start time.
            Assert.Equal(new[] { "Weekdays", "OneOff", "AllDay" }, NamesOn(scheduler, monday));
            // Two days on is Wednesday: the weekly entry at 8:00 now comes before the weekday one
            // at 9:00, and the one-off entry is gone.
            Assert.Equal(new[] { "MonWed", "Weekdays", "AllDay" }, NamesOn(scheduler, monday.AddDays(2)));
            // Days five and six are the weekend: the weekday entry drops out and the unending
            // weekend entry at 10:00 plays.
            Assert.Equal(new[] { "Weekends", "AllDay" }, NamesOn(scheduler, monday.AddDays(5)));
            Assert.Equal(new[] { "Weekends", "AllDay" }, NamesOn(scheduler, monday.AddDays(6)));
            // The next Monday and Wednesday: the weekly entry now plays; the weekday one ends after Wednesday.
            Assert.Equal(new[] { "MonWed", "Weekdays", "AllDay" }, NamesOn(scheduler, monday.AddDays(7)));
            // Day ten is Thursday: the weekday recurrence ended on day nine and Thursday's bit is
            // not set in the weekly mask, so only the all-day entry is left.
            Assert.Equal(new[] { "AllDay" }, NamesOn(scheduler, monday.AddDays(10)));
        }

        [Fact]
        public void AddAndDeleteChangeTheSharedScheduleThatOtherDaysRebuildFrom()
        {
            var scheduler = new PresentationScheduler(null, null, null, false);
            var monday = new DateTime(2026, 1, 5);
            // Two day objects for the same date share one scheduler, which shows that a day's list
            // is a snapshot taken when the day was built or last rebuilt.
            var day = new DayInSchedule(scheduler, monday);
            var sameDay = new DayInSchedule(scheduler, monday);

            var sp = new ScheduledPresentation(Presentation("A"), monday, 60, 30);
            day.AddScheduledPresentation(sp);
            Assert.Single(day.DaysScheduledPresentations);
            // Adding through one day updates the shared schedule and that day's own list, but not
            // another day object that was already built.
            Assert.Empty(sameDay.DaysScheduledPresentations);
            sameDay.RebuildSchedule();
            Assert.Single(sameDay.DaysScheduledPresentations);

            // Adding marks the scheduler modified, saving clears the flag, and deleting sets it
            // again.
            Assert.True(scheduler.ScheduleModified);
            scheduler.SaveScheduledPresentations();
            Assert.False(scheduler.ScheduleModified);

            // Deleting through the other day object removes the entry from that object's own list
            // as well as marking the schedule changed.
            sameDay.DeleteScheduledPresentation(sp);
            Assert.Empty(sameDay.DaysScheduledPresentations);
            Assert.True(scheduler.ScheduleModified);
        }

        [Fact]
        public void ScheduleFileOfTwoPresentationsNamesTheirPublishedFilesAndTimes()
        {
            var scheduler = new PresentationScheduler(null, null, null, false);
            var monday = new DateTime(2026, 1, 5);
            scheduler.AllScheduledPresentations.Add(new ScheduledPresentation(Presentation("Morning"), monday, 8 * 60, 240));
            // This entry recurs forever with no pattern set; only its Recurrence and
            // RecurrenceGoesForever flags are checked after it is read back.
            scheduler.AllScheduledPresentations.Add(new ScheduledPresentation(Presentation("Evening"), monday, 18 * 60, 120) { Recurrence = true, RecurrenceGoesForever = true });

            string folder = Path.Combine(Path.GetTempPath(), "publishtests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string path = Path.Combine(folder, "autoschedule.xml");
                // The first argument becomes the text of the group element under the autoschedule
                // root, and a true result means the file was written.
                Assert.True(scheduler.WriteAutoscheduleFile("LocalStorageGroup", scheduler.AllScheduledPresentations, path));

                var doc = new XmlDocument();
                doc.Load(path);
                Assert.Equal("autoschedule", doc.DocumentElement.Name);
                Assert.Equal("LocalStorageGroup", doc.DocumentElement["group"].InnerText);

                var read = new List<ScheduledPresentation>();
                // Each scheduledPresentation element goes to ScheduledPresentation.ReadXml in
                // document order, so the list keeps the order in which the entries were written.
                using (XmlReader reader = XmlReader.Create(path))
                {
                    while (reader.ReadToFollowing("scheduledPresentation"))
                    {
                        read.Add(ScheduledPresentation.ReadXml(reader));
                    }
                }
                Assert.Equal(2, read.Count);
                Assert.Equal("Morning.bpf", read[0].PresentationToSchedule.FileName);
                // A start of 8 * 60 minutes on the event date reads back as 08:00 that day, and
                // the duration stays in minutes.
                Assert.Equal(monday.AddHours(8), read[0].EventDateTime);
                Assert.Equal(240, read[0].Duration);
                Assert.Equal("Evening.bpf", read[1].PresentationToSchedule.FileName);
                Assert.True(read[1].Recurrence && read[1].RecurrenceGoesForever);

                // An unwritable path is reported, not thrown.
                Assert.False(scheduler.WriteAutoscheduleFile("LocalStorageGroup", scheduler.AllScheduledPresentations, Path.Combine(folder, "missing", "autoschedule.xml")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PoolCopyReportsEachChunkAndACancelledCopyLeavesNoPartialFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "publishtests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Two and a half chunks of one megabyte.
                byte[] content = new byte[5 * 1024 * 1024 / 2];
                // A fixed seed gives the same bytes on every run. 5 * 1024 * 1024 / 2 is 2,621,440
                // bytes, so 1,048,576-byte chunks end at 1 MiB, then 2 MiB, then after a
                // 524,288-byte remainder.
                new Random(8).NextBytes(content);
                string source = Path.Combine(folder, "clip.mp4");
                File.WriteAllBytes(source, content);

                string destination = Path.Combine(folder, "sha1-copy");
                var reported = new List<double>();
                // On each chunk the callback gets the running byte count and the file length as
                // doubles; the total stays fixed while the count grows.
                XCopy.CopyFile(source, destination, (transferred, total) => { Assert.Equal((double)content.Length, total); reported.Add(transferred); });
                // There are three reports: two full chunks and a short last one whose count equals
                // the total.
                Assert.Equal(new double[] { 1024 * 1024, 2 * 1024 * 1024, content.Length }, reported);
                Assert.Equal(content, File.ReadAllBytes(destination));

                // Cancelled after the first chunk (as the progress window's Cancel does): the
                // partial pool file goes and the publish thread sees the cancel.
                string cancelled = Path.Combine(folder, "sha1-cancelled");
                // Calling CancelCopy from inside the progress callback stops the copy after the
                // first chunk, and CopyFile throws OperationCanceledException.
                Assert.Throws<OperationCanceledException>(() => XCopy.CopyFile(source, cancelled, (transferred, total) => XCopy.CancelCopy()));
                Assert.False(File.Exists(cancelled));

                // The next publish copies again.
                XCopy.CopyFile(source, cancelled, null);
                Assert.Equal(content, File.ReadAllBytes(cancelled));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void APresentationListsItsTickerFilesAdditionalFilesLocalSitesAndEachPluginOnce()
        {
            Sign sign = new Sign("Lobby", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "noOverscan");
            sign.AdditionalFilesToPublish.Add(Path.Combine("extra", "data.txt"));
            sign.HTMLSiteSet.AddHTMLSite(new LocalHTMLSite { Name = "menu", FilePath = Path.Combine("menu", "index.html") });
            sign.HTMLSiteSet.AddHTMLSite(new RemoteHTMLSite { Name = "news" });
            sign.ScriptPluginSet.ScriptPlugins.Add(new ScriptPlugin { Name = "clock", Path = Path.Combine("plugins", "clock.brs") });
            sign.ScriptPluginSet.ScriptPlugins.Add(new ScriptPlugin { Name = "clock2", Path = Path.Combine("plugins", "clock.brs") });
            // The widget's font file and background bitmap are the two ticker files expected in
            // the publish list.
            Widget widget = new Widget("FFFFFFFF", "FF000000", Path.Combine("fonts", "big.ttf")) { BackgroundBitmapFile = Path.Combine("art", "band.png") };
            sign.ZoneList.Add(new TickerZone("News", 0, 980, 1920, 100, "Ticker", "1", widget));

            var files = new List<PublishFile>();
            var sites = new List<HTMLPublishSite> { new HTMLPublishSite { SiteName = "menu", FilePath = Path.Combine("menu", "index.html") } };
            var scriptPlugins = new List<string>();
            // Publish appends to the lists passed in rather than returning new ones. The sites
            // list starts out holding the local menu site, as if an earlier presentation had named
            // it.
            sign.Publish(files, sites, scriptPlugins, new List<string>(), new List<string>());

            // a ticker's font file and background bitmap go with the presentation
            Assert.Equal(new[] { "big.ttf", "band.png", "data.txt" }, files.Select(f => f.FileName));
            // The additional file comes after the ticker's files and is flagged as local, with its
            // content type forced to other.
            PublishFile extra = files[2];
            Assert.True(extra.FileIsLocal && extra.ForceContentTypeOther);
            // The remote site is read by the player; a local one named by an earlier presentation is published once.
            Assert.Single(sites);
            // Both plugins point at the same script path, so that path appears only once.
            Assert.Equal(new[] { Path.Combine("plugins", "clock.brs") }, scriptPlugins);
        }

        [Fact]
        public void BoundedRecurrenceExpiresOnItsLastPlayingDayAtOrBeforeItsEnd()
        {
            var monday = new DateTime(2026, 1, 5);
            // Weekly on Monday and Wednesday, ending on a Tuesday: the Monday before.
            var weekly = new ScheduledPresentation(monday, 8 * 60, 30)
            {
                Recurrence = true, RecurrencePattern = "Weekly", RecurrencePatternDaysOfWeek = 2 + 8,
                RecurrenceGoesForever = false, RecurrenceEndDate = new DateTime(2026, 2, 3)
            };
            // Expiry is the end of the last playing day's showing, converted from local time to
            // UTC: 8:00 plus 30 minutes gives 8:30 on that Monday.
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(new DateTime(2026, 2, 2, 8, 30, 0)), weekly.CalculateExpirationDate());

            // Weekdays ending on a Sunday: the Friday before; every day: the end date itself.
            var daily = new ScheduledPresentation(monday, 22 * 60, 60)
            {
                Recurrence = true, RecurrencePattern = "Daily", RecurrencePatternDaily = "EveryWeekday",
                RecurrenceGoesForever = false, RecurrenceEndDate = new DateTime(2026, 2, 8)
            };
            // A start of 22 * 60 plus 60 minutes ends at 23:00 on the Friday before the Sunday end
            // date.
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(new DateTime(2026, 2, 6, 23, 0, 0)), daily.CalculateExpirationDate());
            daily.RecurrencePatternDaily = "EveryDay";
            // Changing only the daily pattern moves the expiry to the end date itself, since every
            // day plays.
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(new DateTime(2026, 2, 8, 23, 0, 0)), daily.CalculateExpirationDate());
        }

        [Fact]
        public async Task RemoteFileWithoutContentLengthIsNotValid()
        {
            // The server accepts ranges but its HEAD answer gives no length.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Serves one connection. It reads the request one byte at a time until the blank line
            // that ends its headers, so the answer is written only after the whole request has
            // arrived.
            Task server = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StringBuilder request = new StringBuilder();
                    int b;
                    while (!request.ToString().EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0)
                    {
                        request.Append((char)b);
                    }
                    // The answer has status 200 and Accept-Ranges but no Content-Length;
                    // Connection: close lets the client find the end of the response when the
                    // socket closes.
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nAccept-Ranges: bytes\r\nConnection: close\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                }
            });
            try
            {
                // Port 0 let the system choose a free port, and the URL uses whichever port the
                // listener got.
                string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/clip.mp4";
                // ValidateRemoteFile reports the missing length through its return value rather
                // than by throwing.
                Assert.False(RemoteFileMgr.ValidateRemoteFile(url, out string fileName, out string sha1, out int fileLength));
            }
            finally
            {
                // Stopping the listener before the await keeps the server task from waiting for a
                // connection that never comes; the await then raises any exception from the server
                // side.
                listener.Stop();
            }
            await server;
        }
    }
}
