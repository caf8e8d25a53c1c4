/*
 * Gives explorer views a shared permission check and string helpers for slash-separated locations.
 * A lazily created single instance looks up the license service once and keeps it in a static
 * field. Both permission methods retry that lookup if it is missing, then decide per action from
 * whether the user holds the configurator role. The static location helpers split a path into
 * body/separator segments and join them back, so that splitting and rebuilding returns the same
 * text. GetUriToolTip formats a URI's properties as multi-line tooltip text.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using LicenseManagerService = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing.LicenseManagerService;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Explore
{
    public  class ExploreHelper
    {
		/// <summary>
		/// Marked volatile so the unlocked null check in GetInstance never sees an instance that is
		/// only partly built.
		/// </summary>
		private static volatile ExploreHelper m_instance;

        /// <summary>
        /// Shared by every caller; it stays null while the service cannot be obtained, and the
        /// permission methods treat that as "deny everything".
        /// </summary>
        private static LicenseManagerService m_licenseService = null;
        #region public methods

        /// <summary>
        /// Gets the single instance of the helper.
        /// </summary>
        /// <returns></returns>
        public static ExploreHelper GetInstance()
        {
            // Double-checked locking: the outer check avoids taking the lock once the instance
            // exists, and the inner check stops two threads that both passed the outer check from
            // each building one.
            if (m_instance == null)
            {
                lock (typeof(ExploreHelper))
                {
                    if (m_instance == null)
                    {
                        m_instance = new ExploreHelper();
                    }
                }
            }
            return m_instance;
        }

        #endregion

        #region private methods

        private ExploreHelper()
        {
            // Sets the resource culture before any resource string is read, so tooltip labels
            // follow the application's current culture.
            Resources.Culture = Application.CurrentCulture;
            GetLicenseService();
        }
        /// <summary>
        /// Get License Service
        /// </summary>
        private void GetLicenseService()
        {
            // Any exception from the service lookup is swallowed and leaves the field as it was,
            // so a failed lookup is tried again on the next permission check instead of failing
            // construction.
            try
            {
                m_licenseService = LicenseManagerService.GetInstance();
                
            }
            catch (Exception)
            {
                
            }
        }

        ~ExploreHelper()
        {
            m_instance = null;
        }

        
        /// <summary>
        /// Returns whether a context-menu action may be offered in the explorer tree.
        /// </summary>
        public bool IsActionAllowed (ExploreAction action)
        {
            // Retries a lookup that failed earlier; if it still fails, every action is refused,
            // even those that are otherwise always allowed.
            if (m_licenseService == null)
            {
                GetLicenseService();
            }

            if (m_licenseService == null)
            {
                return false;
            }
            bool isActionAllowed = false;
            string errorMessage = string.Empty;
            // The role check runs once, before the switch, whatever the action; the error message
            // it returns is not used.
            bool isUserLicensed = m_licenseService.IsUserAssignedRoleLicensed(Role.MediaFrameSEConfigurator, out errorMessage);
            switch (action)
            {
                // Rename, Delete, NewFolder, Remove, AddToGlobalFavorites and Paste are allowed
                // only for a licensed configurator.
                case ExploreAction.Rename:						           //Rename
                    if (isUserLicensed)
                    {
                       
                        isActionAllowed = true;
                    }
                    break;
                case ExploreAction.Delete:						         //Delete
                    if (isUserLicensed)
                    {
                        
                        isActionAllowed = true;
                    }
                    break;
                case ExploreAction.NewFolder:					        //New Folder
                    if (isUserLicensed)
                    {
                        
                        isActionAllowed = true;
                    }
                    break;
                // MoveUp and MoveDown leave the result false, so they are refused here for every
                // user.
                case ExploreAction.MoveUp:						
                    break;
                case ExploreAction.MoveDown:					
                    break;
                case ExploreAction.Remove:						             // Remove from Favorites
                    if (isUserLicensed)
                    {
                        isActionAllowed = true;
                    }
                    break;
                // Properties, AddToPersonalFavorites and Explore are allowed for every user once
                // the service is available.
                case ExploreAction.Properties:				         //Properties
                    isActionAllowed = true;
                    break;
                case ExploreAction.AddToPersonalFavorites:      //Add to Personal Favorites
                    isActionAllowed = true;
                    break;
                case ExploreAction.AddToGlobalFavorites:        // Add to Global Favorites
                    if (isUserLicensed)
                    {
                        isActionAllowed = true;
                    }
                    break;
                case ExploreAction.Explore:                  //Explore
                    isActionAllowed = true;		
                    break;
                case ExploreAction.Paste:						         //Paste
                    if (isUserLicensed)
                    {
                        isActionAllowed = true;
                        
                    }
                    break;
            }
            // Any action value without a case falls through to the initial false.
            return isActionAllowed;
        }

        /// <summary>
        /// Determines whether an action is allowed on a favorites group.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool IsFavoritesActionAllowed(ExploreAction action, FavoriteGroups group)
        {
            // Same lookup retry and deny-on-failure rule as IsActionAllowed.
            if (m_licenseService == null)
            {
                GetLicenseService();
            }

            if (m_licenseService == null)
            {
                return false;
            }
            bool isActionAllowed = false;
            string errorMessage = string.Empty;
            bool isUserLicensed = m_licenseService.IsUserAssignedRoleLicensed(Role.MediaFrameSEConfigurator, out errorMessage);

            switch(action)
            {
                // Inside a Personal group, Rename, Delete, NewFolder, Remove and Paste are allowed
                // for anyone; inside a Global group they need the licensed role, and any other
                // group value leaves them refused.
                case ExploreAction.Rename:
                    if(group==FavoriteGroups.Personal)
                    {
                        isActionAllowed = true;
                    }
                    else if(group==FavoriteGroups.Global)
                    {
                        if (isUserLicensed)
                        {
                            isActionAllowed = true;
                           
                        }
                    }
                    break;
                case ExploreAction.Delete:
                    if (group == FavoriteGroups.Personal)
                    {
                        isActionAllowed = true;
                    }
                    else if (group == FavoriteGroups.Global)
                    {
                        if (isUserLicensed)
                        {
                            isActionAllowed = true;
                            
                        }
                    }
                    break;
                case ExploreAction.NewFolder:
                    if (group == FavoriteGroups.Personal)
                    {
                        isActionAllowed = true ;
                    }
                    else if (group == FavoriteGroups.Global)
                    {
                        if (isUserLicensed)
                        {
                            isActionAllowed = true;
                            
                        }
                    }
                    break ;
                // Properties is allowed whatever the group or license.
                case ExploreAction.Properties:
                    isActionAllowed = true;
                    break;
                case ExploreAction.Remove:
                    if (group == FavoriteGroups.Personal)
                    {
                        isActionAllowed = true  ;
                    }
                    else if (group == FavoriteGroups.Global)
                    {
                        if (isUserLicensed)
                        {
                            isActionAllowed = true;
                            
                        }
                    }
                    break;
                case ExploreAction.Paste:
                    if (group == FavoriteGroups.Personal)
                    {
                        isActionAllowed = true;
                    }
                    else if (group == FavoriteGroups.Global)
                    {
                        if (isUserLicensed)
                        {
                            isActionAllowed = true;
                            
                        }
                    }
                    break;
            }
            // Actions with no case here, such as Explore or MoveUp, come back false.
            return isActionAllowed;
        }

        /// <summary>
        /// Splits a location into segments whose bodies and trailing separators add up to the whole
        /// text. For example, "//server/share\dir" gives prefix "//" and the segments
        /// ("//server","/"), ("share","\"), ("dir",null). Returns false with segments left null
        /// when nothing follows the prefix, e.g. "///".
        /// </summary>
        public static bool SplitUrlLocationIntoSegments(string urlLocation, out string prefix, out UrlLocationSegment[] segments)
		    {
			    bool success = false;
			    segments = null;

			    // Make a copy to chip at.
			    string location = string.Copy(urlLocation);

			    // First strip off the prefix.
			    prefix = StripPrefix(ref location);

			    // Now chip off each url location segment.
			    UrlLocationSegment segment;
			    List<UrlLocationSegment> segmentList = new List<UrlLocationSegment>();
			    // The loop always ends: when location is not empty, GetNextSegment removes at
			    // least one character, either a body character or a separator.
			    while (location.Length > 0)
			    {
				    // Doubled separators give empty-body segments: "a//b" gives ("a","/"),
				    // ("","/"), ("b",null).
				    if (GetNextSegment(ref location, out segment))
				    {
					    segmentList.Add(segment);
				    }
			    }

			    if (segmentList.Count > 0)
			    {
				    // Prepend the prefix on to the first segment.
				    if (!string.IsNullOrEmpty(prefix))
				    {
					    // The leading slashes become part of the first body, so a plain join of
					    // all segments gives back the full original text.
					    segmentList[0].Body = prefix + segmentList[0].Body;
				    }

				    // Convert the list to an array.
				    segments = new UrlLocationSegment[segmentList.Count];
				    int index = 0;
				    foreach (UrlLocationSegment segmentForArray in segmentList)
				    {
					    segments[index++] = segmentForArray;
				    }

				    success = true;
			    }

			    return success;
		    }
                /// <summary>
        /// Rebuilds the location from (url) segments.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="prefix">The prefix.</param>
        /// <returns></returns>
        public static string RebuildLocationFromSegments(UrlLocationSegment[] segments, string prefix)
		    {
			    // An empty array gives null rather than an empty string.
			    string location = null;

			    int numSegments = segments.Length;
			    if(numSegments > 0)
			    {
				    // Rejoin the segments together.
				    StringBuilder sb = new StringBuilder();
				    foreach (UrlLocationSegment segment in segments)
				    {
					    // Appending a null separator (the last segment when the location has no
					    // trailing slash) adds nothing, so the segments from the split example
					    // join back into "//server/share\dir".
					    sb.Append(segment.Body);
					    sb.Append(segment.TrailingSeperator);
				    }

				    location = sb.ToString();
			    }

			    return location;
		    }

                 /// <summary>
        /// Gets the last segment of a url location.
        /// </summary>
        /// <param name="urlLocation">The URI location.</param>
        /// <returns></returns>
        public static string GetTerminalLocationSegment(string urlLocation)
		{
			// Returns the body of the last segment: "a/b/" gives "b". A single-segment location
			// keeps its prefix, e.g. "//server" gives "//server". It returns null when the split
			// fails, as with "" or "//".
			string terminalLocationSegment = null;
			string prefix = null;
			UrlLocationSegment[] segments;
			if (SplitUrlLocationIntoSegments(urlLocation, out prefix, out segments))
			{
				if (segments.Length > 0)
				{
					terminalLocationSegment = segments[segments.Length - 1].Body;
				}
				else
				{
					terminalLocationSegment = urlLocation;
				}
			}

			return terminalLocationSegment;
		}

		/// <summary>
		/// Strips the leading slashes and backslashes off the location and returns them.
		/// </summary>
		/// <param name="location">The url</param>
		/// <returns></returns>
        private static string StripPrefix(ref string location)
		    {
			    // Gathers the unbroken run of '\' and '/' characters at the start; the first other
			    // character ends the run.
			    StringBuilder prefix = new StringBuilder();

			    foreach(char c in location)
			    {
				    if(c == '\\' || c == '/')
				    {
					    prefix.Append(c);
				    }
				    else
				    {
					    break;
				    }
			    }

			    if(prefix.Length > 0)
			    {
				    // Removes exactly the characters gathered, so the caller's location now starts
				    // at the first non-separator character.
				    location = location.Remove(0, prefix.Length);
			    }

			    return prefix.ToString();
		    }

		/// <summary>
		/// Gets the next segment out of the url location.
		/// </summary>
		/// <param name="location">The location.</param>
		/// <param name="segment">The segment.</param>
		/// <returns></returns>
        private static bool GetNextSegment(ref string location, out UrlLocationSegment segment)
		        {
			        // Reads characters up to the first '\' or '/' and keeps that one separator as
			        // the segment's trailing separator.
			        StringBuilder body = new StringBuilder();
			        string sep = null;
			        segment = null;
			        bool foundSegment = false;

			        foreach(char c in location)
			        {
				        if(c == '\\' || c == '/')
				        {
					        sep = c.ToString();
					        break;
				        }
				        else
				        {
					        body.Append(c);
				        }
			        }

			        // Yields nothing only when location is empty; a leading separator alone gives
			        // an empty-body segment.
			        if(body.Length > 0 || sep != null)
			        {
				        // Removes the body plus the separator (one character) if there was one, so
				        // the next call starts after it.
				        location = location.Remove(0, body.Length + ((null == sep) ? 0 : sep.Length));
				        segment = new UrlLocationSegment(body.ToString(), sep);
				        foundSegment = true;
			        }

			        return foundSegment;
		        }

	    	#endregion

        /// <summary>
        /// Builds the tooltip text for a URI.
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static string GetUriToolTip(URI uri)
        {
            // A null uri gives an empty string; each property adds its part only when it is
            // non-null.
            StringBuilder toolTip = new StringBuilder();
            if (uri != null)
            {
                if (uri.Domain != null)
                {
                    toolTip.Append(Resources.URIAsset_Property_Domain);
                    toolTip.Append(": " + uri.Domain);
                }
                if (uri.Device != null)
                {
                    // The local/remote note is added only when a device is present and ends the
                    // domain line, so with no domain the text starts with the note alone.
                    toolTip.Append(" (" + ((uri.IsLocal) ? Resources.Device_Location_Local : Resources.Device_Location_Remote) + ")\n");
                    toolTip.AppendLine(Resources.URIAsset_Property_Device + ": " + uri.Device);
                }
                if (uri.Location != null)
                {
                    toolTip.AppendLine(Resources.URIAsset_Property_Location + ": " + uri.Location);
                }
                if (uri.RegisteredType != null)
                {
                    // The type part has no line break after it, so the tooltip does not end in an
                    // empty line.
                    toolTip.Append(Resources.URIAsset_Property_Type + ": " + uri.RegisteredType.ToString());
                }
            }
            return toolTip.ToString();
        }


    }

}
