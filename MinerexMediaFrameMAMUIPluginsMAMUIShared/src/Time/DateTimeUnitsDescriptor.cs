/*
 * Pairs a DateTimeUnits value with its description, which is looked up once at construction and
 * suffixed with "(s)", and returns that description from ToString so the object displays directly
 * as text.
 */
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time
{
    public class DateTimeUnitsDescriptor
    {
        private DateTimeUnits m_Units;
        private string m_Description;

        public DateTimeUnitsDescriptor(DateTimeUnits units)
        {
            this.m_Units = units;
            this.m_Description = MAMUISharedResourceManager.GetInstance().GetDateTimeUnitsDescription(units) + "(s)";
        }

        public DateTimeUnits Units
        {
            get { return m_Units; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
