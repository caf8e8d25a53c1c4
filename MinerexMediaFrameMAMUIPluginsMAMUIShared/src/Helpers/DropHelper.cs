using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Helpers
{
	/// <summary>
	/// Both methods apply the same key and allowed-effect rules in the same order, so a change to
	/// one must be made to the other or the drop cursor will disagree with the transfer performed.
	/// </summary>
	public class DropHelper
	{
		/// <summary>
		/// Shift wins over Ctrl when both are held; if Move is not allowed, Shift alone falls
		/// through to Copy.
		/// </summary>
		public static TransferType GetTransferTypeFromEventArgs(DragEventArgs drgevent)
		{
			// Stays None only when the source allows neither the checked Move case nor Copy.
			TransferType transType = TransferType.None;
			// use key modifiers to filter
			if ((drgevent.KeyState & 4) == 4 && (drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
			{
				// Move (shift)
				transType = TransferType.Move;
			}
			else if ((drgevent.KeyState & 8) == 8 && (drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				// Copy (ctrl)
				transType = TransferType.Copy;
			}
			else if ((drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				// default to copy
				transType = TransferType.Copy;
			}// otherwise defaults to None
			
			return transType;
		}

		/// <summary>
		/// Returned value is meant for drgevent.Effect, mirroring GetTransferTypeFromEventArgs.
		/// </summary>
		public static DragDropEffects GetDropAction(DragEventArgs drgevent)
		{
			DragDropEffects actionType = DragDropEffects.None;
			// use key modifiers to filter
			if ((drgevent.KeyState & 4) == 4 && (drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
			{
				// Move (shift)
				actionType = DragDropEffects.Move;
			}
			else if ((drgevent.KeyState & 8) == 8 && (drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				// Copy (ctrl)
				actionType = DragDropEffects.Copy;
			}
			else if ((drgevent.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				// default to copy
				actionType = DragDropEffects.Copy;
			}// otherwise defaults to None
			
			return actionType;
		}

	}
}
