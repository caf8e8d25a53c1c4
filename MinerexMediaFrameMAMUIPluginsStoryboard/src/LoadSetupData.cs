/*
 * Groups the inputs for a storyboard load into one object: XML nodes, a root URL, a
 * thumbnail-filter flag, and a frame range given as start and duration.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Storyboard
{
    public class LoadSetupData
    {
        public System.Xml.XmlNodeList nodes;
        public string rootURL;
        public bool bFilterThumbnails;
        public long startFrame;
        public long durationFrames;

        public LoadSetupData(System.Xml.XmlNodeList nodes, string rootURL, bool bFilter, long start, long duration)
        {
            this.nodes = nodes;
            this.rootURL = rootURL;
            bFilterThumbnails = bFilter;
            startFrame = start;
            durationFrames = duration;
        }
    }
}
