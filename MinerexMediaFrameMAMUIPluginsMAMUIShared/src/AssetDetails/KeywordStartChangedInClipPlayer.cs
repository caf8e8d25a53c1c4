using System;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.AssetDetails
{
    /// <summary>
    /// Event handler event for Keyword Start Changed.
    /// </summary>
    public delegate void KeywordStartChangedInClipPlayer(Guid g, ImageVideoTimeReference ivtr);
}
