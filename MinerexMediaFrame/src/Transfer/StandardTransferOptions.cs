/*
 * Names the standard transfer option keys and the two copy-depth values, and maps each key to the
 * .NET type its value should have.
 */
using System;

namespace Minerex.MediaFrame.Transfer
{
    public class StandardTransferOptions
    {
        public const string CopyDepth = "CopyDepth";
        public const string Priority = "Priority";
        // partial transfer start and end time, using TemporalPoint structure
        public const string PartialTransfer_Start = "PartialTransfer.TemporalPointStart";
        public const string PartialTransfer_End = "PartialTransfer.TemporalPointEnd";

        // values for copydepth
        public static class CopyDepthValues
        {
            public const string Deep = "Deep";
            public const string Shallow = "Shallow";
        }

        // dotnet type for each of the standard options
        public static Type GetType(string propertyName)
        {
            // Names are matched with ordinal, case-sensitive string equality, so "priority" or any
            // unknown key falls through and null is returned.
            Type type = null;
            if(propertyName == CopyDepth)
            {
                type = typeof(String);
            }
            else if(propertyName == Priority)
            {
                type = typeof(PriorityEnum);
            }
            else if(propertyName == PartialTransfer_Start || propertyName == PartialTransfer_End)
            {
                // Both partial-transfer bounds share one value type, TemporalPoint.
                type = typeof(TemporalPoint);
            }
            return type;
        }
    }
}
