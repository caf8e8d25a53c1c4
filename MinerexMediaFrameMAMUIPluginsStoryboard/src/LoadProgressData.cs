/*
 * Pairs a batch of StoryboardItem objects with a percent-complete value, so both can be passed as
 * a single progress report.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Storyboard
{
    public class LoadProgressData
    {
        public StoryboardItem[] items;
        public int percentComplete;

        public LoadProgressData(StoryboardItem[] items, int percentComplete)
        {
            this.items = items;
            this.percentComplete = percentComplete;
        }
    }
}
