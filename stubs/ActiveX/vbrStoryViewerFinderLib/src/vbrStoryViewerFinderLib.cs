// Stand-in for vbrStoryViewerFinderLib, the COM interop of the story viewer's finder component.
// The script view creates a vbrStoryViewerFinderClass and hands it to the story viewer's StoryViewerFinder
// property; nothing calls a member of it, so neither type has any.
namespace vbrStoryViewerFinderLib
{
    public interface vbrStoryViewerFinder
    {
    }

    public class vbrStoryViewerFinderClass : vbrStoryViewerFinder
    {
    }
}
