// Stand-in for the MediaFrame Web API services (Ask, Asset, Metadata, Proxy, Resolver, Transfer):
// the operations the client code calls, by the names and signatures of the web API client classes,
// over the in-memory Store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Asset;
using Minerex.MediaFrame.Classification;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.Transfer;

namespace MediaFrameServer
{
    public class AskService
    {
        static readonly byte[] Icon = MakeIcon();
        readonly Store s;

        public AskService(Store store)
        {
            s = store;
        }

        public Identity GetDomainName() { return new DomainIdentity(URI.CreateDomainUri(s.Domain), ServiceState.Online); }
        public Identity[] GetDomainList() { return new Identity[] { GetDomainName() }; }
        public Identity[] GetMdiList() { return s.Devices.ConvertAll(d => (Identity)d.Id).ToArray(); }
        public string GetInstalledVersion() { return s.Version; }
        public DateTime GetRegisteredTypeDescriptorTimeStamp() { return s.Started; }
        public ServiceState GetState() { return ServiceState.Online; }

        public Identity[] GetCoreServicesList()
        {
            RegisteredType[] types = { MediaFrameCoreServices.AskRegisteredType, MediaFrameCoreServices.AssetManagerRegisteredType,
                MediaFrameCoreServices.MetadataRegisteredType, MediaFrameCoreServices.ResolverRegisteredType,
                MediaFrameCoreServices.ProxyManagerRegisteredType, MediaFrameCoreServices.TransferManagerRegisteredType };
            return Array.ConvertAll(types, t => (Identity)new ServiceIdentity(new URI(s.Domain, t.Format, "", "", t),
                "http://localhost/MediaFrameWebApi/", ServiceState.Online, new MediaFrameService[0], new Version(s.Version)));
        }

        public string[] GetDeviceHostNames(URI mdi)
        {
            Device d = s.FindDevice(mdi);
            return d == null ? new string[0] : new[] { d.Host };
        }

        /// <summary>
        /// Every registered type of the Definition catalogue the stand-in's devices use, each with a
        /// small icon (the client builds an Icon from each) and its proxy/material flags.
        /// </summary>
        public RegisteredTypeDescriptor[] GetRegisteredTypeDescriptors()
        {
            List<RegisteredType> types = new List<RegisteredType>(ManagedDevices.GetAllRegisteredTypes());
            types.AddRange(ManagedDevicesContainers.GetAllRegisteredTypes());
            types.AddRange(NewsAssets.GetAllRegisteredTypes());
            types.AddRange(ProxyAssets.GetAllRegisteredTypes());
            types.AddRange(NTFSAssets.GetAllRegisteredTypes());
            types.Add(Metadata.MediaFrameRegisteredType);
            URIClassificationHelper h = new URIClassificationHelper();
            return types.ConvertAll(t =>
            {
                URI u = new URI(s.Domain, "", "", "", t);
                int flags = (h.IsProxy(u) ? 1 : 0) | (h.IsOnlineMaterial(u) ? 2 | 4 : 0) | (h.IsOfflineMaterial(u) ? 2 | 8 : 0);
                return new RegisteredTypeDescriptor(t, t.Format, Icon, (REGISTERED_TYPE_CAPABILITY_FLAG)flags);
            }).ToArray();
        }

        /// <summary>
        /// A 16x16 32-bit icon file, one colour.
        /// </summary>
        static byte[] MakeIcon()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((short)0); w.Write((short)1); w.Write((short)1);
            w.Write((byte)16); w.Write((byte)16); w.Write((short)0); w.Write((short)1); w.Write((short)32);
            w.Write(40 + 16 * 16 * 4 + 16 * 4); w.Write(22);
            w.Write(40); w.Write(16); w.Write(32); w.Write((short)1); w.Write((short)32); w.Write(new byte[24]);
            for (int i = 0; i < 16 * 16; i++)
            {
                w.Write(0xFF3C78B4);
            }
            w.Write(new byte[16 * 4]);
            return ms.ToArray();
        }
    }

    public class AssetService
    {
        static readonly char[] Invalid = "\\/:*?\"<>|".ToCharArray();
        readonly Store s;
        readonly Dictionary<Guid, Queue<AssetInfo>> explores = new Dictionary<Guid, Queue<AssetInfo>>();
        readonly Dictionary<Guid, List<string>> filters = new Dictionary<Guid, List<string>>();

        public AssetService(Store store)
        {
            s = store;
        }

        public bool CanDelete(URI uri) { return s.Find(uri) != null; }
        public void Delete(URI uri) { s.Remove(s.Get(uri)); }
        public bool AssetExists(URI uri) { return s.Find(uri) != null || s.IsDevice(uri); }
        public char[] InvalidIdCharacters(URI uri) { return Invalid; }
        public URI[] GetSharedLocations(URI domain) { return s.Shared.ToArray(); }
        public void EndExplore(ExploreToken exploreToken) { explores.Remove(exploreToken.GUID); }

        public void DeleteAsset(URN urn) { Remove(urn, u => true); }
        public void DeleteOnlineMaterial(URN urn) { Remove(urn, new URIClassificationHelper().IsMaterial); }
        public void DeleteProxy(URN urn) { Remove(urn, new URIClassificationHelper().IsProxy); }

        void Remove(URN urn, Predicate<URI> which)
        {
            LogicalAsset la = s.FindAsset(urn);
            if (la == null)
            {
                throw new ArgumentException("No asset with URN " + urn);
            }
            foreach (TemporalURI t in la.AssociatedUris)
            {
                Entry e = s.Find(t);
                if (e != null && which(t))
                {
                    s.Remove(e);
                }
            }
            if (which(la.uri))
            {
                s.Assets.Remove(la);
            }
        }

        public Identity[] GetAssetProviders(URI domain)
        {
            return s.Devices.FindAll(d => Array.Exists(d.Id.StringServices, n => n.StartsWith("Minerex.MediaFrame.Asset.IAssetService")))
                .ConvertAll(d => (Identity)d.Id).ToArray();
        }

        public int GetEditableMediaCapabilities(URI mdiUri)
        {
            Device d = s.FindDevice(mdiUri);
            return d != null && d.Id.DeviceType == ManagedDevices.NewsRegisteredType ? 0x1F : 0;
        }

        public bool CanCreateContainer(URI parentUri)
        {
            Device d = s.FindDevice(parentUri);
            Entry parent = s.Find(parentUri);
            return d != null && d.Id.DeviceType != ManagedDevices.ProxyRegisteredType && (s.IsDevice(parentUri) || (parent != null && parent.IsFolder));
        }

        public URI CreateContainer(URI parentUri, string containerName)
        {
            string location = Store.Join(parentUri.Location, containerName ?? "");
            if (!CanCreateContainer(parentUri) || string.IsNullOrEmpty(containerName) || containerName.IndexOfAny(Invalid) >= 0 ||
                s.Find(new URI(parentUri.Domain, parentUri.Device, location, "", RegisteredType.Any)) != null)
            {
                throw new ArgumentException("A folder '" + containerName + "' cannot be made in " + parentUri);
            }
            return s.AddFolder(s.FindDevice(parentUri), parentUri.Location, location).Uri;
        }

        /// <summary>
        /// Renames or moves an asset, or renames a folder with everything below it. Associated
        /// URIs share the entries' URL objects, so the logical assets follow.
        /// </summary>
        public void Rename(URI oldUri, URI newUri)
        {
            Entry e = s.Get(oldUri);
            Entry folder = s.Find(new URI(newUri.Domain, newUri.Device, newUri.Location, "", RegisteredType.Any));
            if (s.Find(newUri) != null || newUri.Domain != oldUri.Domain || newUri.Device != oldUri.Device ||
                (!e.IsFolder && newUri.Location.Length > 0 && (folder == null || !folder.IsFolder)))
            {
                throw new ArgumentException("Cannot rename " + oldUri + " to " + newUri);
            }
            if (!e.IsFolder)
            {
                e.Uri.URL.Location = e.Parent = newUri.Location;
                e.Uri.URL.AssetID = newUri.AssetID;
                e.Props[StandardAssetProperties.Name] = newUri.AssetID;
                return;
            }
            string from = oldUri.Location, to = newUri.Location;
            foreach (Entry x in s.Entries.FindAll(x => x.Uri.Device == oldUri.Device && x.Uri.Domain == oldUri.Domain))
            {
                if (x.Uri.Location == from || x.Uri.Location.StartsWith(from + "/"))
                {
                    x.Uri.URL.Location = to + x.Uri.Location.Substring(from.Length);
                }
                if (x.Parent == from || x.Parent.StartsWith(from + "/"))
                {
                    x.Parent = to + x.Parent.Substring(from.Length);
                }
            }
            e.Props[StandardAssetProperties.Name] = Path.GetFileName(to);
        }

        public ExploreToken InitExplore(URI uriToExplore, RegisteredType[] registeredTypeFilter, bool recursive)
        {
            Entry folder = s.Find(uriToExplore);
            if (!s.IsDevice(uriToExplore) && (folder == null || !folder.IsFolder))
            {
                throw new ArgumentException("Neither a device nor a folder: " + uriToExplore);
            }
            List<AssetInfo> found = s.Children(uriToExplore, recursive)
                .FindAll(e => registeredTypeFilter == null || registeredTypeFilter.Length == 0 || Array.Exists(registeredTypeFilter, t => t == e.Uri.RegisteredType))
                .ConvertAll(e => new AssetInfo(e.Uri, Store.Copy(e.Props, null)));
            ExploreToken token = new ExploreToken();
            explores[token.GUID] = new Queue<AssetInfo>(found);
            return token;
        }

        /// <summary>
        /// Gives the next batch; false with the last batch, which also ends the exploration.
        /// </summary>
        public bool ExploreNext(ExploreToken activeExploreToken, uint maxResults, out AssetInfo[] assetInfos)
        {
            Queue<AssetInfo> queue;
            if (!explores.TryGetValue(activeExploreToken.GUID, out queue))
            {
                throw new ArgumentException("Unknown or ended explore token " + activeExploreToken);
            }
            List<AssetInfo> batch = new List<AssetInfo>();
            while (queue.Count > 0 && (batch.Count < maxResults || maxResults == 0))
            {
                batch.Add(queue.Dequeue());
            }
            assetInfos = batch.ToArray();
            if (queue.Count == 0)
            {
                explores.Remove(activeExploreToken.GUID);
            }
            return queue.Count > 0;
        }

        public Token InitPropertyFilterByProvider(URI device)
        {
            Token token = new Token();
            filters[token.GUID] = null;
            return token;
        }

        public void SetDesiredPropertiesByProvider(URI device, Token activeToken, PropertyDescription[] properties)
        {
            filters[activeToken.GUID] = new List<PropertyDescription>(properties ?? new PropertyDescription[0]).ConvertAll(p => p.Name);
        }

        /// <summary>
        /// A device's storage figures, or a folder's or an asset's properties, limited to the
        /// filter's properties when a filter token is given.
        /// </summary>
        public PropertyList GetProperties(Token propertyFilterToken, URI uri)
        {
            List<string> names = null;
            if (propertyFilterToken != null)
            {
                filters.TryGetValue(propertyFilterToken.GUID, out names);
            }
            PropertyList props = s.IsDevice(uri) ? s.FindDevice(uri).Props : s.Get(uri).Props;
            return Store.Copy(props, names == null ? (Predicate<string>)null : names.Contains);
        }

        public TemporalURI[] GetRelatedMaterial(URI forUri)
        {
            LogicalAsset la = s.FindAsset(forUri);
            return la == null ? new TemporalURI[0]
                : Array.FindAll(la.AssociatedUris, t => !t.URL.Equals(forUri.URL) && t.RegisteredType != Metadata.MediaFrameRegisteredType);
        }

        /// <summary>
        /// Marks are kept as frame numbers in the asset's MarkIn and MarkOut properties.
        /// </summary>
        public void SetMarks(URI uriAsset, TemporalSegment MarkedArea)
        {
            Entry e = s.Get(uriAsset);
            long markIn = Frames(MarkedArea.AbsoluteStart.Time) + Frames(MarkedArea.MaterialOffset);
            e.Props[StandardAssetProperties.MarkIn] = (int)markIn;
            e.Props[StandardAssetProperties.MarkOut] = (int)(markIn + Frames(MarkedArea.MaterialDuration));
        }

        static long Frames(TemporalSpan span)
        {
            return span == null ? 0 : Frames(span.TimeSpan);
        }

        static long Frames(TimeSpan time)
        {
            return (long)Math.Round(time.Ticks / Store.Rate.TicksPerSample);
        }

        /// <summary>
        /// Makes a subclip of the marked area (and a logical asset for it) beside the original or
        /// in the given folder; with bRename a taken name gets a number.
        /// </summary>
        public URI CreateReferencingObject(URI uriOriginalAsset, string location, string newName, TemporalSegment MarkedArea, bool bRename)
        {
            Entry original = s.Get(uriOriginalAsset);
            string folder = string.IsNullOrEmpty(location) ? original.Parent : location;
            string name = newName;
            for (int i = 1; s.Find(new URI(s.Domain, uriOriginalAsset.Device, folder, name, RegisteredType.Any)) != null; i++)
            {
                if (!bRename)
                {
                    throw new ArgumentException("An asset '" + newName + "' exists in " + folder);
                }
                name = newName + "_" + i;
            }
            long frames = Frames(MarkedArea.MaterialDuration);
            Entry e = new Entry { Uri = new URI(s.Domain, uriOriginalAsset.Device, folder, name, new RegisteredType(NewsAssets.VideoCategory, NewsAssets.SubClipRegisteredType.Format)), Parent = folder };
            e.Props = Store.Copy(original.Props, null);
            e.Props[StandardAssetProperties.Name] = name;
            e.Props[StandardAssetProperties.CreateDateTime] = e.Props[StandardAssetProperties.ModificationDateTime] = DateTime.Now;
            e.Props[StandardAssetProperties.Duration] = new TemporalSpan(frames, Store.Rate);
            e.Props[StandardAssetProperties.MarkIn] = 0;
            e.Props[StandardAssetProperties.MarkOut] = (int)frames;
            e.Props["maxMarkOut"] = frames;
            e.Props[StandardAssetProperties.CreatedFromURI] = uriOriginalAsset;
            e.Props[StandardAssetProperties.CreatedFromOffset] = MarkedArea.MaterialOffset;
            s.Entries.Add(e);
            Store.Associate(s.NewAsset(new URN(Guid.NewGuid()), name, DateTime.Now), e.Uri, MarkedArea);
            return e.Uri;
        }

        /// <summary>
        /// Turns a subclip into a master clip; without bMaintainIdentity it gets a logical asset
        /// of its own.
        /// </summary>
        public void Consolidate(URI uriAsset, bool bMaintainIdentity)
        {
            Entry e = s.Get(uriAsset);
            e.Uri.RegisteredType.Format = NewsAssets.MasterClipRegisteredType.Format;
            LogicalAsset la = s.FindAsset(uriAsset);
            if (!bMaintainIdentity && la != null)
            {
                TemporalURI t = Array.Find(la.AssociatedUris, x => x.URL.Equals(uriAsset.URL));
                la.AssociatedUris = Array.FindAll(la.AssociatedUris, x => x != t);
                Store.Associate(s.NewAsset(new URN(Guid.NewGuid()), uriAsset.AssetID, DateTime.Now), e.Uri, t.TemporalSegment);
            }
        }
    }

    public class MetadataService
    {
        readonly Store s;
        readonly Dictionary<Guid, Queue<AssetInfo>> finds = new Dictionary<Guid, Queue<AssetInfo>>();
        readonly Dictionary<Guid, int> pageSizes = new Dictionary<Guid, int>();

        public MetadataService(Store store)
        {
            s = store;
        }

        public LogicalAsset GetAsset(URI uri) { return s.GetAsset(uri); }
        public FieldDescription[] GetAllFieldDescriptions(URI domain) { return s.Fields.ToArray(); }
        public object GetFieldValue(URI uri, FieldDescription field) { return s.GetAsset(uri).Fields[field.Name]; }
        public Keyword[] GetKeywords(URI uri) { return s.GetAsset(uri).Keywords; }
        public void EndFindMdiMetadata(Token t) { finds.Remove(t.GUID); }

        public void UpdateFieldValue(URI uri, string fieldName, object fieldValue)
        {
            LogicalAsset la = s.GetAsset(uri);
            la.Fields[fieldName] = fieldValue;
            la.Modified = DateTime.Now;
        }

        /// <summary>
        /// Logical assets whose fields meet the criteria, at most MaxResults of them.
        /// </summary>
        public LogicalAsset[] FindAssets(SearchCriteria searchCriteria, URI domain)
        {
            List<LogicalAsset> found = s.Assets.FindAll(la => (domain == null || domain.Domain == la.uri.Domain) && Store.Matches(searchCriteria, f => Values(la, f)));
            return found.GetRange(0, searchCriteria.MaxResults > 0 ? Math.Min(searchCriteria.MaxResults, found.Count) : found.Count).ToArray();
        }

        /// <summary>
        /// A field's value; keyword fields give the phrases; no field gives every text value.
        /// </summary>
        static object[] Values(LogicalAsset la, FieldIdentifier f)
        {
            List<object> values = new List<object>();
            if (f == null || f.Table == MediaFrameTable.Keywords)
            {
                Array.ForEach(la.Keywords, k => values.Add(k.Phrase));
            }
            if (f == null)
            {
                foreach (KeyValuePair<string, object> kv in la.Fields)
                {
                    values.Add(kv.Value);
                }
            }
            else if (f.Table != MediaFrameTable.Keywords)
            {
                values.Add(la.Fields[f.Name]);
            }
            return values.ToArray();
        }

        public PropertyDescription[] GetSearchablePropertyDescriptions(URI queryProvider)
        {
            return Array.FindAll(StandardAssetProperties.GetStandardAssetProperties(),
                p => p.Datatype == typeof(string) || p.Datatype == typeof(DateTime) || p.Datatype == typeof(long));
        }

        /// <summary>
        /// Starts a search of a device's assets by their properties; the answers come in parts of
        /// nMaxItemsPerPart.
        /// </summary>
        public Token InitFindMdiMetadata(URI queryProvider, SearchCriteriaBase searchCriteria, PropertyDescription[] propertiesToReturn, int nMaxItemsPerPart)
        {
            List<string> names = new List<PropertyDescription>(propertiesToReturn ?? new PropertyDescription[0]).ConvertAll(p => p.Name);
            List<AssetInfo> found = s.Entries.FindAll(e => !e.IsFolder && e.Uri.Domain == queryProvider.Domain && e.Uri.Device == queryProvider.Device &&
                    Store.Matches(searchCriteria, f => f == null ? Texts(e.Props) : new[] { e.Props[f.Name] }))
                .ConvertAll(e => new AssetInfo(e.Uri, Store.Copy(e.Props, names.Count == 0 ? (Predicate<string>)null : names.Contains)));
            Token token = new Token();
            finds[token.GUID] = new Queue<AssetInfo>(found.GetRange(0, searchCriteria.MaxResults > 0 ? Math.Min(searchCriteria.MaxResults, found.Count) : found.Count));
            pageSizes[token.GUID] = nMaxItemsPerPart > 0 ? nMaxItemsPerPart : int.MaxValue;
            return token;
        }

        static object[] Texts(PropertyList props)
        {
            List<object> values = new List<object>();
            foreach (KeyValuePair<string, object> kv in props)
            {
                values.Add(kv.Value);
            }
            return values.ToArray();
        }

        public AssetInfo[] FindMdiMetadataNext(Token token, out bool more)
        {
            Queue<AssetInfo> queue;
            if (!finds.TryGetValue(token.GUID, out queue))
            {
                throw new ArgumentException("Unknown or ended search token " + token);
            }
            List<AssetInfo> part = new List<AssetInfo>();
            while (queue.Count > 0 && part.Count < pageSizes[token.GUID])
            {
                part.Add(queue.Dequeue());
            }
            more = queue.Count > 0;
            return part.ToArray();
        }

        public Guid AddKeyword(URI uri, Keyword keyword)
        {
            LogicalAsset la = s.GetAsset(uri);
            keyword.ID = Guid.NewGuid();
            List<Keyword> keywords = new List<Keyword>(la.Keywords);
            keywords.Add(keyword);
            la.Keywords = keywords.ToArray();
            la.Modified = DateTime.Now;
            return keyword.ID;
        }

        public void ModifyKeyword(Guid keywordId, Keyword keyword)
        {
            keyword.ID = keywordId;
            ChangeKeyword(keywordId, keyword);
        }

        public void RemoveKeyword(Guid keywordID)
        {
            ChangeKeyword(keywordID, null);
        }

        void ChangeKeyword(Guid id, Keyword replacement)
        {
            LogicalAsset la = s.Assets.Find(a => Array.Exists(a.Keywords, k => k.ID == id));
            if (la == null)
            {
                throw new ArgumentException("No keyword " + id);
            }
            List<Keyword> keywords = new List<Keyword>(la.Keywords);
            int i = keywords.FindIndex(k => k.ID == id);
            keywords.RemoveAt(i);
            if (replacement != null)
            {
                keywords.Insert(i, replacement);
            }
            la.Keywords = keywords.ToArray();
            la.Modified = DateTime.Now;
        }

        public void AddField(string fieldName, MetadataFieldType fieldType)
        {
            if (s.Fields.Exists(f => f.Name == fieldName))
            {
                throw new ArgumentException("The field '" + fieldName + "' exists");
            }
            s.Fields.Add(new FieldDescription(fieldName, fieldType, new FieldOption[0],
                MetadataFieldProperties.Custom | MetadataFieldProperties.Searchable | MetadataFieldProperties.Filterable, MediaFrameTable.Metadata));
        }

        public void RemoveField(string fieldName)
        {
            s.Fields.Remove(Custom(fieldName));
            foreach (LogicalAsset la in s.Assets)
            {
                la.Fields = Store.Copy(la.Fields, n => n != fieldName);
            }
        }

        public void AddFieldOption(string fieldName, object option)
        {
            FieldDescription fd = Custom(fieldName);
            List<FieldOption> options = new List<FieldOption>(fd.Options ?? new FieldOption[0]);
            options.Add(new FieldOption(option));
            fd.Options = options.ToArray();
        }

        public void RemoveFieldOption(string fieldName, object option)
        {
            FieldDescription fd = Custom(fieldName);
            fd.Options = Array.FindAll(fd.Options ?? new FieldOption[0], o => !o.Equals(new FieldOption(option)));
        }

        FieldDescription Custom(string fieldName)
        {
            FieldDescription fd = s.Fields.Find(f => f.Name == fieldName && (f.Properties & MetadataFieldProperties.Custom) != 0);
            if (fd == null)
            {
                throw new ArgumentException("No custom field '" + fieldName + "'");
            }
            return fd;
        }

        /// <summary>
        /// A foreign metadata record as it was given, else the logical asset as XML (the stand-in
        /// knows one output format).
        /// </summary>
        public string GetMetadataXml(RegisteredType outputFormat, URI asset)
        {
            string foreign;
            if (s.Foreign.TryGetValue(asset.URL.ToString(), out foreign))
            {
                return foreign;
            }
            StringWriter w = new StringWriter();
            new XmlSerializer(typeof(LogicalAsset)).Serialize(w, s.GetAsset(asset));
            return w.ToString();
        }
    }

    public class ProxyService
    {
        readonly Store s;
        readonly List<URI> scheduled = new List<URI>();

        public ProxyService(Store store)
        {
            s = store;
        }

        /// <summary>
        /// The top folders of the proxy devices.
        /// </summary>
        public string[] GetProxyRootFolderPaths()
        {
            return s.Entries.FindAll(e => e.IsFolder && e.Parent.Length == 0 && s.FindDevice(e.Uri).Id.DeviceType == ManagedDevices.ProxyRegisteredType)
                .ConvertAll(e => e.Uri.Location).ToArray();
        }

        /// <summary>
        /// Keeps the image in a temporary folder and answers its path.
        /// </summary>
        public string ImportImage(byte[] image, int length, URI asset, RegisteredType imageType)
        {
            string dir = Path.Combine(Path.GetTempPath(), "MediaFrameStandIn");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, Guid.NewGuid() + ".jpg");
            File.WriteAllBytes(path, new List<byte>(image).GetRange(0, Math.Min(length, image.Length)).ToArray());
            return path;
        }

        public void ScheduleProxyObjectGeneration(URI uriSource)
        {
            s.Get(uriSource);
            scheduled.Add(uriSource);
        }

        /// <summary>
        /// A storyboard is the file <Location>/<AssetID>/<AssetID>.xml of the storyboard asset (in
        /// the run's copy of the data): Frame elements (number, timecode, image: a path relative to
        /// that folder, or absolute for imported images, user) in frame order.
        /// </summary>
        void Edit(URI uriStoryboard, Action<XmlElement> change)
        {
            URI uri = s.Get(uriStoryboard).Uri;
            string path = Path.Combine(Path.Combine(uri.Location, uri.AssetID), uri.AssetID + ".xml");
            lock (this)
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(path))
                {
                    doc.Load(path);
                }
                else
                {
                    doc.AppendChild(doc.CreateElement("Storyboard"));
                }
                change(doc.DocumentElement);
                doc.Save(path);
            }
        }

        static XmlElement Frame(XmlElement storyboard, int number)
        {
            return (XmlElement)storyboard.SelectSingleNode("Frame[@number='" + number + "']");
        }

        public void AddImageToStoryboard(URI uriStoryboard, string strImagePath, int iFrameNumber, string tTimecode, bool userMode)
        {
            Edit(uriStoryboard, sb =>
            {
                XmlElement frame = Frame(sb, iFrameNumber) ?? sb.OwnerDocument.CreateElement("Frame");
                frame.SetAttribute("number", iFrameNumber.ToString());
                frame.SetAttribute("timecode", tTimecode);
                frame.SetAttribute("image", strImagePath);
                frame.SetAttribute("user", userMode ? "true" : "false");
                XmlNode next = null;
                foreach (XmlElement f in sb.SelectNodes("Frame"))
                {
                    if (next == null && f != frame && int.Parse(f.GetAttribute("number")) > iFrameNumber)
                    {
                        next = f;
                    }
                }
                sb.InsertBefore(frame, next);
            });
        }

        public void RemoveImageFromStoryboard(URI uriStoryboard, int iFrameNumber)
        {
            Edit(uriStoryboard, sb =>
            {
                XmlElement frame = Frame(sb, iFrameNumber);
                if (frame == null)
                {
                    throw new ArgumentException("No frame " + iFrameNumber + " in the storyboard " + uriStoryboard);
                }
                sb.RemoveChild(frame);
            });
        }

        /// <summary>
        /// Back to the storyboard as the data has it.
        /// </summary>
        public void RevertStoryboard(URI uriStoryboard)
        {
            Edit(uriStoryboard, sb =>
            {
                URI uri = s.Get(uriStoryboard).Uri;
                string original = s.DataDir + Path.Combine(Path.Combine(uri.Location, uri.AssetID), uri.AssetID + ".xml").Substring(s.RunDir.Length);
                XmlDocument doc = new XmlDocument();
                doc.Load(original);
                sb.InnerXml = doc.DocumentElement.InnerXml;
            });
        }

        /// <summary>
        /// Keeps one image per interval.
        /// </summary>
        public void ConsolidateStoryboard(URI uriStoryboard, int intervalInSeconds)
        {
            Edit(uriStoryboard, sb =>
            {
                int last = int.MinValue / 2;
                foreach (XmlElement frame in new List<XmlElement>(sb.SelectNodes("Frame").Cast<XmlElement>()))
                {
                    int number = int.Parse(frame.GetAttribute("number"));
                    if (number - last < intervalInSeconds * 25)
                    {
                        sb.RemoveChild(frame);
                    }
                    else
                    {
                        last = number;
                    }
                }
            });
        }
    }

    public class ResolverService
    {
        readonly Store s;

        public ResolverService(Store store)
        {
            s = store;
        }

        public URN[] GetUrnListFromUri(URI uri)
        {
            return s.Assets.FindAll(la => Array.Exists(la.AssociatedUris, t => t.URL.Equals(uri.URL))).ConvertAll(la => la.urn).ToArray();
        }

        public URI[] GetUriListByType(URN urn, RegisteredType registeredType, URI domain)
        {
            return Array.ConvertAll(Array.FindAll(Asset(urn).AssociatedUris, t => t.RegisteredType == registeredType), t => new URI(t.URL, t.RegisteredType));
        }

        public TemporalURI[] GetTemporalUriListFromUrn(URN urn, URI domain) { return Asset(urn).AssociatedUris; }
        public TemporalSegment GetTemporalSegment(URI uri) { return Associated(uri).TemporalSegment; }
        public void UpdateTemporalSegment(URI uri, TemporalSegment segment) { Associated(uri).TemporalSegment = segment; }

        LogicalAsset Asset(URN urn)
        {
            LogicalAsset la = s.FindAsset(urn);
            if (la == null)
            {
                throw new ArgumentException("No asset with URN " + urn);
            }
            return la;
        }

        TemporalURI Associated(URI uri)
        {
            return Array.Find(s.GetAsset(uri).AssociatedUris, t => t.URL.Equals(uri.URL));
        }
    }

    /// <summary>
    /// Transfers command other machines; the stand-in knows no transfer route.
    /// </summary>
    public class TransferService
    {
        public TransferCompatibleType[] GetCompatibleTypesByProvider(URI transferProvider) { return new TransferCompatibleType[0]; }
        // No transfer is ever started, so no job is active.
        public TransferStatus[] GetTransferStatus() { return new TransferStatus[0]; }
        public TransferStatus[] GetTransferStatusByInitiator(string transferInitiator) { return new TransferStatus[0]; }
    }
}
