/*
 * Supplies compile-time string constants for naming MediaFrame types and their parts in XML. Each
 * nested static class groups the names for one type: LocalName is that type's own name, and the
 * other constants name its parts. The outer class has no access modifier, so it is internal and
 * visible only inside this assembly. Several strings are reused across classes, such as Uri,
 * IsOnline, EventType and Event. Many member names also differ from their string values, so a
 * search must use the value, not the member name.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace Minerex.MediaFrame
{
    /// <summary>
    /// Contains definitions of XML namespace and entities that are used in MediaFrame API
    /// </summary>
    static class XmlCoreTypes
    {
        /// <summary>
        /// The MediaFrame target namespace. Changing it changes the namespace of every name
        /// qualified with it, so XML produced with the old value would carry a different namespace.
        /// </summary>
        public const string Namespace = "http://minerex.com/MediaFrame";
        /// <summary>
        /// The standard W3C XML Schema namespace, kept distinct from Namespace above.
        /// </summary>
        public const string W3Namespace = "http://www.w3.org/2001/XMLSchema";
        /// <summary>
        /// Short prefix paired with Namespace. An XML prefix is only an alias, so the namespace
        /// string, not this prefix, is what identifies the names.
        /// </summary>
        public const string Prefix = "tmf";

        /// <summary>
        /// EventType and Event recur with the same values in AskEvent, AssetEvent, MediaFrameEvent,
        /// MetadataEvent, ProxyEvent, ResolverEvent and TransferEvent.
        /// </summary>
        public static class AdminEvent
        {
            public const string LocalName = "AdminEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
            public const string Message = "Message";
        }

        /// <summary>
        /// The local name is "AdminFilter", not the class name. Every other ...SubscriptionFilter
        /// class except SubscriptionFilter itself also drops "Subscription" this way.
        /// </summary>
        public static class AdminSubscriptionFilter
        {
            public const string LocalName = "AdminFilter";
        }

        public static class AskEvent
        {
            public const string LocalName = "AskEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
            public const string Uri = "Uri";
        }

        public static class AskSubscriptionFilter
        {
            public const string LocalName = "AskFilter";
        }

        /// <summary>
        /// Adds OldUri and Properties to the shared Uri, EventType and Event names; ResolverEvent
        /// also has an OldUri part.
        /// </summary>
        public static class AssetEvent
        {
            public const string LocalName = "AssetEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
            public const string Uri = "Uri";
            public const string OldUri = "OldUri";
            public const string Properties = "Properties";
        }

        /// <summary>
        /// The constant is named AssetProperties but its value is "Properties", the same string as
        /// AssetEvent.Properties.
        /// </summary>
        public static class AssetInfo
        {
            public const string LocalName = "AssetInfo";
            public const string Uri = "Uri";
            public const string AssetProperties = "Properties";
        }

        /// <summary>
        /// ItemType "Property" is the same string as PropertyList.ItemType.
        /// </summary>
        public static class AssetProperties
        {
            public const string LocalName = "AssetProperties";
            public const string ItemType = "Property";
        }

        public static class AssetSubscriptionFilter
        {
            public const string LocalName = "AssetFilter";
        }

        /// <summary>
        /// Defines ten pairs, one for each value kind (Integer, Double, String, Boolean, Date,
        /// Guid, BigInteger, TinyInteger, Float, Object). The constant names end in
        /// ComparisonValue, but the strings end in Comparison; for example, IntegerComparisonValue
        /// is "IntegerComparison".
        /// </summary>
        public static class ComparisonValue
        {
            public const string LocalName = "ComparisonValue";
            public const string IntegerComparisonValue = "IntegerComparison";
            public const string IntegerValue = "IntegerValue";
            public const string DoubleComparisonValue = "DoubleComparison";
            public const string DoubleValue = "DoubleValue";
            public const string StringComparisonValue = "StringComparison";
            public const string StringValue = "StringValue";
            public const string BooleanComparisonValue = "BooleanComparison";
            public const string BooleanValue = "BooleanValue";
            public const string DateComparisonValue = "DateComparison";
            public const string DateValue = "DateValue";
            public const string GuidComparisonValue = "GuidComparison";
            public const string GuidValue = "GuidValue";

            public const string BigIntegerComparisonValue = "BigIntegerComparison";
            public const string BigIntegerValue = "BigIntegerValue";

            public const string TinyIntegerComparisonValue = "TinyIntegerComparison";
            public const string TinyIntegerValue = "TinyIntegerValue";

            public const string FloatComparisonValue = "FloatComparison";
            public const string FloatValue = "FloatValue";

            public const string ObjectComparisonValue = "ObjectComparison";
            public const string ObjectValue = "ObjectValue";
        }

        /// <summary>
        /// Shares Uri and IsOnline with Identity, MDI_Identity, ServiceIdentity and
        /// WebServiceIdentity.
        /// </summary>
        public static class DomainIdentity
        {
            public const string LocalName = "DomainIdentity";
            public const string Uri = "Uri";
            public const string IsOnline = "IsOnline";
        }

        /// <summary>
        /// Guid is the same string as Token.Guid and URN.Guid.
        /// </summary>
        public static class ExploreToken
        {
            public const string LocalName = "ExploreToken";
            public const string Guid = "Guid";
        }

        /// <summary>
        /// Holds only a LocalName, like SearchCriteria, ProxyMediaFrameService and the filter
        /// classes.
        /// </summary>
        public static class FPSEnum
        {
            public const string LocalName = "FPSEnum";
        }

        /// <summary>
        /// Datatype has a lower-case t here while PropertyDescription uses "DataType". XML names
        /// are case-sensitive, so the two strings are not interchangeable.
        /// </summary>
        public static class FieldDescription
        {
            public const string LocalName = "FieldDescription";
            public const string Name = "Name";
            public const string TableName = "TableName";
            public const string Datatype = "Datatype";
            public const string Options = "Options";
            public const string Properties = "Properties";
        }

        /// <summary>
        /// Uses "Table" where FieldDescription and SearchFilter use "TableName".
        /// </summary>
        public static class FieldIdentifier
        {
            public const string LocalName = "FieldIdentifier";
            public const string Name = "Name";
            public const string Table = "Table";
        }

        public static class FieldOption
        {
            public const string LocalName = "FieldOption";
            public const string Value = "Value";
        }

        /// <summary>
        /// Has Event but, unlike the other event classes, no EventType; Matches and Data are parts
        /// only this class has.
        /// </summary>
        public static class GenericEvent
        {
            public const string LocalName = "GenericEvent";
            public const string Matches = "Matches";
            public const string Data = "Data";
            public const string Event = "Event";
        }

        public static class Identity
        {
            public const string LocalName = "Identity";
            public const string Uri = "Uri";
            public const string IsOnline = "IsOnline";
        }

        public static class IngestAssetInfo
        {
            public const string LocalName = "IngestAssetInfo";
            public const string Uri = "Uri";
            public const string Status = "Status";
            public const string StatusInfo = "StatusInfo";
        }

        /// <summary>
        /// Key and Value are the same strings as XmlDictionary.Key and XmlDictionary.Value.
        /// </summary>
        public static class KeyValuePair
        {
            public const string LocalName = "KeyValuePair";
            public const string Key = "Key";
            public const string Value = "Value";
        }

        /// <summary>
        /// StartPoint is written as "Start", while KeywordField.StartPoint's field name string is
        /// "StartPoint", so the XML name and the metadata field name differ.
        /// </summary>
        public static class Keyword
        {
            public const string LocalName = "Keyword";
            public const string Id = "Id";
            public const string Phrase = "Phrase";
            public const string StartPoint = "Start";
            public const string Duration = "Duration";
            public const string TimecodeStart = "TimecodeStart";
            public const string TimecodeEnd = "TimecodeEnd";
            public const string ImagePath = "ImagePath";
        }

        /// <summary>
        /// Keywords here is a part name inside LogicalAsset and is a different string from the
        /// Keyword class's LocalName "Keyword".
        /// </summary>
        public static class LogicalAsset
        {
            public const string LocalName = "LogicalAsset";
            public const string AssociatedUris = "AssociatedUris";
            public const string Keywords = "Keywords";
        }

        public static class MDI_Identity
        {
            public const string LocalName = "MDI_Identity";
            public const string Uri = "Uri";
            public const string IsOnline = "IsOnline";
        }

        public static class MediaFrameEvent
        {
            public const string LocalName = "MediaFrameEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
        }

        public static class MediaFrameService
        {
            public const string LocalName = "MediaFrameService";
            public const string Service = "Service";
        }

        /// <summary>
        /// FieldList is written as "Fields", the same string as SearchTerm.Fields.
        /// </summary>
        public static class MetadataEntry
        {
            public const string LocalName = "MetadataEntry";
            public const string Urn = "Urn";
            public const string Uri = "Uri";
            public const string FieldList = "Fields";
        }

        /// <summary>
        /// Carries both Urn and Uri, as do ResolverEvent and MetadataEntry.
        /// </summary>
        public static class MetadataEvent
        {
            public const string LocalName = "MetadataEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
            public const string Uri = "Uri";
            public const string Urn = "Urn";
        }

        public static class MetadataSubscriptionFilter
        {
            public const string LocalName = "MetadataFilter";
        }

        public static class MetadataTransform
        {
            public const string LocalName = "MetadataTransform";
            public const string Input = "Input";
            public const string Output = "Output";
            public const string Transform = "Transform";
        }

        public static class OrSearchFilter
        {
            public const string LocalName = "OrSearchFilter";
            public const string Next = "Next";
        }

        public static class PropertyDescription
        {
            public const string LocalName = "PropertyDescription";
            public const string Name = "Name";
            public const string DataType = "DataType";
            public const string ReadOnly = "ReadOnly";  // False means editable
        }

        public static class PropertyList
        {
            public const string LocalName = "PropertyList";
            public const string ItemType = "Property";
        }

        /// <summary>
        /// State also appears, with the same string, in TransferEvent and TransferStatus.
        /// </summary>
        public static class ProxyEvent
        {
            public const string LocalName = "ProxyEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
            public const string Uri = "Uri";
            public const string State = "State";
        }

        public static class ProxyMediaFrameService
        {
            public const string LocalName = "ProxyMediaFrameService";
        }

        public static class ProxySubscriptionFilter
        {
            public const string LocalName = "ProxyFilter";
        }

        public static class RegisteredType
        {
            public const string LocalName = "RegisteredType";
            public const string Format = "Format";
            public const string Category = "Category";
        }

        public static class RegisteredTypeDescriptor
        {
            public const string LocalName = "RegisteredTypeDescriptor";
            public const string RegisteredType = "RegisteredType";
            public const string Description = "Description";
            public const string Icon = "Icon";
            public const string Flags = "Flags";
        }

        /// <summary>
        /// The local name is "AssociationEvent", not "ResolverEvent", so search for that string
        /// when tracing the XML.
        /// </summary>
        public static class ResolverEvent
        {
            public const string LocalName = "AssociationEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
            public const string Uri = "Uri";
            public const string Urn = "Urn";
            public const string OldUri = "OldUri";
        }

        public static class ResolverSubscriptionFilter
        {
            public const string LocalName = "ResolverFilter";
        }

        public static class SearchCriteria
        {
            public const string LocalName = "SearchCriteria";
        }

        public static class SearchCriteriaBase
        {
            public const string LocalName = "SearchCriteriaBase";
            public const string Terms = "Terms";
            public const string Filters = "Filters";
            public const string MaxResults = "MaxResults";
        }

        /// <summary>
        /// ComparisonValue is the same string as the ComparisonValue class's LocalName, and
        /// TableName matches FieldDescription.TableName.
        /// </summary>
        public static class SearchFilter
        {
            public const string LocalName = "SearchFilter";
            public const string TableName = "TableName";
            public const string Name = "Name";
            public const string Operand = "Operand";
            public const string ComparisonValue = "ComparisonValue";
            public const string InvertFilter = "InvertFilter";
            public const string FilterType = "FilterType";
        }

        public static class SearchTerm
        {
            public const string LocalName = "SearchTerm";
            public const string Fields = "Fields";
            public const string Terms = "Terms";
        }

        /// <summary>
        /// ComponentVersion also appears in WebServiceIdentity; InterfaceVersion and Types appear
        /// only here.
        /// </summary>
        public static class ServiceIdentity
        {
            public const string LocalName = "ServiceIdentity";
            public const string Uri = "Uri";
            public const string IsOnline = "IsOnline";
            public const string Url = "Url";
            public const string ComponentVersion = "ComponentVersion";
            public const string InterfaceVersion = "InterfaceVersion";
            public const string Types = "Types";
        }

        /// <summary>
        /// Unlike the other filter classes, its local name keeps the full class name, and it adds
        /// Filter and Type parts.
        /// </summary>
        public static class SubscriptionFilter
        {
            public const string LocalName = "SubscriptionFilter";
            public const string Filter = "Filter";
            public const string Type = "Type";
        }

        /// <summary>
        /// SampleRate is written as "Rate" here, whereas TemporalSpan.SampleRate is written as
        /// "SampleRate", so the same member name maps to different strings in the two classes.
        /// </summary>
        public static class TemporalPoint
        {
            public const string LocalName = "TemporalPoint";
            public const string Time = "Time";
            public const string SampleRate = "Rate";
        }

        /// <summary>
        /// TicksPerSample is written as "Ticks", unlike the "TicksPerSample" field name string in
        /// KeywordField.
        /// </summary>
        public static class TemporalSampleRate
        {
            public const string LocalName = "TemporalSampleRate";
            public const string TicksPerSample = "Ticks";

        }

        /// <summary>
        /// All three part names are shortened: AbsoluteStart is "Start", MaterialOffset is "Offset"
        /// and MaterialDuration is "Duration". "Start" and "Duration" are also the strings for
        /// Keyword's StartPoint and Duration.
        /// </summary>
        public static class TemporalSegment
        {
            public const string LocalName = "TemporalSegment";
            public const string AbsoluteStart = "Start";
            public const string MaterialOffset = "Offset";
            public const string MaterialDuration = "Duration";
        }

        public static class TemporalSpan
        {
            public const string LocalName = "TemporalSpan";
            public const string TimeSpan = "TimeSpan";
            public const string SampleRate = "SampleRate";
        }

        /// <summary>
        /// Domain, Device, Location and AssetId repeat the four parts of URL; the extra part,
        /// TemporalSegment, is written as "Segment".
        /// </summary>
        public static class TemporalURI
        {
            public const string LocalName = "TemporalURI";
            public const string Domain = "Domain";
            public const string Device = "Device";
            public const string Location = "Location";
            public const string AssetId = "AssetId";
            public const string TemporalSegment = "Segment";
        }

        /// <summary>
        /// Tc is the lower-case "tc". XML names are case-sensitive, so "Tc" would not match.
        /// </summary>
        public static class Timecode
        {
            public const string LocalName = "Timecode";
            public const string Tc = "tc";
        }

        public static class Token
        {
            public const string LocalName = "Token";
            public const string Guid = "Guid";
        }

        /// <summary>
        /// TransferProtocols is written as "TransferProtocols" here but as "Protocols" in
        /// TransferServer.
        /// </summary>
        public static class TransferCompatibleType
        {
            public const string LocalName = "TransferCompatibleType";
            public const string SourcePattern = "SourcePattern";
            public const string DestinationPatterns = "DestinationPatterns";
            public const string CompatibleTypeFlags = "CompatibleTypeFlags";
            public const string TransferProtocols = "TransferProtocols";
            public const string NetworkTypes = "NetworkTypes";
            public const string LoadBalancingMethod = "LoadBalancingMethod";
        }

        /// <summary>
        /// Token and State share their strings with TransferToken.Token and TransferStatus.State.
        /// PercentComplete equals TransferStatus.PercentageCompleted despite the different member
        /// names.
        /// </summary>
        public static class TransferEvent
        {
            public const string LocalName = "TransferEvent";
            public const string EventType = "EventType";
            public const string Event = "Event";
            public const string Token = "Token";
            public const string State = "State";
            public const string PercentComplete = "PercentComplete";
        }

        /// <summary>
        /// The strings drop the suffixes the member names carry: SourceURI is "Source",
        /// DestinationURI is "Destination", TransferFlag is "Flag" and NetworkType is "Network".
        /// </summary>
        public static class TransferGoal
        {
            public const string LocalName = "TransferGoal";
            public const string SourceURI = "Source";
            public const string DestinationURI = "Destination";
            public const string TransferFlag = "Flag";
            public const string Protocol = "Protocol";
            public const string NetworkType = "Network";
        }

        /// <summary>
        /// The written names are shorter than the member names: "Goal", "Options", "Submitter",
        /// "Host", "SubmittalTime", "SourceProperties" and "Servers". Only ApplicationName keeps
        /// its own name.
        /// </summary>
        public static class TransferItem
        {
            public const string LocalName = "TransferItem";
            public const string TransferGoal = "Goal";
            public const string TransferOptions = "Options";
            public const string SubmittingUser = "Submitter";
            public const string SubmittingHost = "Host";
            public const string SubmittingDateTime = "SubmittalTime";
            public const string SourceAssetProperties = "SourceProperties";
            public const string PotentialServers = "Servers";
            public const string ApplicationName = "ApplicationName";
        }

        /// <summary>
        /// MdiName is written as "Mdi" here but as "MdiName" in TransferToken.
        /// </summary>
        public static class TransferOption
        {
            public const string LocalName = "TransferOption";
            public const string MdiName = "Mdi";
            public const string OptionName = "Name";
            public const string OptionValue = "Value";
        }

        public static class TransferOptionChoices
        {
            public const string LocalName = "TransferOptionChoices";
            public const string Name = "Name";
        }

        /// <summary>
        /// The local name drops the TransferOption prefix and is written as "EnumeratedChoices".
        /// </summary>
        public static class TransferOptionEnumeratedChoices
        {
            public const string LocalName = "EnumeratedChoices";
            public const string Name = "Name";
            public const string Choices = "Choices";
        }

        /// <summary>
        /// Likewise written as "RangeChoices", with MinValue and MaxValue shortened to "Min" and
        /// "Max".
        /// </summary>
        public static class TransferOptionRangeChoices
        {
            public const string LocalName = "RangeChoices";
            public const string Name = "Name";
            public const string MinValue = "Min";
            public const string MaxValue = "Max";
        }

        public static class TransferProtocol
        {
            public const string LocalName = "TransferProtocol";
            public const string Protocol = "Protocol";
            public const string Port = "Port";
            public const string Login = "Login";
            public const string Password = "Password";
            public const string Streams = "Streams";
            public const string Encoding = "Encoding";
            public const string PublicAddress = "PublicAddress";
            public const string UniqueId = "UniqueId";
        }

        /// <summary>
        /// ServerIP is written as "Address", and NetworkType as "Network", the same string as
        /// TransferGoal.NetworkType.
        /// </summary>
        public static class TransferServer
        {
            public const string LocalName = "TransferServer";
            public const string ServerIP = "Address";
            public const string NetworkType = "Network";
            public const string TransferProtocols = "Protocols";
        }

        /// <summary>
        /// TransferToken is written as "Token", TransferItem as "Item", PercentageCompleted as
        /// "PercentComplete" and TimeLastStateChange as "LastStateChange"; the Error part appears
        /// only here.
        /// </summary>
        public static class TransferStatus
        {
            public const string LocalName = "TransferStatus";
            public const string TransferToken = "Token";
            public const string TransferInitiator = "Initiator";
            public const string State = "State";
            public const string PercentageCompleted = "PercentComplete";
            public const string TransferItem = "Item";
            public const string Error = "Error";
            public const string TimeLastStateChange = "LastStateChange";
        }

        public static class TransferSubscriptionFilter
        {
            public const string LocalName = "TransferFilter";
        }

        /// <summary>
        /// Token is the same string used by TransferEvent.Token and TransferStatus.TransferToken.
        /// </summary>
        public static class TransferToken
        {
            public const string LocalName = "TransferToken";
            public const string MdiName = "MdiName";
            public const string Token = "Token";
        }

        /// <summary>
        /// URI and URL are separate classes with upper-case local names: URI has Url and Type
        /// parts, while URL splits into Domain, Device, Location and AssetId.
        /// </summary>
        public static class URI
        {
            public const string LocalName = "URI";
            public const string Url = "Url";
            public const string Type = "Type";
        }

        public static class URL
        {
            public const string LocalName = "URL";
            public const string Domain = "Domain";
            public const string Device = "Device";
            public const string Location = "Location";
            public const string AssetId = "AssetId";
        }

        public static class URN
        {
            public const string LocalName = "URN";
            public const string Guid = "Guid";
        }

        /// <summary>
        /// Uses "WebAddress" where ServiceIdentity has "Url"; the two strings differ.
        /// </summary>
        public static class WebServiceIdentity
        {
            public const string LocalName = "WebServiceIdentity";
            public const string Uri = "Uri";
            public const string IsOnline = "IsOnline";
            public const string WebAddress = "WebAddress";
            public const string ComponentVersion = "ComponentVersion";
        }

        /// <summary>
        /// The only nested class without a LocalName. Key and Value equal those in KeyValuePair,
        /// and Type equals URI.Type and SubscriptionFilter.Type.
        /// </summary>
        public static class XmlDictionary
        {
            public const string Key = "Key";
            public const string Value = "Value";
            public const string Type = "Type";
        }
    }
}
