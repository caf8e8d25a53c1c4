/*
 * Holds a name and a global flag for a default saved search; the parameterless constructor names
 * it "Default" with the flag false, the other takes both values as given.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    public class DefaultSavedSearch
    {
        private bool m_bGlobal;
        private string m_Name;

        public DefaultSavedSearch()
        {
            m_Name = "Default";
        }
        public DefaultSavedSearch(bool bGlobal, string name)
        {
            m_bGlobal = bGlobal;
            m_Name = name;
        }

        public bool Global
        {
            get { return m_bGlobal;} set {m_bGlobal = value;}
        }

        public string Name
        {
            get { return m_Name;} set {m_Name = value;}
        }
    }
}
