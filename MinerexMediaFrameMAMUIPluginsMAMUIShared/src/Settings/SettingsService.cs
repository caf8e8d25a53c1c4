/*
 * Keeps two in-memory Setting trees, one for the user and one global, that callers read and write
 * as XML-serialized values under tag paths, and syncs them with a settings web service. Initialize
 * builds the proxy from the shared server address, loads once, then starts one thread that reloads
 * every minute and another that stores both trees whenever an edit queues a save. Per-tree dirty
 * flags and version counters stop a reload from overwriting edits the server has not yet
 * acknowledged. Cleanup stops both threads and waits for a last store.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.NewsBrowse.SettingsManager.Proxy;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings
{
	/// <summary>
	/// 	<para>
	/// Implementation of ISettingsService
	/// </para>
	/// </summary>
	public class SettingsService : SharedObjectsBase, ISettingsService
	{
		/// <summary>
		/// Null when no server address is set or a connect or the first load attempt failed; loads
		/// and saves are then skipped.
		/// </summary>
		SettingsManagerWebInterface m_settingsMgrSvc;
		string m_serverAddress;

		/// <summary>
		/// Thread safe lock objects
		/// </summary>
		object m_globalSettingsSync = new object();
		object m_userSettingsSync = new object();
		/// <summary>
		/// Roots of the two trees; a reload swaps in a new root object rather than editing the old
		/// one.
		/// </summary>
		Setting m_userSettings;
		Setting m_globalSettings;

		/// <summary>
		/// Settings are stored and retrieved via a background thread
		/// </summary>
		Thread m_reloadThread;
		Thread m_saveThread;
		ManualResetEvent m_reloadThreadKiller;
		ManualResetEvent m_saveThreadKiller;
		ManualResetEvent m_saveQueued;

		/// <summary>
		/// Set by each edit and cleared only by a store callback whose captured version still
		/// matches; while set, reloads leave the local root alone.
		/// </summary>
		bool m_userSettingsDirty;
		bool m_globalSettingsDirty;
		/// <summary>
		/// Bumped on every edit and passed as a store's async state, e.g. a store begun at 3 that
		/// completes after an edit made it 4 leaves the tree dirty.
		/// </summary>
		int m_userSettingsVersion;
		int m_globalSettingsVersion;
		/// <summary>
		/// Latest pending store per tree; Cleanup waits only on these most recent ones.
		/// </summary>
		IAsyncResult m_userStoreResult;
		IAsyncResult m_globalStoreResult;
		/// <summary>
		/// False until a load succeeds; while false, a failed load discards the proxy.
		/// </summary>
		bool m_settingsLoaded;

		/// <summary>
		/// volatile so the unlocked first check in GetInstance sees a fully published instance.
		/// </summary>
		private static volatile SettingsService instance;

		/// <summary>
		/// Provides the instance of this service
		/// </summary>
		/// <returns>The instance of this service</returns>
		public static SettingsService GetInstance()
		{
			// The outer test skips the lock once created; the inner one stops two threads that
			// both saw null from each constructing an instance.
			if (instance == null)
			{
				lock (typeof(SettingsService))
				{
					if (instance == null)
					{
						instance = new SettingsService();
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// Private, so GetInstance is the only way in; roots start empty and every event starts
		/// unsignalled.
		/// </summary>
		private SettingsService()
		{
			m_userSettings = new Setting();
			m_globalSettings = new Setting();

			m_reloadThreadKiller = new ManualResetEvent(false);
			m_saveThreadKiller = new ManualResetEvent(false);
			m_saveQueued = new ManualResetEvent(false);
		}

		/// <summary>
		///		Inherited from SharedObjectsBase
		///		Initializes the service
		/// </summary>
		public override void Initialize()
		{
			m_serverAddress = ServerAddressService.GetInstance().GetServerAddress();

			// Create the new service interface
			if (m_serverAddress.Length > 0)
			{
				// With an empty address no proxy is made, so every load and save does nothing.
				try
				{

					m_settingsMgrSvc =
						new SettingsManagerWebInterface(m_serverAddress);
					m_settingsMgrSvc.Timeout =
						ServerAddressService.GetInstance().Timeout;
				}
				catch (Exception e)
				{
					// A constructor failure is logged and leaves the proxy null, disabling
					// syncing.
					LogEvent(this, EventType.User, EventSeverity.Warning,
						"Failed to connect to license manager: " + e.Message);
					m_settingsMgrSvc = null;
				}
			}

			m_settingsLoaded = false;
			// The first load runs on the calling thread, so a reachable server's settings are in
			// memory before Initialize returns.
			LoadSettings();
			
			// Reset lets Initialize start threads again after a Cleanup has signalled these
			// events.
			m_reloadThreadKiller.Reset();
			m_reloadThread = new Thread(LoadSettingsLoop);
			m_reloadThread.Start();

			m_saveThreadKiller.Reset();
			m_saveThread = new Thread(SaveSettingsThread);
			m_saveThread.Start();

			base.Initialize();
		}

		/// <summary>
		///		Inherited from SharedObjectsBase
		///		Cleanup before the service is destroyed
		/// </summary>
		public override void Cleanup()
		{
			// Each thread is stopped and joined before the final save so neither runs alongside
			// it.
			m_reloadThreadKiller.Set();
			m_reloadThread.Join();

			m_saveThreadKiller.Set();
			m_saveThread.Join();

			// Begins one last store of each tree, then blocks up to Timeout milliseconds per tree
			// for it to finish.
			SaveSettings();
			WaitForStore(m_userStoreResult);
			WaitForStore(m_globalStoreResult);

			base.Cleanup();
		}

		private static void WaitForStore(IAsyncResult result)
		{
			if (result != null)
				result.AsyncWaitHandle.WaitOne(ServerAddressService.GetInstance().Timeout, false);
		}

		private void LoadSettingsLoop()
		{
			// WaitOne returns false after the 60000 ms timeout, triggering a reload, and true once
			// Cleanup signals; the first periodic reload comes a minute after Initialize.
			while (false == m_reloadThreadKiller.WaitOne(1000 * 60, true))
			{
				LoadSettings();
			}
		}

		private void SaveSettingsThread()
		{
			WaitHandle[] events = new WaitHandle[2]
			{
				m_saveQueued,
				m_saveThreadKiller 
			}; 

			// WaitAny returns 0 for a queued save and 1 for the stop signal; with both set it
			// returns the lower index, so a pending save still runs before exit.
			while (0 == WaitHandle.WaitAny(events))
			{
				// Reset before saving, so an edit made during the save signals again and causes
				// another pass.
				m_saveQueued.Reset();
				SaveSettings();
			}
		}

		private void LoadSettings()
		{
			if (m_settingsMgrSvc != null)
			{
				try
				{
					// This branch reads straight into the field, and skips the read while local
					// edits are unsaved.
					if (null == m_globalSettings)
					{
						if (false == this.m_globalSettingsDirty &&
							false == m_settingsMgrSvc.RetrieveGlobalSettings(ref m_globalSettings))
						{
							throw new Exception(
								"RetrieveGlobalSettings() failed - check server logs for more details"
							);
						}
					}
					else
					{
						// Fetched into a temporary outside the lock so readers are not blocked
						// during the call, then swapped in only if no unsaved edit exists.
						Setting gsTemp = null;

						if (!m_settingsMgrSvc.RetrieveGlobalSettings(ref gsTemp))
						{
							throw new Exception(
								"RetrieveGlobalSettings() failed - check server logs for more details"
							);
						}
						lock (m_globalSettingsSync)
						{
							if (!m_globalSettingsDirty)
								m_globalSettings = gsTemp;
						}						
					}

					if (null == m_userSettings)
					{
						
						if (false == m_userSettingsDirty &&
							false == m_settingsMgrSvc.RetrieveUserSettings(ref m_userSettings))
						{
							throw new Exception(
								"RetrieveUserSettings() failed - check server logs for more details"
							);
						}
					}
					else
					{
						Setting usTemp = null;

						if (!m_settingsMgrSvc.RetrieveUserSettings(ref usTemp))
						{
							throw new Exception(
								"RetrieveUserSettings() failed - check server logs for more details"
							);
						}
						lock (m_userSettingsSync)
						{
							if (!m_userSettingsDirty)
								m_userSettings = usTemp;
						}
					}
					// Reached only when both reads succeeded; a failed global read also skips the
					// user read this round.
					LogSuccessfulCommunication();
					m_settingsLoaded = true;
				}
				catch (Exception e)
				{
					// A failure before any load has succeeded drops the proxy, which disables all
					// further loads and saves until Initialize runs again.
					if (!m_settingsLoaded)
						m_settingsMgrSvc = null;

					LogEvent(this, EventType.User, EventSeverity.Warning,
						"Failed to retrieve settings: " + e.Message);
				}
			}
		}

		/// <summary>
		/// Runs on completion; clears the dirty flag under the lock only if the store succeeded and
		/// no edit followed it.
		/// </summary>
		private void AsyncUserStoredCallback(IAsyncResult result)
		{
			try
			{
				// A failed store returns early, leaving the tree dirty so reloads keep the local
				// copy.
				m_settingsMgrSvc.EndStoreUserSettings(result);
			}
			catch (Exception e)
			{
				LogEvent(this, EventType.User, EventSeverity.Warning,
					"Failed to store settings: " + e.Message);
				return;
			}
			lock (m_userSettingsSync)
			{
				// AsyncState carries the boxed version passed to BeginStoreUserSettings.
				if (m_userSettingsVersion == (int)result.AsyncState)
					m_userSettingsDirty = false;
			}
		}

		private void AsyncGlobalStoredCallback(IAsyncResult result)
		{
			try
			{
				m_settingsMgrSvc.EndStoreGlobalSettings(result);
			}
			catch (Exception e)
			{
				LogEvent(this, EventType.User, EventSeverity.Warning,
					"Failed to store settings: " + e.Message);
				return;
			}
			lock (m_globalSettingsSync)
			{
				if (m_globalSettingsVersion == (int)result.AsyncState)
					m_globalSettingsDirty = false;
			}
		}


		/// <summary>
		/// Starts stores of both trees whether or not they are dirty; completion is handled by the
		/// callbacks.
		/// </summary>
		private void SaveSettings()
		{
			if (m_settingsMgrSvc != null)
			{
				try
				{
					lock(m_userSettingsSync)
					{
						// Begun inside the lock so the tree handed over and the captured version
						// match the same edit state.
						m_userStoreResult = m_settingsMgrSvc.BeginStoreUserSettings(
							m_userSettings, AsyncUserStoredCallback, m_userSettingsVersion
					);
					}
					lock(m_globalSettingsSync)
					{
						m_globalStoreResult = m_settingsMgrSvc.BeginStoreGlobalSettings(
							m_globalSettings, AsyncGlobalStoredCallback, m_globalSettingsVersion
						);
					}
					LogSuccessfulCommunication();
				}
				catch (Exception e)
				{
					LogEvent(this, EventType.User, EventSeverity.Warning,
						"Failed to store settings: " + e.Message);
				}
			}
		}

		/// <summary>
		/// Gets the setting at the given path, or the root setting if the path is empty
		/// </summary>
		public Setting GetSetting(string tagPath, bool isGlobal)
		{
			// Only the lookup is locked; an empty path hands back the live root object, which a
			// later reload may replace.
			if (isGlobal)
			{
				lock (m_globalSettingsSync)
				{
					if (string.IsNullOrEmpty(tagPath))
					{
						return m_globalSettings;
					}
					else
					{
						return m_globalSettings.GetChild(tagPath);
					}
				}
			}
			else
			{
				lock (m_userSettingsSync)
				{
					if (string.IsNullOrEmpty(tagPath))
					{
						return m_userSettings;
					}
					else
					{
						return m_userSettings.GetChild(tagPath);
					}
				}
			}
			
		}

		/// <summary>
		/// Deserializes each direct child's XML value as objectType; an empty list means the parent
		/// is missing, null means something threw, and no partial list is returned.
		/// </summary>
		public List<object> GetChildObjects(string tagPath, Type objectType, bool isGlobal)
		{
			try
			{
				List<object> list = new List<object>();

				// Get the parent setting
				Setting setting = GetSetting(tagPath, isGlobal);
				if (setting == null)
					return list;

				// Go through all the child settings
				foreach (Setting childSetting in setting.SubSettings)
				{
					// Get the value (xml) of the setting
					string xmlValue = childSetting.Value;

					XmlSerializer xs = new XmlSerializer(objectType);
					System.IO.StringReader sr = new System.IO.StringReader(xmlValue);
					XmlTextReader xmlReader = new XmlTextReader(sr);
					// A null resolver stops the reader from fetching external resources named in
					// the XML.
					xmlReader.XmlResolver = null;
					object deserializedObject = xs.Deserialize(xmlReader);
					if (deserializedObject != null)
					{
						list.Add(deserializedObject);
					}
				}
				return list;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Lists the keys of direct children; empty if the parent is missing, null if anything
		/// throws.
		/// </summary>
		public List<string> GetChildKeys(string tagPath, bool isGlobal)
		{
			try
			{
				List<string> listToReturn = new List<string>();

				// Get the parent setting
				Setting setting = GetSetting(tagPath, isGlobal);
				if (setting == null)
					return listToReturn;

				// Go through all the child settings
				foreach (Setting childSetting in setting.SubSettings)
				{
					// Get the key of the setting
					listToReturn.Add(childSetting.Key);
				}
				return listToReturn;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null when the value is missing, empty or fails to parse; every exception is
		/// swallowed.
		/// </summary>
		public object Deserialize(string tagPath, Type objectType, bool isGlobal)
		{
			try
			{
				string value = string.Empty;

				if (isGlobal)
				{
					lock (m_globalSettingsSync)
					{
						value = m_globalSettings.GetValue(tagPath);
					}
				}
				else
				{
					lock (m_userSettingsSync)
					{
						value = m_userSettings.GetValue(tagPath);
					}
				}

				if (string.IsNullOrEmpty(value))
				{
					return null;
				}

				XmlSerializer xs = new XmlSerializer(objectType);
				System.IO.StringReader sr = new System.IO.StringReader(value);
				XmlTextReader xmlReader = new XmlTextReader(sr);
				xmlReader.XmlResolver = null;
				return xs.Deserialize(xmlReader);
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Setting an already-set event changes nothing, so several edits before the save thread
		/// wakes produce one save.
		/// </summary>
		private void QueueSave()
		{
			m_saveQueued.Set();
		}

		/// <summary>
		/// Stores the object's runtime type as XML under tagPath, marks the tree dirty and queues a
		/// background save; failures are logged, not thrown.
		/// </summary>
		public void Serialize(string tagPath, object objectToSerialize, bool isGlobal)
		{
			try
			{
				XmlSerializer serializer = new XmlSerializer(objectToSerialize.GetType());

				StringBuilder builder = new StringBuilder();
				XmlWriter writer = XmlWriter.Create(builder);

				serializer.Serialize(writer, objectToSerialize);

				string value = builder.ToString();

				if (isGlobal)
				{
					lock (m_globalSettingsSync)
					{
						m_globalSettings.SetValue(tagPath, value);
						m_globalSettingsDirty = true;
						m_globalSettingsVersion++;
					}
				}
				else
				{
					lock (m_userSettingsSync)
					{
						m_userSettings.SetValue(tagPath, value);
						m_userSettingsDirty = true;
						m_userSettingsVersion++;
					}
				}
				QueueSave();
			}
			catch (Exception e)
			{
				string message =
					"Failed to serialize " +
					(isGlobal ? "Global " : " User-specific ") +
					" object " +
					tagPath +
					" (" + objectToSerialize.GetType().ToString() + "):  " +
					e.Message;

				LogEvent(this, EventType.User, EventSeverity.Warning, message);
			}
		}

		/// <summary>
		/// Same dirty, version and save steps as Serialize, but with no catch, so any exception
		/// reaches the caller.
		/// </summary>
		public void Remove(string tagPath, bool isGlobal)
		{
			if (isGlobal)
			{
				lock (m_globalSettingsSync)
				{
					m_globalSettings.RemoveChild(tagPath);
					m_globalSettingsDirty = true;
					m_globalSettingsVersion++;
				}
			}
			else
			{
				lock (m_userSettingsSync)
				{
					m_userSettings.RemoveChild(tagPath);
					m_userSettingsDirty = true;
					m_userSettingsVersion++;
				}
			}
			QueueSave();
		}

		/// <summary>
		/// Appends a block for s, then each descendant depth-first, joining keys with a colon, e.g.
		/// child Grid under Layout prints as Layout:Grid.
		/// </summary>
		public void DumpSetting(string path, StringBuilder sb, Setting s)
		{
			sb.AppendLine("--------------------------------------");
			sb.AppendLine(path);
			sb.AppendLine("--------------------------------------");
			sb.AppendLine(s.Value);
			sb.AppendLine("");

			if (s.SubSettings != null)
			{
				foreach (Setting ss in s.SubSettings)
				{
					DumpSetting(path + ":" + ss.Key, sb, ss);
				}
			}
		}

		/// <summary>
		/// Prints each top-level child and its subtree; the root's own value is not printed, and a
		/// root with no children gives an empty string.
		/// </summary>
		public string Dump(bool isGlobal)
		{
			StringBuilder sb = new StringBuilder();

			Setting searchSetting;
			if (isGlobal)
			{
                searchSetting = this.m_globalSettings;
                lock (this.m_globalSettings)
                {
                    if (m_globalSettings.SubSettings != null)
                    {
                        foreach (Setting s in searchSetting.SubSettings)
                        {
                            DumpSetting(s.Key, sb, s);
                        }
                    }
                }

			}
			else
			{
				searchSetting = this.m_userSettings;

                lock (this.m_userSettings)
                {
                    if (searchSetting.SubSettings != null)
                    {
                        foreach (Setting s in searchSetting.SubSettings)
                        {
                            DumpSetting(s.Key, sb, s);
                        }
                    }
                }
			}



			return sb.ToString();
		}
	}
}
