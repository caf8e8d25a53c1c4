/*
 * Describes a date as today, as a fixed date, or as a span of days, weeks, months or years before
 * or after now. It turns that description into a concrete DateTime or into a display string. The
 * type field selects which other fields matter: SpecificDateTime only for a fixed date, amount and
 * units only for the two relative types. Display text comes from localized resources and from the
 * shared resource manager's unit descriptions.
 */
using System;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time
{
    public class DateTimeSpecification
    {
        private DateTimeSpecificationType m_Type;

        private DateTime m_SpecificDateTime;

        private int m_RelativeTimeAmount;
        private DateTimeUnits m_RelativeTimeUnits;

        /// <summary>
        /// Defaults to today, with the relative fields preset to one week.
        /// </summary>
        public DateTimeSpecification()
        {
            m_Type = DateTimeSpecificationType.Today;
            m_SpecificDateTime = DateTime.Today;
            m_RelativeTimeAmount = 1;
            m_RelativeTimeUnits = DateTimeUnits.Week;
        }

        public DateTimeSpecification( DateTime dt )
        {
            m_Type = DateTimeSpecificationType.SpecificDate;
            m_SpecificDateTime = dt;
            m_RelativeTimeAmount = 1;
            m_RelativeTimeUnits = DateTimeUnits.Day;
        }

        public DateTimeSpecificationType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public DateTime SpecificDateTime
        {
            get { return m_SpecificDateTime; }
            set { m_SpecificDateTime = value; }
        }

        public int RelativeTimeAmount
        {
            get { return m_RelativeTimeAmount; }
            set { m_RelativeTimeAmount = value; }
        }

        public DateTimeUnits RelativeTimeUnits
        {
            get { return m_RelativeTimeUnits; }
            set { m_RelativeTimeUnits = value; }
        }

        /// <summary>
        /// Today and SpecificDate resolve to midnight of their day, while the relative types keep
        /// the current time of day; an unhandled type yields DateTime.MinValue.
        /// </summary>
        public DateTime GetResolvedDateTime()
        {
	        DateTime dtReturn = DateTime.MinValue;
	        switch (m_Type)
	        {
		        case DateTimeSpecificationType.Today:
			        dtReturn = DateTime.Today;
			        break;
		        case DateTimeSpecificationType.PastRelativeRange:
        		case DateTimeSpecificationType.FutureRelativeRange:
			        {
				        dtReturn = GetRelativeDateTime();
			        }
			        break;
        		case DateTimeSpecificationType.SpecificDate:
			        dtReturn = m_SpecificDateTime.Date;
			        break;
	        }
	    
            return dtReturn;
        }

        private DateTime GetRelativeDateTime()
        {
	        DateTime dtNow = DateTime.Now;

	        // The sign comes from the type, and a negative amount reverses it; for example,
	        // PastRelativeRange with 2 Weeks gives now minus 14 days.
	        int iRelativeDirection = 1;
	        if ( m_Type == DateTimeSpecificationType.PastRelativeRange )
	        {
		        iRelativeDirection = -1;
	        }
	        switch ( m_RelativeTimeUnits )
	        {
		        case DateTimeUnits.Day:
			        dtNow = dtNow.AddDays(iRelativeDirection * m_RelativeTimeAmount);
			        break;
		        case DateTimeUnits.Week:
			        dtNow = dtNow.AddDays(iRelativeDirection * m_RelativeTimeAmount * 7);
			        break;
		        case DateTimeUnits.Month:
			        // AddMonths and AddYears clamp to the last valid day, so one month before
			        // March 31 lands at the end of February.
			        dtNow = dtNow.AddMonths(iRelativeDirection * m_RelativeTimeAmount);
			        break;
		        case DateTimeUnits.Year:
			        dtNow = dtNow.AddYears(iRelativeDirection * m_RelativeTimeAmount);
			        break;
	        }

	        return dtNow;
        }

        public override string ToString()
        {
	        string strResult = "";

	        // An unhandled type returns the empty string.
	        switch ( Type )
	        {
		        case DateTimeSpecificationType.Today:
			        strResult = Resources.DateTimeSpec_Today;
			        break;
		        case DateTimeSpecificationType.PastRelativeRange:
			        strResult = Resources.DateSpec_InTheLast + " ";
			        strResult += FormatRelativeTimePeriodDisplayString( m_RelativeTimeAmount, m_RelativeTimeUnits );
			        break;
		        case DateTimeSpecificationType.FutureRelativeRange:
			        strResult = Resources.DateSpec_InTheNext + " ";
			        strResult += FormatRelativeTimePeriodDisplayString( m_RelativeTimeAmount, m_RelativeTimeUnits );
			        break;
		        case DateTimeSpecificationType.SpecificDate:
			        strResult = m_SpecificDateTime.ToShortDateString();
			        break;
	        }

	        return strResult;
        }

        private string FormatRelativeTimePeriodDisplayString(int iNumUnits, DateTimeUnits units)
        {
	        string strResult = string.Empty;

	        // Only amounts above 1 get a number prefix and a trailing "s": 3 Days gives "3 " plus
	        // the Day description plus "s", while 1, 0 or a negative amount gives the bare
	        // description.
	        if ( iNumUnits > 1 )
	        {
		        strResult += iNumUnits.ToString() + " ";
	        }

	        strResult += MAMUISharedResourceManager.GetInstance().GetDateTimeUnitsDescription(units);

	        if ( iNumUnits > 1 )
	        {
		        strResult += "s";
	        }

	        return strResult;
        }
    }
}
