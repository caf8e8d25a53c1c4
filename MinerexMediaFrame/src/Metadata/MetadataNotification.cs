/*
 * Carries a metadata change event: its type, the URN and URI involved, flags saying whether
 * metadata, keywords or component URIs changed, and the names of the changed fields. Every value
 * is set by the constructor and can be replaced later through a settable property, so the object
 * stays mutable after it is built.
 */
using System;

namespace Minerex.MediaFrame.Metadata
{
    [Serializable]
    public class MetadataNotification : MediaFrameNotification
    {
        protected MetadataEventType type;
        protected URN urn;
        protected URI uri;
        protected bool bMetadataUpdated;
        protected String[] fieldNames;
        protected bool bKeywordsUpdated;
        protected bool bComponentURIsUpdated;

        public MetadataNotification(URI source, 
                                    MetadataEventType eventType, 
                                    URN urn, 
                                    URI uri, 
                                    bool bMetadataUpdated, 
                                    String[] fieldNames,
                                    bool bKeywordsUpdated, 
                                    bool bComponentURIsUpdated)
            : base(source)
        {
            // sourceUri is an inherited field, filled here as well as being handed to the base
            // constructor.
            this.sourceUri = source;
            this.type = eventType;
            this.urn = urn;
            this.uri = uri;
            this.bMetadataUpdated = bMetadataUpdated;
            // The array is kept by reference, not copied, so later edits by the caller to its
            // elements show through FieldNames.
            this.fieldNames = fieldNames;
            this.bKeywordsUpdated = bKeywordsUpdated;
            this.bComponentURIsUpdated = bComponentURIsUpdated;
        }

        public MetadataEventType EventType
        {
            get { return type; }
            set { type = value; }
        }

        public URN URN
        {
            get { return urn; }
            set { urn = value; }
        }

        public URI URI
        {
            get { return uri; }
            set { uri = value; }
        }

        public bool MetadataUpdated
        {
            get { return bMetadataUpdated; }
            set { bMetadataUpdated = value; }
        }

        /// <summary>
        /// Holds whatever the caller passed, null included; no empty array is substituted.
        /// </summary>
        public String[] FieldNames
        {
            get { return fieldNames; }
            set { fieldNames = value; }
        }

        public bool KeywordsUpdated
        {
            get { return bKeywordsUpdated; }
            set { bKeywordsUpdated = value; }
        }

        public bool ComponentURIsUpdated
        {
            get { return bComponentURIsUpdated; }
            set { bComponentURIsUpdated = value; }
        }
    }
}
