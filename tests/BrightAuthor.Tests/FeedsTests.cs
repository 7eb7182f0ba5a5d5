/*
 * Tests for a sign's live data feeds, user variables, HTML sites, parser plug-ins, live text items
 * and ticker playlist items. Each test builds its data in memory and then either writes it out and
 * reads it back, or checks a validation, merge or removal rule. Most tests start from MakeSign,
 * which also sets the static Sign.CurrentSign. That matters because $$name$$ references in
 * parameter values, feed URLs and query strings are checked and expanded against the current
 * sign's user variables. Tests that touch disk use a fresh temporary path from a new Guid and
 * delete it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using BrightAuthor;
using DraveTec;
using Xunit;

namespace BrightAuthor.Tests
{
    public class FeedsTests
    {
        /// <summary>
        /// Builds the shared sign. It has two user variables: city, whose default is Oslo, and
        /// lang, which is shared and has an empty default. It has a Weather feed whose URL
        /// references $$city$$ and which is parsed by a plug-in, and a Menu feed described only by
        /// a tagged playlist. It also has a local site, a remote site whose query references
        /// $$lang$$, a script plug-in, and the weatherParser parser plug-in that Weather names.
        /// </summary>
        private static Sign MakeSign()
        {
            Sign sign = new Sign("Feeds", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "noOverscan");
            // This must come before the SetValue calls below, because SetValue checks each
            // $$name$$ against the current sign's variables and rejects unknown names.
            Sign.CurrentSign = sign;

            sign.UserVariableSet.UserVariables.Add("city", new UserVariable { Name = "city", DefaultValue = "Oslo" });
            // The empty default is why the remote site's UriSpec later ends in "lang=" with
            // nothing after it.
            sign.UserVariableSet.UserVariables.Add("lang", new UserVariable { Name = "lang", DefaultValue = "", Access = UserVariable.UserVariableAccess.Shared });

            BSParameterValue url = new BSParameterValue();
            // SetValue returns an empty string on success and a message otherwise, so this also
            // confirms that $$city$$ is accepted.
            Assert.Equal("", url.SetValue("http://127.0.0.1/weather/$$city$$.xml"));
            sign.LiveDataFeedSet.AddLiveDataFeed(new LiveDataFeed
            {
                Name = "Weather",
                Url = url,
                DataFeedUse = LiveDataFeed.DataFeedUsage.Text,
                ParserPluginName = "weatherParser",
                UseHeadRequest = true,
                AutoGenerateUserVariables = true,
                UserVariableAccess = UserVariable.UserVariableAccess.Shared
            });
            // Menu gets no Url. Its source is the tagged playlist, whose TagMatching value the
            // round-trip test later changes to prove that it is compared.
            sign.LiveDataFeedSet.AddLiveDataFeed(new LiveDataFeed
            {
                Name = "Menu",
                LiveALROVIKTaggedPlaylist = new LiveTaggedPlaylistFeed { Id = 7, Name = "menu", Url = "http://127.0.0.1/menu",
                    TagMatching = LiveTaggedPlaylistFeed.TagMatchingType.MatchAnyPlayerAndMediaTags },
                DataFeedUse = LiveDataFeed.DataFeedUsage.MRSSWith4K
            });

            sign.HTMLSiteSet.AddHTMLSite(new LocalHTMLSite { Name = "Local", FilePath = @"C:\site\index.html" });
            RemoteHTMLSite remote = new RemoteHTMLSite { Name = "Remote" };
            remote.Url.SetValue("http://127.0.0.1/page");
            remote.QueryString.SetValue("lang=$$lang$$");
            sign.HTMLSiteSet.AddHTMLSite(remote);

            sign.ScriptPluginSet.ScriptPlugins.Add(new ScriptPlugin { Name = "clock", Path = @"C:\plugins\clock.brs" });
            // The name matches Weather's ParserPluginName, which is what makes IncludesPlugin true
            // after reading back.
            sign.ParserPluginSet.SetParserPlugin(new ParserPlugin("weatherParser", @"C:\plugins\weather.brs") { ParseFeedFunctionName = "parseWeather" });
            return sign;
        }

        [Fact]
        public void PresentationWithFeedsVariablesAndSitesIsReadBackEqual()
        {
            Sign sign = MakeSign();
            // A new Guid per run keeps parallel or repeated runs from sharing the file, and the
            // finally block removes it even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bpf");
            try
            {
                sign.WriteToFile(path);
                BrightAuthorUtils.PresentationOpenStatus status;
                Sign read = Sign.ReadFromFile(path, out status);

                Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.NoError, status);
                // IsEqual compares the whole sign. The Copy check below shows that a copy of the
                // read sign compares equal too.
                Assert.True(read.IsEqual(sign));
                Assert.True(read.Copy().IsEqual(sign));

                LiveDataFeed weather = read.LiveDataFeedSet.GetLiveDataFeed("Weather");
                // Url.GetValue keeps the raw reference. GetUrlValue substitutes the variable's
                // default, so $$city$$ with default Oslo gives .../weather/Oslo.xml.
                Assert.Equal("http://127.0.0.1/weather/$$city$$.xml", weather.Url.GetValue());
                Assert.Equal("http://127.0.0.1/weather/Oslo.xml", weather.GetUrlValue());
                Assert.True(weather.IncludesPlugin);
                Assert.Equal("http://127.0.0.1/page?lang=", read.HTMLSiteSet.GetHTMLSite("Remote").UriSpec);

                // Only the Menu feed's tag matching is changed, so the inequality shows that
                // IsEqual reaches into the tagged playlist.
                read.LiveDataFeedSet.GetLiveDataFeed("Menu").LiveALROVIKTaggedPlaylist.TagMatching = LiveTaggedPlaylistFeed.TagMatchingType.DoNotMatchTags;
                Assert.False(read.IsEqual(sign));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ExportedUserVariablesAreImportedWithoutReplacingExistingOnes()
        {
            Sign sign = MakeSign();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                // Exports only the sign's user variable set, not the whole presentation.
                sign.UserVariableSet.WriteToFile(path);

                UserVariableSet imported = UserVariableSet.ReadFromFile(path);
                Assert.True(imported.IsEqual(sign.UserVariableSet));

                UserVariableSet target = new UserVariableSet();
                target.UserVariables.Add("city", new UserVariable { Name = "city", DefaultValue = "Bergen" });
                // Merge adds only names the target lacks and returns those names. city already
                // exists, so Bergen is kept, and lang is added with its Shared access.
                List<string> added = target.Merge(imported);

                Assert.Equal(new[] { "lang" }, added);
                Assert.Equal("Bergen", target.UserVariables["city"].DefaultValue);
                Assert.Equal(UserVariable.UserVariableAccess.Shared, target.UserVariables["lang"].Access);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ImportOfAFileWithoutUserVariablesFails()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                // The root element is not a user variable set, so ReadFromFile is expected to
                // throw XmlException rather than return an empty set.
                File.WriteAllText(path, "<other/>");
                Assert.Throws<System.Xml.XmlException>(() => UserVariableSet.ReadFromFile(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ParameterValueNamesOnlyExistingUserVariables()
        {
            // The sign is built only for its side effect of setting Sign.CurrentSign, so that
            // $$city$$ names a known variable.
            MakeSign();
            BSParameterValue value = new BSParameterValue();
            Assert.Equal("", value.SetValue("$$city$$"));
            // The whole value is the single reference $$city$$, which counts as variable-only.
            Assert.True(value.IsVariableOnlyParameter());

            string text;
            // A value holding a reference is not text-only.
            Assert.False(value.IsTextOnlyParameter(out text));
            // nowhere is not a user variable, so SetValue returns a message and the value keeps
            // its previous content, as the next line shows.
            Assert.NotEqual("", value.SetValue("a $$nowhere$$ b"));
            Assert.Equal("$$city$$", value.GetValue());

            // SetTextValue stores the text literally, so the same characters now count as plain
            // text rather than a reference.
            value.SetTextValue("$$city$$");
            Assert.True(value.IsTextOnlyParameter(out text));
            Assert.Equal("$$city$$", text);
        }

        [Fact]
        public void UserVariableReadByAFeedOrSiteIsNotRemoved()
        {
            Sign sign = MakeSign();
            sign.UserVariableSet.UserVariables.Add("spare", new UserVariable { Name = "spare" });

            // Removal returns false while a feed or site still references the name: city is used
            // by Weather's URL and lang by Remote's query string.
            Assert.False(sign.RemoveUserVariable("city"));
            Assert.False(sign.RemoveUserVariable("lang"));
            // spare is referenced nowhere, so it can be removed.
            Assert.True(sign.RemoveUserVariable("spare"));

            // Once Weather is gone nothing references city, so the second attempt succeeds and the
            // key disappears.
            Assert.True(sign.RemoveLiveDataFeed("Weather"));
            Assert.Null(sign.LiveDataFeedSet.GetLiveDataFeed("Weather"));
            Assert.True(sign.RemoveUserVariable("city"));
            Assert.False(sign.UserVariableSet.UserVariables.ContainsKey("city"));
        }

        [Fact]
        public void MovedFeedParsersAndLocalSiteAreRelinkedOnOpen()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                Sign sign = new Sign("Feeds", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "noOverscan");
                Sign.CurrentSign = sign;
                // The directory "gone" is never created, so every path under it is a broken link.
                string gone = Path.Combine(dir, "gone", "parser.brs");
                // News has both a parser plug-in path and a UV plug-in path, each with a function
                // name.
                sign.LiveDataFeedSet.AddLiveDataFeed(new LiveDataFeed { Name = "News", PluginFilePath = gone, ParserFunctionName = "parse",
                    UVPluginFilePath = gone, UVParserFunctionName = "parseUV" });
                // Bare has a plug-in path but no parser function. The assertions after reading
                // show that its path is left unchanged.
                sign.LiveDataFeedSet.AddLiveDataFeed(new LiveDataFeed { Name = "Bare", PluginFilePath = gone });
                sign.HTMLSiteSet.AddHTMLSite(new LocalHTMLSite { Name = "Local", FilePath = Path.Combine(dir, "gone", "index.html") });

                List<object> links = new List<object>();
                sign.FindBrokenMediaLinks(links);
                // Three links are reported. After the fix-up, News's two plug-in paths and the
                // local site are moved, while Bare keeps the original path.
                Assert.Equal(3, links.Count);
                foreach (IBrokenLinkFixer link in links)
                {
                    // Each link is repointed to the same file name directly under dir, for example
                    // dir\gone\parser.brs becomes dir\parser.brs.
                    link.ItemFilePath = Path.Combine(dir, Path.GetFileName(link.ItemFilePath));
                }

                string path = Path.Combine(dir, "Feeds.bpf");
                sign.WriteToFile(path);
                PresentationOpenResult result = new PresentationOpenResult();
                // The file is opened through ReadBSPFile, and the assertions below check the paths
                // it yields.
                Sign read = BrightAuthorUtils.ReadBSPFile(path, ref result);

                LiveDataFeed news = read.LiveDataFeedSet.GetLiveDataFeed("News");
                Assert.Equal(Path.Combine(dir, "parser.brs"), news.PluginFilePath);
                Assert.Equal(Path.Combine(dir, "parser.brs"), news.UVPluginFilePath);
                Assert.Equal(gone, read.LiveDataFeedSet.GetLiveDataFeed("Bare").PluginFilePath);
                Assert.Equal(Path.Combine(dir, "index.html"), ((LocalHTMLSite)read.HTMLSiteSet.GetHTMLSite("Local")).FilePath);
            }
            finally
            {
                // Sign.CurrentSign is cleared here so that a later test does not resolve variables
                // against this sign.
                Sign.CurrentSign = null;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void NewFeedNeedsANameNoFeedHas()
        {
            Dictionary<string, string> existing = new Dictionary<string, string> { { "Weather", "Weather" } };
            // NameValid returns an empty string for an acceptable name and a message otherwise.
            Assert.Equal("", LiveDataFeed.NameValid("News", existing));
            // A name made only of spaces is refused, as is any key already in the dictionary.
            Assert.NotEqual("", LiveDataFeed.NameValid("  ", existing));
            Assert.NotEqual("", LiveDataFeed.NameValid("Weather", existing));
        }

        [Fact]
        public void ParserPluginIsRefusedForATakenNameOrParserFunction()
        {
            ParserPluginSet set = new ParserPluginSet();
            set.SetParserPlugin(new ParserPlugin("weather", @"C:\p\weather.brs") { ParseFeedFunctionName = "parseWeather" });

            // This differs from the stored "weather" only in case and is still refused, so names
            // are compared case-insensitively.
            Assert.NotEqual("", set.ParserPluginIsValid(new ParserPlugin("Weather", @"C:\p\w2.brs") { ParseFeedFunctionName = "other" }, true));
            // A plug-in with no parse-feed function name is refused.
            Assert.NotEqual("", set.ParserPluginIsValid(new ParserPlugin("news", @"C:\p\news.brs"), true));
            // A function name that matches an existing one except for case is refused too.
            Assert.NotEqual("", set.ParserPluginIsValid(new ParserPlugin("news", @"C:\p\news.brs") { ParseFeedFunctionName = "PARSEWEATHER" }, true));
            Assert.Equal("", set.ParserPluginIsValid(new ParserPlugin("news", @"C:\p\news.brs") { ParseFeedFunctionName = "parseNews" }, true));

            // When an existing plug-in is edited (isNew false), it is not checked against itself,
            // so keeping its own name and function is accepted.
            ParserPlugin edited = set.GetParserPlugin("weather").Clone();
            edited.Path = @"C:\p\weather2.brs";
            Assert.Equal("", set.ParserPluginIsValid(edited, false));
        }

        [Fact]
        public void StoredFeedsFollowARenamedParserPlugin()
        {
            Sign sign = MakeSign();
            // Menu now refers to weatherParser as its UV parser, so the rename has to reach two
            // different properties.
            sign.LiveDataFeedSet.GetLiveDataFeed("Menu").UVParserPluginName = "weatherParser";
            // as the feed dialog leaves a renamed plug-in: under its new name, knowing the feeds' name
            ParserPlugin renamed = new ParserPlugin("forecast", @"C:\plugins\forecast.brs") { OriginalName = "weatherParser" };
            sign.ParserPluginSet.RemoveParserPlugin("weatherParser");
            sign.ParserPluginSet.SetParserPlugin(renamed);

            // Cloning the feed set is where the feeds pick up the rename. Both names become
            // forecast, and the plug-in's OriginalName is left equal to its new name.
            sign.LiveDataFeedSet = sign.LiveDataFeedSet.Clone();
            Assert.Equal("forecast", sign.LiveDataFeedSet.GetLiveDataFeed("Weather").ParserPluginName);
            Assert.Equal("forecast", sign.LiveDataFeedSet.GetLiveDataFeed("Menu").UVParserPluginName);
            Assert.Equal("forecast", renamed.OriginalName);
        }

        /// <summary>
        /// Parses a single element from a string. MoveToContent places the reader on the root
        /// element that ReadXml expects.
        /// </summary>
        private static TextItemIndexedLiveTextDataEntry ReadIndexedEntry(string xml)
        {
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                return TextItemIndexedLiveTextDataEntry.ReadXml(reader);
            }
        }

        [Fact]
        public void LiveTextEntryOfAnOlderFileBringsItsUrlAsAFeedOnce()
        {
            Sign sign = MakeSign();
            // This is the older layout, which carries a URL in LiveTextDataUrl instead of a feed
            // name.
            string xml = "<textItemIndexedLiveTextDataEntry><LiveTextDataUrl>http://127.0.0.1/news.xml</LiveTextDataUrl><Index>2</Index></textItemIndexedLiveTextDataEntry>";

            TextItemIndexedLiveTextDataEntry entry = ReadIndexedEntry(xml);
            // The same XML is read a second time so that the feed count below can show that no
            // second feed is created.
            ReadIndexedEntry(xml);

            // The created feed takes the URL itself as its name.
            Assert.Equal("http://127.0.0.1/news.xml", entry.LiveDataFeedName);
            // The two feeds from MakeSign plus one created on the first read give three. The
            // second read reuses the feed that has that name.
            Assert.Equal(3, sign.LiveDataFeedSet.LiveDataFeeds.Count);
            Assert.Equal(LiveDataFeed.DataFeedUsage.Text, sign.LiveDataFeedSet.GetLiveDataFeed(entry.LiveDataFeedName).DataFeedUse);
            Assert.Equal("http://127.0.0.1/news.xml", entry.GetLiveTextDataUrlValue());

            StringWriter text = new StringWriter();
            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(text))
            {
                entry.WriteToXml(writer, false);
            }
            Assert.True(ReadIndexedEntry(text.ToString()).IsEqual(entry));

            text = new StringWriter();
            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(text))
            {
                entry.WriteToXml(writer, true);
            }
            // A published write changes the index, so 2 read in comes back as "1".
            Assert.Equal("1", ReadIndexedEntry(text.ToString()).Index);
        }

        /// <summary>
        /// Writes the item with the given publish flag and parses it back, so a test can compare
        /// the editor and published forms.
        /// </summary>
        private static TextItem WriteAndReadTextItem(TextItem textItem, bool publish)
        {
            StringWriter text = new StringWriter();
            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(text))
            {
                textItem.WriteToXml(writer, publish);
            }
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                return TextItem.ReadXml(reader);
            }
        }

        [Fact]
        public void LiveTextItemIsReadBackWithItsFeedAndLook()
        {
            MakeSign();
            Widget widget = new Widget("FFFFFFFF", "FF000080", @"C:\fonts\Big.ttf") { FontSize = 24 };
            TextItem textItem = new TextItem
            {
                X = 10, Y = 20, Width = 300, Height = 40,
                TextItemSpec = new TextItemTitledLiveTextDataEntry { LiveDataFeedName = "Weather", Title = "Today" },
                TextWidget = new TextWidget("2", "5", "90", "center", "3"),
                Widget = widget,
                BackgroundColorSpecified = true
            };

            // An unpublished write keeps everything, so the read item compares equal.
            TextItem read = WriteAndReadTextItem(textItem, false);
            Assert.True(read.IsEqual(textItem));
            // The entry names the Weather feed, and its URL resolves through city's default to
            // .../Oslo.xml.
            Assert.Equal("http://127.0.0.1/weather/Oslo.xml", ((TextItemLiveTextDataEntry)read.TextItemSpec).GetLiveTextDataUrlValue());

            // Publishing keeps only the font's file name: C:\fonts\Big.ttf becomes Big.ttf.
            Assert.Equal("Big.ttf", WriteAndReadTextItem(textItem, true).Widget.Font);
            // Because the font path is shortened, the published copy no longer equals the
            // original.
            Assert.False(WriteAndReadTextItem(textItem, true).IsEqual(textItem));
        }

        [Fact]
        public void TemplateTextItemsRefuseAUsageTheirFeedCannotHave()
        {
            LiveDataFeed weather = new LiveDataFeed { Name = "Weather" };
            TitledLiveTextDataEntryTemplateItem entry = new TitledLiveTextDataEntryTemplateItem { LiveDataFeedName = "Weather" };
            SimpleRSSTextTemplateItem ticker = new SimpleRSSTextTemplateItem { RSSLiveDataFeedNames = new List<string> { "Weather" } };

            // A titled entry accepts Text usage but not Content usage.
            Assert.True(entry.DataFeedDataUsageLegal(weather, LiveDataFeed.DataFeedUsage.Text));
            Assert.False(entry.DataFeedDataUsageLegal(weather, LiveDataFeed.DataFeedUsage.Content));
            // An RSS ticker accepts RSS usage but not Content usage.
            Assert.True(ticker.DataFeedDataUsageLegal(weather, LiveDataFeed.DataFeedUsage.RSS));
            Assert.False(ticker.DataFeedDataUsageLegal(weather, LiveDataFeed.DataFeedUsage.Content));
        }

        [Fact]
        public void DataFeedFileThatIsNoXmlIsLeftFreeToWrite()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                File.WriteAllText(path, "not a feed");
                // Content that is not XML makes ReadXML return null instead of throwing.
                Assert.Null(DataFeed.ReadXML(path));
                // The same path is overwritten straight after the failed read. The RSS channel
                // title then becomes the feed's Name.
                File.WriteAllText(path, "<rss version=\"2.0\"><channel><title>News</title></channel></rss>");
                Assert.Equal("News", DataFeed.ReadXML(path).Name);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TwitterSignInGivesAnAccessTokenForTheItem()
        {
            // TwitterAuth's address is this assembly's App.config setting (see TestRunSettings.cs).
            TwitterAuth auth = new TwitterAuth();
            // The sign-in service listens on the port of the authorization URL, so it follows
            // whatever address TwitterAuth is configured with.
            using (var service = new TwitterSignInStandIn.SignInService(new Uri(auth.GetAuthorizationUrl(null, false)).Port))
            {
                service.Start();
                // As TwitterDlg: the request token, then TwitterAuthentication's browser, whose
                // authorize page sends it on to the callback that is parsed, then the access token.
                Assert.True(auth.GetRequestToken());
                // The request token is kept so that the access token can be shown to replace it.
                string requestToken = auth.AuthToken;
                // Fetches the authorization page that a browser would show for the account
                // "signage".
                string page = new WebClient().DownloadString(auth.GetAuthorizationUrl("signage", true));
                // Takes the text after url= up to the next double quote. HtmlDecode undoes entity
                // escaping such as &amp; before the text is parsed as a Uri.
                Uri callback = new Uri(WebUtility.HtmlDecode(Regex.Match(page, "url=([^\"]*)").Groups[1].Value));
                Assert.Equal("http://localhost/TwitterAuth", callback.GetLeftPart(UriPartial.Path));
                // Only the callback's query string is passed on, and parsing it has to succeed
                // before an access token can be requested.
                Assert.True(auth.ParseAuthorizationParameters(callback.Query));

                Assert.True(auth.GetAccessToken());
                // TwitterDlg gives the item AuthToken and keeps the secret (encrypted) beside it.
                Assert.NotEqual(requestToken, auth.AuthToken);
                Assert.NotEmpty(auth.AuthTokenSecret);
            }
        }

        /// <summary>
        /// Generic round trip for playlist items. It writes with the publish flag and two null
        /// arguments, then hands the positioned reader to the given ReadXml.
        /// </summary>
        private static T WriteAndReadItem<T>(PlaylistItem item, bool publish, Func<System.Xml.XmlReader, T> read)
        {
            StringWriter text = new StringWriter();
            using (System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(text))
            {
                item.WriteToXml(writer, publish, null, null);
            }
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                return read(reader);
            }
        }

        [WpfFact] // playlist items name WPF types, so they load only where WPF is
        public void TwitterTickerItemIsReadBackWithItsAccountAndLimits()
        {
            TwitterPlaylistItem item = new TwitterPlaylistItem("signage", "token", "secrets", "600", true, "5");

            TwitterPlaylistItem read = WriteAndReadItem(item, false, TwitterPlaylistItem.ReadXml);
            Assert.True(read.IsEqual(item));
            // The account passed first to the constructor comes back as FileName.
            Assert.Equal("signage", read.FileName);

            // Changing only the number of tweets to show breaks equality, so that limit is
            // compared.
            read.NumberOfTweetsToShow = "6";
            Assert.False(read.IsEqual(item));
        }

        [WpfFact] // playlist items name WPF types, so they load only where WPF is
        public void TextFileTickerItemKeepsItsPathOutOfThePublishedFile()
        {
            TextPlaylistItem item = new TextPlaylistItem("news.txt", @"C:\media\news.txt");

            TextPlaylistItem read = WriteAndReadItem(item, false, TextPlaylistItem.ReadXml);
            Assert.True(read.IsEqual(item));
            // A published write leaves the local file path out, so it reads back as null.
            Assert.Null(WriteAndReadItem(item, true, TextPlaylistItem.ReadXml).FilePath);

            List<PublishFile> publishFiles = new List<PublishFile>();
            // Publish still lists the file with its full path, exactly once, so it can be sent
            // with the presentation.
            item.Publish(publishFiles);
            Assert.Equal(@"C:\media\news.txt", Assert.Single(publishFiles).FilePath);
        }
    }
}
