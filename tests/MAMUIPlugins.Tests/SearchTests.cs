/*
 * Drives the combined search and asset-list view through its private controls, reached by
 * reflection, on the UI thread that SharedServicesHost provides. The tests check which asset names
 * land in the list after text, criterion, date, paged and saved searches. A second class checks
 * how ExtendedSearchCriteria turns date specifications and an asset name into server filters. Each
 * SearchTests instance starts the shared services against StandInServer.Address in its constructor
 * and stops them in Dispose, so a test that points them at another server must restore that
 * address before it ends. Joined builds one window per use, and Pump keeps the message loop
 * running while the test waits for asynchronous results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.AssetList;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.Search;
using Minerex.MediaFrame.MAMUIPlugins.SearchAndAssetList;
using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.NewsBrowse.SettingsManager.Proxy;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The search joined to the asset list by SearchAndAssetListView, in a shown
    /// window on the run's one UI thread, against the stand-in server: the view is driven as a user
    /// would, the results read from the asset list.
    /// </summary>
    [Collection("StandInServer")]
    public class SearchTests : IClassFixture<SharedServicesHost>, IDisposable
    {
        public SearchTests()
        {
            SharedServicesHost.Start(StandInServer.Address);
        }

        public void Dispose()
        {
            SharedServicesHost.Stop();
        }

        private static bool Pump(Func<bool> condition, int seconds = 15)
        {
            // Runs the message loop while it polls, because the search reports back through UI
            // events that only fire during DoEvents. There are 20 polls a second, so the default
            // of 15 seconds is at most 300 polls of 50 ms each.
            for (int i = 0; i < seconds * 20 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Checks once more after the loop, so a condition met during the last sleep still
            // counts.
            return condition();
        }

        private static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name. A wrong name makes GetField return null and
            // the call throw, so renamed fields in the view fail the test loudly.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>SearchAndAssetListView initialized in a window, with its search view at hand.</summary>
        private sealed class Joined : IDisposable
        {
            public readonly Form Form = new Form();
            public readonly SearchAndAssetListView View = new SearchAndAssetListView();
            public readonly SearchControl Search;
            public readonly SearchView SearchView;
            public readonly AssetListView List;
            /// <summary>
            /// Has one entry per result page, negative for the first page of a search and positive
            /// for later ones, so a test can tell a page that clears the list from a page that adds
            /// to it.
            /// </summary>
            public readonly List<int> Pages = new List<int>();
            private bool m_ended;

            public Joined()
            {
                Search = Field<SearchControl>(View, "m_search");
                List = Field<AssetListView>(View, "m_assetList");
                SearchView = Field<SearchView>(Search, "searchView1");
                // Set before any search starts, so Run can wait for this flag.
                Search.EndSearch += physical => m_ended = true;
                Search.PhysicalAssetQueryResult += (results, first) => Pages.Add(first ? -results.Length : results.Length);
                View.Dock = DockStyle.Fill;
                Form.Size = new System.Drawing.Size(1000, 700);
                Form.Controls.Add(View);
                Form.Show();
                // Initialize runs only after the view is shown in the form, so the controls exist
                // while it runs.
                Assert.Equal(Minerex.MediaFrame.MAMUIPlugins.SearchAndAssetList.Initialize_Result.Success, View.Initialize());
                // The providers come last in the search's initialization.
                Assert.True(Pump(() => SearchView.GetCurrentPhysicalAssetProviders().Length > 0));
            }

            public T Get<T>(string name)
            {
                return Field<T>(SearchView, name);
            }

            public void Click(string button)
            {
                Get<Button>(button).PerformClick();
            }

            /// <summary>Types the text and clicks Search; waits for the search's end.</summary>
            public void Run(string text, int seconds = 15)
            {
                Get<TextBox>("m_textTerms").Text = text;
                m_ended = false;
                Click("m_buttonSearch");
                Assert.True(Pump(() => m_ended, seconds));
                Application.DoEvents();
            }

            public string[] Names(string listKey)
            {
                // Sorted by name, so the assertions do not depend on the order in which the server
                // returned the assets.
                return List.GetList(listKey).Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray();
            }

            /// <summary>Opens the advanced criteria and adds one on the field shown as fieldText.</summary>
            public void AddCriterion(string fieldText, string condition, Action setValue)
            {
                // The advanced toggle is a plain Control, which has no PerformClick. Its protected
                // OnClick is therefore invoked by reflection, and only when the criteria table is
                // hidden, since a second click would hide it again.
                if (!Get<TableLayoutPanel>("m_tableAdvanced").Visible)
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Control>("m_buttonAdvanced"), new object[] { EventArgs.Empty });
                ComboBox field = Get<ComboBox>("m_comboField");
                // The field is picked by the end of its display text, so a prefix before the field
                // name does not matter.
                field.SelectedItem = field.Items.Cast<object>().First(f => f.ToString().EndsWith(fieldText));
                ComboBox op = Get<ComboBox>("m_comboOperator");
                op.SelectedItem = op.Items.Cast<object>().First(o => o.ToString() == condition);
                // The value is set only after the field and operator are chosen, since the value
                // control depends on the field.
                setValue();
                Click("m_buttonAddFilter");
            }

            public void Dispose()
            {
                // Cleanup runs before the form is disposed, so the view releases its own resources
                // while its controls still exist.
                View.Cleanup();
                Form.Dispose();
            }
        }

        [Fact]
        public void ATextSearchFillsTheSearchListWithTheMatchingAssets()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (Joined joined = new Joined())
                {
                    joined.Run("flood");
                    // Only these two assets match "flood", and a logical search becomes the
                    // current list.
                    Assert.Equal(new[] { "Flood in the valley", "Interview with the mayor" }, joined.Names("logicalSearch"));
                    Assert.Equal("logicalSearch", joined.List.CurrentList);
                }
            });
        }

        [Fact]
        public void AnAdvancedCriterionOnAMetadataFieldNarrowsTheSearch()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (Joined joined = new Joined())
                {
                    joined.AddCriterion("Reporter", "equal to", () => joined.Get<TextBox>("m_textValue").Text = "Jonas Lind");
                    // The added criterion shows up as the only entry in the filter list.
                    Assert.Equal(1, joined.Get<ListBox>("m_listFilters").Items.Count);
                    joined.Get<ListBox>("m_listFilters").SelectedIndex = 0;
                    // Saving the selected filter as a favorite writes the SAVED_FILTERS setting,
                    // which the next line checks.
                    joined.Click("m_buttonAddFavorite");
                    Assert.NotNull(SettingsService.GetInstance().GetSetting(SearchControl.SAVED_FILTERS, false));
                    // An empty text with the criterion still active lists every asset whose
                    // Reporter matches.
                    joined.Run("");
                    Assert.Equal(new[] { "Council votes on the new bridge", "Fire chief on the market fire" }, joined.Names("logicalSearch"));
                    // The text and the criterion combine, so "fire" narrows the two reporter
                    // matches to one.
                    joined.Run("fire");
                    Assert.Equal(new[] { "Fire chief on the market fire" }, joined.Names("logicalSearch"));
                }
            });
        }

        [Fact]
        public void ADateSpecificationFindsTheAssetsOfTheRelativeRangeOrOfTheDay()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (Joined joined = new Joined())
                {
                    DateTimeSpecification past = new DateTimeSpecification();
                    past.Type = DateTimeSpecificationType.PastRelativeRange;
                    // The amount is the number of whole days from a fixed start to now, so the
                    // relative range always reaches back to the same day however late the test
                    // runs.
                    past.RelativeTimeAmount = (int)(DateTime.Now - new DateTime(2025, 1, 1)).TotalDays;
                    past.RelativeTimeUnits = DateTimeUnits.Day;
                    DateSpecifierControl date = joined.Get<DateSpecifierControl>("m_dateValue");
                    joined.AddCriterion("Created", "equal to", () => date.Value = past);
                    joined.Run("");
                    Assert.Equal(new[] { "Budget day", "Election night" }, joined.Names("logicalSearch"));

                    joined.Get<ListBox>("m_listFilters").SelectedIndex = 0;
                    // The first criterion is removed before the second is added; otherwise both
                    // ranges would apply together.
                    joined.Click("m_buttonRemoveFilter");
                    // A specific-day specification with "equal to" matches the whole of that day.
                    joined.AddCriterion("Created", "equal to", () => date.Value = new DateTimeSpecification(new DateTime(2024, 6, 21)));
                    joined.Run("");
                    Assert.Equal(new[] { "Fire at the old market", "Fire chief on the market fire" }, joined.Names("logicalSearch"));
                }
            });
        }

        /// <summary>
        /// A device holding more matches than one page (100): a second stand-in server on a copy
        /// of the data with 120 more assets in one folder. The list takes its time over them.
        /// </summary>
        [Fact]
        public void MoreResultsArePagedIntoThePhysicalSearchList()
        {
            // A fresh temporary folder per run, so parallel or leftover runs never share data.
            string data = Path.Combine(Path.GetTempPath(), "search-paging-" + Guid.NewGuid());
            // Walks up from the test assembly to the server build output. It picks the
            // configuration folder by the name of the folder two levels above the assembly file,
            // and the framework folder named in the path.
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandInServer).Assembly.CodeBase).LocalPath),
                "../../../../../stubs/MediaFrameServer/bin", Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(StandInServer).Assembly.CodeBase).LocalPath))), "net48"));
            Directory.CreateDirectory(data);
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(exe, "data/mediaframe.xml"));
            XmlElement folder = doc.CreateElement("Folder");
            folder.SetAttribute("name", "wires");
            for (int i = 1; i <= 120; i++)
            {
                XmlElement asset = doc.CreateElement("Asset");
                asset.SetAttribute("name", "Wire" + i.ToString("000"));
                asset.SetAttribute("type", "video/news.masterclip");
                asset.SetAttribute("urn", "20000000-0000-4000-8000-" + i.ToString("000000000000"));
                asset.SetAttribute("frames", "250");
                asset.SetAttribute("start", "10:00:00:00");
                asset.SetAttribute("created", "2024-02-01T08:00:00");
                folder.AppendChild(asset);
            }
            // The 120 new assets go into one folder of the MEDIA1 device. With the names Wire001
            // to Wire120, only these assets match "Wire".
            doc.SelectSingleNode("/MediaFrame/Device[@name='MEDIA1']").AppendChild(folder);
            doc.Save(Path.Combine(data, "mediaframe.xml"));
            Directory.CreateDirectory(Path.Combine(data, "proxy"));

            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // that the server process can bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Process server = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(exe, "MediaFrameServer.exe") + "\" " + port + " \"" + data + "\"") };
            server.StartInfo.UseShellExecute = false;
            server.StartInfo.RedirectStandardOutput = true;
            ManualResetEvent ready = new ManualResetEvent(false);
            // Readiness is known only from the server's output: the event is set when a line
            // contains "listening".
            server.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) ready.Set(); };
            server.Start();
            server.BeginOutputReadLine();
            // The shared services are stopped before they are pointed at the second server. The
            // finally block stops them again and restarts them on the usual address, so the next
            // test and Dispose find them as the constructor left them.
            SharedServicesHost.Stop();
            try
            {
                Assert.True(ready.WaitOne(60000));
                SharedServicesHost.Start("localhost:" + port);
                SharedServicesHost.OnUiThread(() =>
                {
                    using (Joined joined = new Joined())
                    {
                        ComboBox provider = joined.Get<ComboBox>("m_comboProvider");
                        provider.SelectedItem = provider.Items.Cast<object>().First(p => p.ToString() == "MEDIA1");
                        // The result limit is raised above 120, so the paging, not the limit,
                        // decides how many results arrive.
                        joined.Get<NumericUpDown>("m_numericMaxResults").Value = 1000;
                        joined.Run("Wire", 60);
                        // The first page clears the list, the next one is added to it.
                        Assert.Equal(new[] { -100, 20 }, joined.Pages);
                        Assert.Equal(120, joined.Names("physicalSearch").Length);
                        Assert.Equal("Wire001", joined.Names("physicalSearch")[0]);
                        Assert.Equal("physicalSearch", joined.List.CurrentList);
                    }
                });
            }
            finally
            {
                SharedServicesHost.Stop();
                server.Kill();
                server.WaitForExit();
                // The server is killed and waited for before its data folder is deleted, so no
                // open files block the delete.
                Directory.Delete(data, true);
                SharedServicesHost.Start(StandInServer.Address);
            }
        }

        [Fact]
        public void ASavedSearchIsStoredPickedAgainAndDeleted()
        {
            // The key is the settings prefix for saved searches followed by the name typed into
            // the combo box.
            const string Key = "SearchView:SavedSearch:Bridge stories";
            SettingsManagerWebInterface server = new SettingsManagerWebInterface(StandInServer.Address);
            Func<bool> stored = () =>
            {
                Setting user = null;
                // Reads the user settings directly from the server, not from the in-process
                // SettingsService, so the check shows what was actually stored remotely.
                server.RetrieveUserSettings(ref user);
                return user.GetValue(Key) != null;
            };
            SharedServicesHost.OnUiThread(() =>
            {
                using (Joined joined = new Joined())
                {
                    // The built-in searches are listed first.
                    Assert.Equal(new[] { "Created today", "Created in the past week" }, joined.SearchView.GetSavedSearchCriteria(false).Select(s => s.SavedSearchName));
                    // The search is run before saving, so the saved criteria hold the text
                    // "bridge".
                    joined.Run("bridge");
                    joined.Get<ComboBox>("m_comboSaved").Text = "Bridge stories";
                    joined.Click("m_buttonSave");
                    Assert.True(Pump(stored));
                }
                // A second, new view must load the saved search from settings, not from the first
                // view's memory.
                using (Joined joined = new Joined())
                {
                    ComboBox saved = joined.Get<ComboBox>("m_comboSaved");
                    saved.SelectedItem = saved.Items.Cast<SavedSearchCriteriaDisplayHelper>().Single(s => s.SavedSearchName == "Bridge stories");
                    // Setting SelectedItem in code does not raise SelectionChangeCommitted, which
                    // WinForms raises only for a user's choice, so the handler is invoked by
                    // reflection to load the saved criteria.
                    joined.SearchView.GetType().GetMethod("m_comboSaved_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(joined.SearchView, new object[] { saved, EventArgs.Empty });
                    Assert.Equal("bridge", joined.Get<TextBox>("m_textTerms").Text);
                    joined.Run("bridge");
                    Assert.Equal(new[] { "Budget day", "Council votes on the new bridge", "Interview with the mayor" }, joined.Names("logicalSearch"));

                    joined.Click("m_buttonDelete");
                    Assert.DoesNotContain(saved.Items.Cast<object>(), s => s.ToString() == "Bridge stories");
                    // Deletion reaches the server asynchronously, so the test polls until the key
                    // is gone. It then checks that the local settings cache has dropped the key
                    // too.
                    Assert.True(Pump(() => !stored()));
                    Assert.Null(SettingsService.GetInstance().GetSetting(Key, false));
                }
            });
        }

        [Fact]
        public void AnEmptySearchListsTheAssetsUpToTheResultLimit()
        {
            SharedServicesHost.OnUiThread(() =>
            {
                using (Joined joined = new Joined())
                {
                    joined.Run("");
                    // The expected count comes straight from the metadata service with empty
                    // criteria on the whole domain. Requiring more than 10 keeps the comparison
                    // from passing on a trivially small list.
                    int all = new MetadataWebInterface(StandInServer.Address).FindAssets(new SearchCriteria(), URI.CreateDomainUri("NEWSROOM")).Length;
                    Assert.True(all > 10);
                    Assert.Equal(all, joined.Names("logicalSearch").Length);
                }
            });
        }
    }

    /// <summary>
    /// How ExtendedSearchCriteria resolves date specifications into the filters sent to a server.
    /// </summary>
    public class ExtendedSearchCriteriaTests
    {
        private static SearchFilter[] Resolve(SearchFilter.ComparisonOperator op, DateTimeSpecification spec)
        {
            SearchCriteria sc = new SearchCriteria();
            sc.AddFilter(new SearchFilter(MediaFrameTable.Metadata, "metadataCreated", op, spec, SearchFilter.SearchFilterType.Metadata));
            // The provider type and empty asset name are fixed, so only the one metadataCreated
            // filter is resolved and no name filter is added.
            return new ExtendedSearchCriteria(sc, QueryProviderType.LocalDatabase, null, null, string.Empty).GetResolvedSearchCriteria().Filters;
        }

        private static DateTimeSpecification Spec(DateTimeSpecificationType type, int amount, DateTimeUnits units)
        {
            // The base time has a time of day, so the tests can see that a specific date resolves
            // to midnight.
            DateTimeSpecification spec = new DateTimeSpecification(new DateTime(2024, 6, 21, 15, 30, 0));
            spec.Type = type;
            spec.RelativeTimeAmount = amount;
            spec.RelativeTimeUnits = units;
            return spec;
        }

        private static void AssertBound(SearchFilter filter, SearchFilter.ComparisonOperator op, DateTime value)
        {
            Assert.Equal(op, filter.Operand);
            // Relative ranges are resolved against the clock at call time, so the bound only has
            // to lie within 60 seconds of the expected time.
            Assert.True(Math.Abs(((DateTime)filter.ComparisonValue - value).TotalSeconds) < 60, filter.ComparisonValue + " is not " + value);
        }

        [Fact]
        public void EqualToADayIsThatDayFromMidnightToMidnight()
        {
            // A default specification means today: "equal to" becomes two filters, from midnight
            // inclusive to the next midnight exclusive.
            SearchFilter[] today = Resolve(SearchFilter.ComparisonOperator.Equal, new DateTimeSpecification());
            Assert.Equal(2, today.Length);
            Assert.Equal(SearchFilter.ComparisonOperator.GreaterThanOrEqual, today[0].Operand);
            Assert.Equal(DateTime.Today, today[0].ComparisonValue);
            Assert.Equal(SearchFilter.ComparisonOperator.LessThan, today[1].Operand);
            Assert.Equal(DateTime.Today.AddDays(1), today[1].ComparisonValue);

            SearchFilter[] day = Resolve(SearchFilter.ComparisonOperator.Equal, Spec(DateTimeSpecificationType.SpecificDate, 1, DateTimeUnits.Day));
            // The time of day is dropped, so the range runs from midnight of the base day to
            // midnight of the day after.
            Assert.Equal(new object[] { new DateTime(2024, 6, 21), new DateTime(2024, 6, 22) }, day.Select(f => f.ComparisonValue));
        }

        [Fact]
        public void EqualToARelativeRangeRunsBetweenNowAndTheResolvedPoint()
        {
            SearchFilter[] past = Resolve(SearchFilter.ComparisonOperator.Equal, Spec(DateTimeSpecificationType.PastRelativeRange, 2, DateTimeUnits.Week));
            // For a past range the first filter is the upper bound (before now) and the second the
            // lower bound (two weeks back, 14 days). The assertions depend on this order.
            AssertBound(past[0], SearchFilter.ComparisonOperator.LessThan, DateTime.Now);
            AssertBound(past[1], SearchFilter.ComparisonOperator.GreaterThanOrEqual, DateTime.Now.AddDays(-14));

            SearchFilter[] next = Resolve(SearchFilter.ComparisonOperator.Equal, Spec(DateTimeSpecificationType.FutureRelativeRange, 1, DateTimeUnits.Month));
            // For a future range the order is reversed: the lower bound (now) comes first and the
            // upper bound (one month on) second.
            AssertBound(next[0], SearchFilter.ComparisonOperator.GreaterThanOrEqual, DateTime.Now);
            AssertBound(next[1], SearchFilter.ComparisonOperator.LessThan, DateTime.Now.AddMonths(1));
        }

        [Fact]
        public void OtherOperatorsKeepTheirOperatorWithTheResolvedDateAndAnAssetNameAddsANameFilter()
        {
            // Any operator other than "equal to" stays a single filter, compared against the
            // resolved date at midnight.
            SearchFilter before = Assert.Single(Resolve(SearchFilter.ComparisonOperator.LessThan, Spec(DateTimeSpecificationType.SpecificDate, 1, DateTimeUnits.Day)));
            Assert.Equal(SearchFilter.ComparisonOperator.LessThan, before.Operand);
            Assert.Equal(new DateTime(2024, 6, 21), before.ComparisonValue);

            ExtendedSearchCriteria named = new ExtendedSearchCriteria(new SearchCriteria(), QueryProviderType.LocalDatabase, null, null, "Flood");
            // With no filters in the criteria, a non-empty asset name gives exactly one Like
            // filter on metadataName.
            SearchFilter name = Assert.Single(named.GetResolvedSearchCriteria().Filters);
            Assert.Equal("metadataName", name.Name);
            Assert.Equal(SearchFilter.ComparisonOperator.Like, name.Operand);
            Assert.Equal("Flood", name.ComparisonValue);
        }
    }
}
