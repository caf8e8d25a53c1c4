// Stand-in for the MediaFrame server's database and managed devices: the domain, its devices,
// their folders and assets (physical properties) and the logical assets (metadata fields,
// keywords, associated URIs, foreign metadata records), loaded from data/mediaframe.xml and changed
// in memory by the calls for the rest of the run; the proxy files (storyboards) in a copy of the
// data's proxy folder for the run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;

namespace MediaFrameServer
{
    /// <summary>
    /// A folder or an asset on a device: its URI, the location of the folder holding it ("" at
    /// the top of the device) and its physical properties.
    /// </summary>
    public class Entry
    {
        public URI Uri;
        public string Parent;
        public PropertyList Props = new PropertyList();

        public bool IsFolder
        {
            get { return Uri.RegisteredType.Category == ManagedDevicesContainers.Category; }
        }
    }

    public class Device
    {
        public MDI_Identity Id;
        public string Host;
        public RegisteredType Folder;
        public PropertyList Props = new PropertyList();
    }

    public class Store
    {
        /// <summary>
        /// The device part of metadata URIs (URI(domain, MetadataDevice, "", urn, metadata/MediaFrame)).
        /// </summary>
        public const string MetadataDevice = "DEFAULTMetadataSvc";
        public static readonly TemporalSampleRate Rate = TemporalSampleRate.SR_25Hz;

        public readonly string DataDir, Domain, Version;

        /// <summary>
        /// Where the folders with a "data" attribute are copied at start, so that files the calls
        /// change (storyboards) change for this run only.
        /// </summary>
        public readonly string RunDir = Path.Combine(Path.GetTempPath(), "MediaFrameStandIn", "run-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        /// <summary>
        /// The foreign metadata records (XML) by the URL of their URI.
        /// </summary>
        public readonly Dictionary<string, string> Foreign = new Dictionary<string, string>();
        public readonly DateTime Started = DateTime.Now;
        public readonly List<Device> Devices = new List<Device>();
        public readonly List<Entry> Entries = new List<Entry>();
        public readonly List<LogicalAsset> Assets = new List<LogicalAsset>();
        public readonly List<FieldDescription> Fields = new List<FieldDescription>();
        public readonly List<URI> Shared = new List<URI>();

        public Store(string dataDir)
        {
            DataDir = dataDir;
            foreach (string run in Directory.Exists(Path.GetDirectoryName(RunDir)) ? Directory.GetDirectories(Path.GetDirectoryName(RunDir), "run-*") : new string[0])
            {
                int pid;
                try
                {
                    // Left by a stand-in that has ended.
                    if (int.TryParse(Path.GetFileName(run).Substring(4), out pid) && !System.Diagnostics.Process.GetProcesses().Any(p => p.Id == pid))
                    {
                        Directory.Delete(run, true);
                    }
                }
                catch (Exception)
                {
                }
            }
            Fields.AddRange(CoreMetadata.GetFields(typeof(PredefinedMetadata)));
            Fields.AddRange(CoreMetadata.GetFields(typeof(KeywordField)));
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dataDir, "mediaframe.xml"));
            Domain = doc.DocumentElement.GetAttribute("domain");
            Version = doc.DocumentElement.GetAttribute("version");
            foreach (XmlElement f in doc.DocumentElement.SelectNodes("CustomField"))
            {
                Fields.Add(new FieldDescription(f.GetAttribute("name"), (MetadataFieldType)Enum.Parse(typeof(MetadataFieldType), f.GetAttribute("type")),
                    new FieldOption[0], MetadataFieldProperties.Custom | MetadataFieldProperties.Searchable | MetadataFieldProperties.Filterable, MediaFrameTable.Metadata));
            }
            foreach (XmlElement d in doc.DocumentElement.SelectNodes("Device"))
            {
                List<MediaFrameService> services = new List<MediaFrameService>();
                foreach (string s in d.GetAttribute("services").Split(' '))
                {
                    services.Add(new ProxyMediaFrameService("Minerex.MediaFrame." + s));
                }
                Device device = new Device { Host = d.GetAttribute("host"), Folder = RegisteredType.Parse(d.GetAttribute("folder")) };
                device.Id = new MDI_Identity(new URI(Domain, d.GetAttribute("name"), "", "", RegisteredType.Parse(d.GetAttribute("type"))),
                    "http://" + device.Host + "/", ServiceState.Online, services.ToArray(), new Version(Version));
                device.Props[StandardDeviceProperties.TotalStorageSpaceInBytes] = long.Parse(d.GetAttribute("total"));
                device.Props[StandardDeviceProperties.AvailableStorageSpaceInBytes] = long.Parse(d.GetAttribute("available"));
                Devices.Add(device);
                LoadFolder(device, d, "");
            }
        }

        /// <summary>
        /// Folder locations are paths joined by '/' from the top of the device, except a folder
        /// with a "data" attribute: its location is that folder of the data directory as an
        /// absolute path (proxy files are opened there), in the run's copy of the data folder.
        /// </summary>
        void LoadFolder(Device device, XmlElement folder, string location)
        {
            foreach (XmlElement e in folder.ChildNodes.OfType<XmlElement>())
            {
                if (e.Name == "Folder")
                {
                    string path = e.HasAttribute("data") ? CopyToRun(e.GetAttribute("data")) : Join(location, e.GetAttribute("name"));
                    Entry f = AddFolder(device, location, path);
                    if (e.GetAttribute("shared") == "true")
                    {
                        Shared.Add(f.Uri);
                    }
                    LoadFolder(device, e, path);
                }
                else if (e.Name == "Asset")
                {
                    LoadAsset(device, e, location);
                }
            }
        }

        string CopyToRun(string data)
        {
            string from = Path.Combine(DataDir, data), to = Path.Combine(RunDir, data);
            if (!Directory.Exists(from))
            {
                return from;
            }
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string copy = to + file.Substring(from.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
            return to;
        }

        void LoadAsset(Device device, XmlElement a, string location)
        {
            long frames = long.Parse(a.GetAttribute("frames"));
            DateTime created = XmlConvert.ToDateTime(a.GetAttribute("created"), XmlDateTimeSerializationMode.Unspecified);
            string[] tc = a.GetAttribute("start").Split(':');
            long start = ((int.Parse(tc[0]) * 60 + int.Parse(tc[1])) * 60 + int.Parse(tc[2])) * 25 + int.Parse(tc[3]);
            Entry e = new Entry { Uri = new URI(Domain, device.Id.Name, location, a.GetAttribute("name"), RegisteredType.Parse(a.GetAttribute("type"))), Parent = location };
            e.Props[StandardAssetProperties.Name] = e.Uri.AssetID;
            e.Props[StandardAssetProperties.CreateDateTime] = created;
            e.Props[StandardAssetProperties.ModificationDateTime] = created;
            e.Props[StandardAssetProperties.FileByteSize] = frames * 40000;
            e.Props[StandardAssetProperties.Duration] = new TemporalSpan(frames, Rate);
            e.Props[StandardAssetProperties.SampleRate] = Rate;
            e.Props[StandardAssetProperties.FirstTimeCode] = a.GetAttribute("start");
            e.Props[StandardAssetProperties.LastTimeCode] = new Timecode((int)(start + frames - 1), Timecode.FPS_50).ToString();
            e.Props[StandardAssetProperties.MarkIn] = 0;
            e.Props[StandardAssetProperties.MarkOut] = (int)frames;
            e.Props["minMarkIn"] = 0L;
            e.Props["maxMarkOut"] = frames;
            e.Props[StandardAssetProperties.ContentReady] = true;
            e.Props[StandardAssetProperties.IsActive] = true;
            e.Props[StandardAssetProperties.IsRecording] = false;
            Entries.Add(e);

            // Assets that share a URN are renditions (material, proxy) of one logical asset.
            URN urn = new URN(a.GetAttribute("urn"));
            LogicalAsset la = FindAsset(urn) ?? NewAsset(urn, e.Uri.AssetID, created);
            // Segments count the file's frames from 0, as the player does; the first timecode is a property.
            Associate(la, e.Uri, new TemporalSegment(new TemporalPoint(0, Rate), new TemporalSpan(0, Rate), new TemporalSpan(frames, Rate)));
            // The stand-in player reads 7500 bytes a frame: the run's copy of a proxy clip gets its frames.
            string clip = Path.Combine(location, e.Uri.AssetID, e.Uri.AssetID + ".mpg");
            if (location.StartsWith(RunDir) && File.Exists(clip))
            {
                using (FileStream fs = File.Open(clip, FileMode.Open))
                    fs.SetLength(frames * 7500);
            }
            foreach (XmlElement f in a.SelectNodes("Field"))
            {
                FieldDescription fd = Fields.Find(x => x.Name == f.GetAttribute("name"));
                Type t = fd != null ? CoreMetadata.GetDotNetFieldType(fd.FieldType) : typeof(string);
                la.Fields[f.GetAttribute("name")] = t == typeof(DateTime) ? XmlConvert.ToDateTime(f.InnerText, XmlDateTimeSerializationMode.Unspecified)
                    : Convert.ChangeType(f.InnerText, t, CultureInfo.InvariantCulture);
            }
            // A foreign metadata record (type foreignMetadata/<format>) or a newsroom script
            // (Script: nrcsScript/<format>): a URI on the metadata device, associated with the
            // logical asset.
            foreach (XmlElement f in a.SelectNodes("ForeignMetadata|Script"))
            {
                URI uri = new URI(Domain, MetadataDevice, "", urn + "." + f.GetAttribute("format"), new RegisteredType(f.Name == "Script" ? "nrcsScript" : Categories.ForeignMetadata, f.GetAttribute("format")));
                Foreign[uri.URL.ToString()] = f.InnerXml;
                Associate(la, uri, null);
            }
            foreach (XmlElement k in a.SelectNodes("Keyword"))
            {
                long at = long.Parse(k.GetAttribute("at")), length = long.Parse(k.GetAttribute("frames"));
                List<Keyword> keywords = new List<Keyword>(la.Keywords);
                keywords.Add(new Keyword(Guid.NewGuid(), k.InnerText, new TemporalPoint(at, Rate), new TemporalSpan(length, Rate),
                    new Timecode((int)(start + at), Timecode.FPS_50).ToString(), new Timecode((int)(start + at + length), Timecode.FPS_50).ToString()));
                la.Keywords = keywords.ToArray();
            }
        }

        public LogicalAsset NewAsset(URN urn, string name, DateTime created)
        {
            PropertyList fields = new PropertyList();
            LogicalAsset la = new LogicalAsset(new URI(Domain, MetadataDevice, "", urn.ToString(), Metadata.MediaFrameRegisteredType), fields);
            fields[CoreMetadata.GetName(PredefinedMetadata.MetadataId)] = Guid.NewGuid();
            la.urn = urn;
            la.Name = name;
            fields[CoreMetadata.GetName(PredefinedMetadata.MetadataCreated)] = created;
            la.Modified = created;
            Associate(la, la.uri, null);
            Assets.Add(la);
            return la;
        }

        /// <summary>
        /// The associated URI shares the URL and type objects of the asset's URI, so renames and
        /// moves of the asset reach its logical asset.
        /// </summary>
        public static void Associate(LogicalAsset la, URI uri, TemporalSegment segment)
        {
            List<TemporalURI> uris = new List<TemporalURI>(la.AssociatedUris);
            uris.Add(new TemporalURI(uri, segment) { URL = uri.URL, RegisteredType = uri.RegisteredType });
            la.AssociatedUris = uris.ToArray();
        }

        public Entry AddFolder(Device device, string parent, string location)
        {
            Entry f = new Entry { Uri = new URI(Domain, device.Id.Name, location, "", new RegisteredType(device.Folder.Category, device.Folder.Format)), Parent = parent };
            f.Props[StandardAssetProperties.Name] = Path.GetFileName(location);
            Entries.Add(f);
            return f;
        }

        public static string Join(string location, string name)
        {
            return location.Length == 0 ? name : location + "/" + name;
        }

        public Device FindDevice(URI uri)
        {
            return Devices.Find(d => d.Id.Uri.Domain == uri.Domain && d.Id.Uri.Device == uri.Device);
        }

        public bool IsDevice(URI uri)
        {
            return uri.Location.Length == 0 && uri.AssetID.Length == 0 && FindDevice(uri) != null;
        }

        public Entry Find(URI uri)
        {
            return uri == null ? null : Entries.Find(e => e.Uri.URL.Equals(uri.URL));
        }

        public Entry Get(URI uri)
        {
            Entry e = Find(uri);
            if (e == null)
            {
                throw new ArgumentException("No asset or folder at " + uri);
            }
            return e;
        }

        /// <summary>
        /// The folders and assets in a device or folder, or everything below it.
        /// </summary>
        public List<Entry> Children(URI uri, bool recursive)
        {
            List<Entry> found = Entries.FindAll(e => e.Uri.Domain == uri.Domain && e.Uri.Device == uri.Device && e.Parent == uri.Location);
            if (recursive)
            {
                foreach (Entry f in found.FindAll(e => e.IsFolder))
                {
                    found.AddRange(Children(f.Uri, true));
                }
            }
            return found;
        }

        /// <summary>
        /// The logical asset by its metadata URI or by any URI associated with it.
        /// </summary>
        public LogicalAsset FindAsset(URI uri)
        {
            return Assets.Find(la => Array.Exists(la.AssociatedUris, t => t.URL.Equals(uri.URL)));
        }

        public LogicalAsset FindAsset(URN urn)
        {
            return Assets.Find(la => la.urn == urn);
        }

        public LogicalAsset GetAsset(URI uri)
        {
            LogicalAsset la = FindAsset(uri);
            if (la == null)
            {
                throw new ArgumentException("No logical asset for " + uri);
            }
            return la;
        }

        /// <summary>
        /// Removes a folder with everything in it, or an asset, and its association.
        /// </summary>
        public void Remove(Entry e)
        {
            foreach (Entry c in e.IsFolder ? Children(e.Uri, false) : new List<Entry>())
            {
                Remove(c);
            }
            Entries.Remove(e);
            Shared.Remove(e.Uri);
            foreach (LogicalAsset la in Assets)
            {
                la.AssociatedUris = Array.FindAll(la.AssociatedUris, t => !t.URL.Equals(e.Uri.URL));
            }
        }

        /// <summary>
        /// A copy of the properties whose names pass keep (all when keep is null).
        /// </summary>
        public static PropertyList Copy(PropertyList props, Predicate<string> keep)
        {
            PropertyList copy = new PropertyList();
            foreach (KeyValuePair<string, object> kv in props)
            {
                if (keep == null || keep((string)kv.Key))
                {
                    copy[(string)kv.Key] = kv.Value;
                }
            }
            return copy;
        }

        /// <summary>
        /// Whether an asset's fields (logical: by field name; physical: by property name)
        /// meet every search term and every filter.
        /// </summary>
        public static bool Matches(SearchCriteriaBase criteria, Func<FieldIdentifier, object[]> values)
        {
            foreach (SearchTerm term in criteria.Terms)
            {
                List<object> text = new List<object>();
                foreach (FieldIdentifier f in term.Fields.Length > 0 ? term.Fields : new FieldIdentifier[] { null })
                {
                    text.AddRange(values(f));
                }
                foreach (string word in term.Terms.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!text.Exists(v => v is string && ((string)v).IndexOf(word.Trim('"', '*'), StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        return false;
                    }
                }
            }
            foreach (SearchFilter filter in criteria.Filters)
            {
                bool any = false;
                for (SearchFilter f = filter; f != null && !any; f = f is OrSearchFilter ? ((OrSearchFilter)f).Next : null)
                {
                    any = Array.Exists(values(f.FieldIdentifier), v => Compare(v, f.Operand, f.ComparisonValue)) != f.InvertFilter;
                }
                if (!any)
                {
                    return false;
                }
            }
            return true;
        }

        static bool Compare(object value, SearchFilter.ComparisonOperator op, object wanted)
        {
            if (value == null || wanted == null)
            {
                return false;
            }
            if (op == SearchFilter.ComparisonOperator.Like)
            {
                // SQL wildcards (% and _, or *); a value without any matches anywhere in the text.
                string pattern = Regex.Escape(wanted.ToString()).Replace("%", ".*").Replace("\\*", ".*").Replace("_", ".");
                pattern = pattern.Contains(".*") ? pattern : ".*" + pattern + ".*";
                return Regex.IsMatch(value.ToString(), "^" + pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            if (value is string || wanted is string)
            {
                int c = string.Compare(value.ToString(), wanted.ToString(), StringComparison.OrdinalIgnoreCase);
                return op == SearchFilter.ComparisonOperator.Equal ? c == 0 : op == SearchFilter.ComparisonOperator.LessThan ? c < 0 : c >= 0;
            }
            if (value is IConvertible && !(value is DateTime) && wanted is IConvertible && !(wanted is DateTime))
            {
                value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                wanted = Convert.ToDouble(wanted, CultureInfo.InvariantCulture);
            }
            IComparable comparable = value as IComparable;
            if (comparable == null || value.GetType() != wanted.GetType())
            {
                return op == SearchFilter.ComparisonOperator.Equal && value.ToString() == wanted.ToString();
            }
            int order = comparable.CompareTo(wanted);
            switch (op)
            {
                case SearchFilter.ComparisonOperator.Equal: return order == 0;
                case SearchFilter.ComparisonOperator.LessThan: return order < 0;
                case SearchFilter.ComparisonOperator.GreaterThanOrEqual: return order >= 0;
                default: return false;
            }
        }
    }
}
