namespace Minerex.NewsBrowse.SettingsManager.Proxy {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;


    /// <summary>
    /// A node of a settings tree: a Key, a Value (XML text of a serialized object) and child
    /// settings. Paths join child keys with ':', e.g. "A:B:C", relative to this node.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://minerex.net/SettingsManager")]
    public class Setting {
        
        /// <summary>
        /// A new tree's root is named "ROOT", the name the settings viewer strips from node paths.
        /// </summary>
        private string keyField = "ROOT";
        
        private string valueField;
        
        /// <summary>
        /// Never null, so callers can enumerate the children of a leaf.
        /// </summary>
        private List<Setting> subSettingsField = new List<Setting>();
        
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public List<Setting> SubSettings {
            get {
                return this.subSettingsField;
            }
            set {
                this.subSettingsField = (value != null) ? value : new List<Setting>();
            }
        }
        
        /// <summary>
        /// Returns the setting at path below this one, or null when any part of it is missing.
        /// </summary>
        public Setting GetChild(string path) {
            Setting current = this;
            foreach (string key in path.Split(':')) {
                current = current.FindSubSetting(key);
                if (current == null) {
                    return null;
                }
            }
            return current;
        }
        
        /// <summary>
        /// Returns the Value at path, or null when the setting is missing.
        /// </summary>
        public string GetValue(string path) {
            Setting child = GetChild(path);
            return (child != null) ? child.Value : null;
        }
        
        /// <summary>
        /// Sets the Value at path, creating the missing settings along it.
        /// </summary>
        public void SetValue(string path, string value) {
            Setting current = this;
            foreach (string key in path.Split(':')) {
                Setting next = current.FindSubSetting(key);
                if (next == null) {
                    next = new Setting();
                    next.Key = key;
                    current.SubSettings.Add(next);
                }
                current = next;
            }
            current.Value = value;
        }
        
        /// <summary>
        /// Removes the setting at path with its subtree; a missing setting is ignored.
        /// </summary>
        public void RemoveChild(string path) {
            int split = path.LastIndexOf(':');
            Setting parent = (split < 0) ? this : GetChild(path.Substring(0, split));
            if (parent != null) {
                Setting child = parent.FindSubSetting(path.Substring(split + 1));
                if (child != null) {
                    parent.SubSettings.Remove(child);
                }
            }
        }
        
        private Setting FindSubSetting(string key) {
            foreach (Setting s in SubSettings) {
                if (s.Key == key) {
                    return s;
                }
            }
            return null;
        }
    }
}
