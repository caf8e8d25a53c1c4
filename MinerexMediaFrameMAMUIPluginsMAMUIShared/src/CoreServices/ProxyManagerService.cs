using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.Services;

using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.MediaFrame.Subscriptions;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ServerAddress;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using EventType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    /// <summary>
    /// Singleton client for the proxy web service. The connection is created lazily on the first
    /// call after each Initialize.
    /// </summary>
    public class ProxyManagerService : SharedObjectsBase
    {
        // singleton
        private static volatile ProxyManagerService instance;

        private ProxyWebInterface m_proxyMgrSvc;
        private string m_serverAddress;
        private bool m_initialized;

        /// <summary>
        /// Gets Singleton instance of ProxyManagerService.
        /// </summary>
        /// <returns></returns>
        public static ProxyManagerService GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(ProxyManagerService))
                {
                    if (instance == null)
                        instance = new ProxyManagerService();
                }
            }
            return instance;
        }

        // cache values for performance optimization;
        private string m_lastPathReturned = string.Empty;
        private System.Drawing.Image m_lastImageAdded;

        private ProxyManagerService()
        {
            
        }

        /// <summary>
        /// m_initialized becomes true even when the address is empty or construction failed. In
        /// that case m_proxyMgrSvc stays null and each call fails with a ServiceConnectionException
        /// until Initialize runs again.
        /// </summary>
        private void DelayedInit()
        {
            m_serverAddress = ServerAddressService.GetInstance().GetServerAddress();
            if (m_serverAddress.Length > 0)
            {
                // create proxymanager
                try
                {
                    m_proxyMgrSvc = new ProxyWebInterface(m_serverAddress);
                    m_proxyMgrSvc.Timeout = ServerAddressService.GetInstance().Timeout;
                }
                catch (Exception e)
                {
                    this.LogEvent(this, EventType.User, EventSeverity.Warning, "Failed to connect to Proxy manager: " + e.Message);
                    m_proxyMgrSvc = null;
                }
            }
            m_initialized = true;
        }

        public override void  Initialize()
        {
            // Forces the next call to re-read the server address and rebuild the client.
            m_initialized = false;
            m_proxyMgrSvc = null;
            base.Initialize();
        }

        public override void  Cleanup()
        {
            base.Cleanup();
            // The client reference is kept but will be replaced on the next call.
            m_initialized = false;
        }

        #region ProxyManagerService Members

        /// <summary>
        /// Store supplied image to server side file system.
        /// Throws ServiceConnectionException if fails.
        /// Note that this method does not perform any caching.  This is desirable.  Let the service/server manage the actual caching.
        /// </summary>
        /// <param name="uriProxy">Uri of Media File asset relating to image </param>
        /// <param name="image">Image to be stored...for now this image will be saved as a jpeg file on server.</param>
        /// <returns>image path</returns>
		public string AddImageToProxyStorage(URI uriProxy, System.Drawing.Image image)
        {
            if (!m_initialized)
                DelayedInit();
            string imagekey = "";
            // A null image returns an empty key without contacting the server. Lazy init has still
            // run by this point.
            if (image == null)
                return imagekey;
            try
            {
                // convert to jpeg, then convert to byte array
                MemoryStream stream = new MemoryStream();
                // Any source format is re-encoded as JPEG, which is why the returned key can
                // double as the path.
                image.Save(stream, ImageFormat.Jpeg);

                // GetBuffer exposes the stream's whole internal array, which can be longer than
                // the data. The length limits it to the bytes written, e.g. a capacity of 8192
                // holding 5000 bytes sends 5000.
                imagekey = m_proxyMgrSvc.ImportImage(stream.GetBuffer(), (int)stream.Length, uriProxy, ProxyAssets.ThumbnailRegisteredType);

                LogSuccessfulCommunication();

                m_lastImageAdded = image;
                m_lastPathReturned = imagekey;// always comes out as jpeg, so path can be same as key

            }
            catch (Exception e)
            {
                // The cached pair is cleared on failure, so a stale image/path pair never outlives
                // a failed upload.
                m_lastImageAdded = null;
                m_lastPathReturned = string.Empty;

                this.LogEvent(this, EventType.User, EventSeverity.Warning, "ProxyManager AddImageToProxyStorage failed.  " + e.Message);
                throw new ServiceConnectionException(e.Message, e);
            }
            return imagekey;
        }

        /// <summary>
        /// Add an image to a video asset's storyboard collection.
        /// Throws ServiceConnectionException if fails.
        /// </summary>
        /// <param name="uriStoryboard">Uri of storyboard</param>
        /// <param name="imagePath">path to image</param>
        /// <param name="iFrameNumber">frame number to associate with the image</param>
        /// <param name="strTimecode">timecode to associate with the image</param>
        public void AddImageToStoryboard(URI uriStoryboard, string imagePath, int iFrameNumber, string strTimecode)
        {
            if (!m_initialized)
                DelayedInit();
            try
            {
                bool bRegenerateSbImage = true; // force allways
                m_proxyMgrSvc.AddImageToStoryboard(uriStoryboard, imagePath, iFrameNumber, strTimecode, bRegenerateSbImage);
                // Local subscribers are notified only after the server accepted the change. An
                // exception from the notification is also wrapped as ServiceConnectionException,
                // even though the server edit already happened.
                ProxyEvent pe = new ProxyEvent(ProxyEvent.ProxyEventType.StoryboardChanged, uriStoryboard);
                SubscriptionService.GetInstance().InvokeLocalNotify(pe);

                LogSuccessfulCommunication();
            }
            catch (Exception e)
            {
                this.LogEvent(this, EventType.User, EventSeverity.Warning, "ProxyManager AddImageToStoryboard failed.  " + e.Message);
                throw new ServiceConnectionException(e.Message, e);
            }
        }


        public void RevertStoryboard(URI uriStoryboard)
        {
            if (!m_initialized)
                DelayedInit();

            try
            {
                m_proxyMgrSvc.RevertStoryboard(uriStoryboard);
                // Announced with the AddImageToStoryboard type, like every storyboard edit in this
                // class. Subscribers cannot tell the kinds of edit apart by type.
                ProxyEvent pe = new ProxyEvent(ProxyEvent.ProxyEventType.StoryboardChanged, uriStoryboard);
                SubscriptionService.GetInstance().InvokeLocalNotify(pe);


                LogSuccessfulCommunication();
            }
            catch (Exception e)
            {
                this.LogEvent(this, EventType.User, EventSeverity.Warning, "ProxyManager RevertStoryboard failed.  " + e.Message);
                throw new ServiceConnectionException(e.Message, e);
            }   
        }
        /// <summary>
        /// Do a smart consolidation of the lines in a storyboard, so all the lines are no shorter
        /// than the specified interval.  Used when creating overview sheets, so that enough
        /// storyboard lines are created to fill the available space.
        /// </summary>
        /// <param name="uriStoryboard"></param>
        /// <param name="intervalInSeconds"></param>
        public void ConsolidateStoryboard(URI uriStoryboard, int intervalInSeconds)
        {
            if (!m_initialized)
                DelayedInit();

            try
            {
                // intervalInSeconds is passed through unchecked; the server applies it.
                m_proxyMgrSvc.ConsolidateStoryboard(uriStoryboard, intervalInSeconds);
                ProxyEvent pe = new ProxyEvent(ProxyEvent.ProxyEventType.StoryboardChanged, uriStoryboard);
                SubscriptionService.GetInstance().InvokeLocalNotify(pe);


                LogSuccessfulCommunication();
            }
            catch (Exception e)
            {
                this.LogEvent(this, EventType.User, EventSeverity.Warning, "ProxyManager ConsolidateStoryboard failed.  " + e.Message);
                throw new ServiceConnectionException(e.Message, e);
            }   
        }

        /// <summary>
        /// Remove an image from a video asset's storyboard collection.
        /// Throws ServiceConnectionException if fails.
        /// </summary>
        /// <param name="uriStoryboard">Uri of storyboard to be updated</param>
        /// <param name="iFrameNumberToRemove">frame number of image to be removed from storyboard </param>
        public void RemoveImageFromStoryboard(URI uriStoryboard, int iFrameNumberToRemove)
        {
            if (!m_initialized)
                DelayedInit();
            try
            {
                m_proxyMgrSvc.RemoveImageFromStoryboard(uriStoryboard, iFrameNumberToRemove);
                ProxyEvent pe = new ProxyEvent(ProxyEvent.ProxyEventType.StoryboardChanged, uriStoryboard);
                SubscriptionService.GetInstance().InvokeLocalNotify(pe);

                LogSuccessfulCommunication();
            }
            catch (Exception e)
            {
                this.LogEvent(this, EventType.User, EventSeverity.Warning, "ProxyManager RemoveImageFromStoryboard failed.  " + e.Message);
                throw new ServiceConnectionException(e.Message, e);
            }   
           
        }
        
        /// <summary>
        /// Process the steps needed to generate all applicable proxy objects
        /// </summary>
        /// <param name="uriSource">URI of asset om which we need to generate proxies</param>
        public void ScheduleProxyObjectGeneration(URI uriSource)
        {
            if (!m_initialized)
                DelayedInit();
            
            try
            {
                // No local notification is sent for scheduled generation.
                m_proxyMgrSvc.ScheduleProxyObjectGeneration(uriSource);
                LogSuccessfulCommunication();
            }
            catch (Exception e)
            {
                this.LogEvent(this, EventType.User, EventSeverity.Warning, "ProxyManager ScheduleProxyObjectGeneration.  " + e.Message);
                throw new ServiceConnectionException(e.Message, e);
            }   

        }

        /// <summary>
        /// Get a list of subdirectories of the proxy image storage location.
        /// Each subdirectory corresponds to a UID, and may contain storyboards or
        /// storyboard overviews for that UID.
        /// </summary>
        /// <returns></returns>
        public string[] GetProxyRootFolders()
        {
            if (!m_initialized)
                DelayedInit();

            string[] folders;
            try
            {
                folders = m_proxyMgrSvc.GetProxyRootFolderPaths();
                LogSuccessfulCommunication();
            }
            catch (Exception e)
            {
                this.LogEvent(this, EventType.User, EventSeverity.Warning, "ProxyManager GetProxyRootFolders.  " + e.Message);
                throw new ServiceConnectionException(e.Message, e);
            }
            // This line is only reached when the call succeeded, because the catch always throws.
            return folders;
        }

        #endregion

    }
}
