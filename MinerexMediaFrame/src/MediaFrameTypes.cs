/*
 * Exposes the version number of the assembly containing this class.
 */
using System;
using System.Reflection;

namespace Minerex.MediaFrame
{
    public static class MediaFrameTypes
    {
        public static Version Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }
    }
}
