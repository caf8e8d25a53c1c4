using System;
using System.Runtime.InteropServices;

namespace Minerex.MediaFrame.MAMUIPlugins.Explore
{
	///<summary>
	///Events on the Explore control
	///</summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("0DD881A7-2E9A-4a98-B1E0-9645C0912B9A"), ComVisible(true)]
	public interface IExploreControlEvents
	{
		///<summary>
		///Event that is raised when the selection changes.
		///</summary>
		void SelectionChanged(object sender, SelectionChangedEventArgs args);

		/// <summary>
		/// Event that is raised when the media asset represented in the Explore
		/// tree needs to synchronize data.
		/// </summary>
		void SynchronizeExploreAsset(object sender, object asset);
	}
}
