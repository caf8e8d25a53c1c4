/*
 * Checks the value rules of the core address types with xUnit. URI, TemporalURI and RegisteredType
 * strings parse back to equal values. These types and the temporal point, span and segment work as
 * dictionary and hash-set keys by value. URIs and events come back from XmlSerializer as the
 * derived type they were sent as, malformed URI strings are refused, and drop-frame timecodes skip
 * frame numbers only at minute boundaries. Each test builds its own values and shares no state
 * with the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Subscriptions;
using Xunit;

namespace MAMUIPlugins.Tests
{
    /// <summary>
    /// The rules of the core address types that every job rests on: string keys round-trip,
    /// equality is by value, and URIs and events cross XmlSerializer (SOAP, settings).
    /// </summary>
    public class CoreTypesTests
    {
        [Fact]
        public void UriStringsRoundTripForEveryKindOfAddress()
        {
            // The four addresses run from a domain-only URI to one with a UNC location and an
            // asset ID holding '#', '@' and a space, so the string form must carry backslashes,
            // slashes, colons and those characters through unchanged.
            URI[] uris =
            {
                URI.CreateDomainUri("NEWSROOM"),
                new URI("NEWSROOM", "ARCHIVE1", "", "", ManagedDevicesContainers.NTFSRegisteredType),
                new URI("NEWSROOM", "ARCHIVE1", @"media\news/2026:12", "", ManagedDevicesContainers.NTFSRegisteredType),
                new URI("NEWSROOM", "PROXY1", @"\\proxyhost\share", "Clip #1@x", ProxyAssets.MPEGRegisteredType),
            };
            foreach (URI uri in uris)
            {
                // Parse must accept exactly what ToString writes; checking Location and AssetID on
                // their own as well as equality and the string keeps a part-by-part mismatch from
                // hiding behind an Equals that compares less.
                URI parsed = URI.Parse(uri.ToString());
                Assert.Equal(uri, parsed);
                Assert.Equal(uri.ToString(), parsed.ToString());
                Assert.Equal(uri.Location, parsed.Location);
                Assert.Equal(uri.AssetID, parsed.AssetID);
            }

            // The segment is built from sample counts at 25 Hz: 250 samples is 10 s, 25 samples is
            // 1 s and 100 samples is 4 s.
            TemporalURI temporal = new TemporalURI(uris[3], new TemporalSegment(new TemporalPoint(250, TemporalSampleRate.SR_25Hz), new TemporalSpan(25, TemporalSampleRate.SR_25Hz), new TemporalSpan(100, TemporalSampleRate.SR_25Hz)));
            TemporalURI back = TemporalURI.Parse(temporal.ToString());
            Assert.Equal(temporal.ToString(), back.ToString());
            // Uses the == operator as well, so the overload has to agree with the string round
            // trip and not fall back to reference equality.
            Assert.True(temporal == back);
            // A plain URI string with no segment part still parses as a TemporalURI, with a null
            // TemporalSegment.
            Assert.Null(TemporalURI.Parse(uris[3].ToString()).TemporalSegment);
        }

        [Fact]
        public void UriAndRegisteredTypeAreEqualByValueAsDictionaryKeys()
        {
            Dictionary<URI, int> byUri = new Dictionary<URI, int>();
            byUri[new URI("D", "DEV", "a/b", "x", "video", "mpeg")] = 1;
            // The key was built from two type strings and the probe from a RegisteredType, so both
            // constructors must give the same equality and hash.
            Assert.True(byUri.ContainsKey(new URI("D", "DEV", "a/b", "x", new RegisteredType("video", "mpeg"))));
            // Only the asset ID differs here ("x" against "y"), and that alone must make the keys
            // unequal.
            Assert.False(byUri.ContainsKey(new URI("D", "DEV", "a/b", "y", "video", "mpeg")));

            Dictionary<RegisteredType, string> byType = new Dictionary<RegisteredType, string>();
            byType[RegisteredType.Parse("text/file")] = "t";
            Assert.Equal("t", byType[new RegisteredType("text", "file")]);
            // RegisteredType overloads != by value: the same major type with a different subtype
            // is unequal.
            Assert.True(new RegisteredType("video", "mpeg") != new RegisteredType("video", "gxf"));

            // points, spans and segments a few ticks apart inside one sample are equal, and hash alike
            TemporalPoint point = new TemporalPoint(new TimeSpan(10000000), TemporalSampleRate.SR_25Hz);
            // 10000000 ticks is 1 s, and a 25 Hz sample lasts 400000 ticks, so a 3-tick nudge
            // stays inside the same sample.
            TemporalPoint nudged = new TemporalPoint(new TimeSpan(10000003), TemporalSampleRate.SR_25Hz);
            TemporalSpan span = new TemporalSpan(new TimeSpan(4000000), TemporalSampleRate.SR_25Hz);
            TemporalSpan nudgedSpan = new TemporalSpan(new TimeSpan(4000003), TemporalSampleRate.SR_25Hz);
            Assert.True(new HashSet<TemporalPoint> { point }.Contains(nudged));
            Assert.True(new HashSet<TemporalSpan> { span }.Contains(nudgedSpan));
            // The segment equal to this one takes the nudged point and span but the original third
            // span, so each of its three parts is compared within its sample.
            Assert.True(new HashSet<TemporalSegment> { new TemporalSegment(point, span, span) }.Contains(new TemporalSegment(nudged, nudgedSpan, span)));
        }

        [Fact]
        public void UriCrossesXmlSerializer()
        {
            // Includes a TemporalURI with a null segment inside an array typed as the base URI, so
            // the serializer must record and restore the derived type.
            URI[] uris = { new URI("D", "DEV", @"a\b", "x", "video", "mpeg"),
                           new TemporalURI(new URI("D", "P", "", "y", "video", "mpeg"), null) };
            XmlSerializer serializer = new XmlSerializer(typeof(URI[]));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, uris);
            URI[] back = (URI[])serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(uris[0], back[0]);
            // Deserialization must give back the derived TemporalURI, not a plain URI.
            Assert.IsType<TemporalURI>(back[1]);
            Assert.Equal(uris[1].ToString(), back[1].ToString());
        }

        [Fact]
        public void EventsCrossXmlSerializerThroughTheirBaseType()
        {
            // Starts with an empty data-item array; the one item is added afterwards through
            // AddDataItem.
            GenericEvent sent = new GenericEvent("GenericEvent", "story:1", new[] { "story:1" }, new GenericEvent.KeyValuePair[0]);
            sent.AddDataItem("slug", "flood");
            // The serializer is built for the base event type, so a GenericEvent only passes if
            // the base type declares it as a known derived type.
            XmlSerializer serializer = new XmlSerializer(typeof(MediaFrameEvent));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, sent);
            GenericEvent back = Assert.IsType<GenericEvent>(serializer.Deserialize(new StringReader(writer.ToString())));
            string slug;
            // TryGetDataItem reads the item back from the deserialized copy, which shows the data
            // items survive serialization and not only the key.
            Assert.True(back.TryGetDataItem("slug", out slug));
            Assert.Equal("flood", slug);
            Assert.Equal(sent.Key, back.Key);
        }

        [Fact]
        public void MalformedUriStringsAreRefused()
        {
            URI uri;
            Assert.False(URI.TryParse("not a uri", out uri));
            Assert.False(URI.TryParse("mf://D/DEV/only-three#video/mpeg", out uri));
            Assert.False(URI.TryParse(null, out uri));
            // After the last failed TryParse (null input), the out value must be null.
            Assert.Null(uri);
        }

        [Fact]
        public void DropFrameTimecodesSkipFramesZeroAndOneOnlyAtTheMinute()
        {
            Timecode tc = new Timecode();
            // Second 5 of minute 1 is not at a minute boundary, so frame 0 exists and the text
            // comes back unchanged.
            tc.FromString("00:01:05;00", Timecode.FPS_5994);
            Assert.Equal("00:01:05;00", tc.ToString());
            tc.FromString("00:01:00;00", Timecode.FPS_5994);
            // Frames 0 and 1 do not exist at the start of minute 1, so the value reads back as the
            // next frame that does, ;02.
            Assert.Equal("00:01:00;02", tc.ToString());
            tc.FromString("00:10:00;00", Timecode.FPS_5994);
            // Every tenth minute keeps frames 0 and 1, so minute 10 reads back unchanged.
            Assert.Equal("00:10:00;00", tc.ToString());
        }
    }
}
