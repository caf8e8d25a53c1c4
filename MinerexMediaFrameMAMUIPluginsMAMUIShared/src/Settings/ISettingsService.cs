using System;
using Minerex.NewsBrowse.SettingsManager.Proxy;


namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings
{
	/// <summary>
	/// Internal interface; SettingsService is its public implementation. Values are XML text from
	/// XmlSerializer. Deserialize returns null when the value is missing or will not parse.
	/// </summary>
	interface ISettingsService
	{
		/// <summary>
		/// Serializes the specified object.
		/// </summary>
		/// <param name="tag">The tag.</param>
		/// <param name="objectToSerialize">The object to serialize.</param>
		/// <param name="isGlobal">if set to <c>true</c> [is global].</param>
		void Serialize(string tag, object objectToSerialize, bool isGlobal);

		/// <summary>
		/// Deserializes the object stored under the specified tag.
		/// </summary>
		/// <param name="tag">The tag.</param>
		/// <param name="objectType">Type of the object.</param>
		/// <param name="isGlobal">if set to <c>true</c> [is global].</param>
		object Deserialize(string tag, Type objectType, bool isGlobal);
	}
}
