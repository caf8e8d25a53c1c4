/*
 * Wraps a MediaFrame core metadata view in a COM-visible ActiveX user control so that a host can
 * connect to a server, load an asset by URN, edit its name, description and expiry date, and add
 * keywords, marks and key frames. Hosts call Initialize(server) first: it configures a services
 * controller and then binds the embedded view, and Cleanup undoes both. Every public method
 * returns a bool instead of throwing; on failure the exception text is stored for GetLastError and
 * sent to Trace. The embedded view asks for the current playback position through an event, which
 * is forwarded to the host's OnPositionRequest handler. Static register and unregister functions
 * add and remove the ActiveX registry keys.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics; 
using Microsoft.Win32;

using Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController;
using Minerex.MediaFrame.MAMUIPlugins.CoreMetadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace AuroraCoreMetadataView
{
    /// <summary>
    /// COM Visible CoreMetadataView  
    /// </summary>
    [Guid("641A6AB9-B52A-4024-A8F2-6A654A6F178C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("AuroraCoreMetadataView.CoreMetadataView")]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(IAuroraCoreMetadataViewEvents))]
    public class CoreMetadataView : UserControl, IAuroraCoreMetadataView
    {
        /// <summary>
        /// Designer container; it is only disposed when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Embedded view created by InitializeComponent and docked to fill the control.
        /// </summary>
        private Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.CoreMetadataView metadataView;
        /// <summary>
        /// Services controller created by Initialize(string) and released by Cleanup.
        /// </summary>
        private MediaFrameServicesController m_controller;
        /// <summary>
        /// Points to the same instance as metadataView, but only after Initialize() has bound it.
        /// Every accessor treats null here as "not initialized" and returns false without recording
        /// an error.
        /// </summary>
        private Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.CoreMetadataView m_metadata;

        /// <summary>
        /// Holds only the most recent failure message; each new failure replaces it and successes
        /// never clear it.
        /// </summary>
        private string m_strLastError = "";

        /// <summary>
        /// The control must be constructible from COM even if the designer code fails.
        /// </summary>
        public CoreMetadataView()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception e)
            {
                // The error is recorded instead of rethrown. metadataView can then stay null, and
                // a later Initialize() fails with "Invalid CoreMetadataView".
                SetLastError(e.ToString());
            }
        }

        /// <summary>
        /// Disposes only the designer container here. The base UserControl dispose handles the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child view, docks it to fill a 579x475 surface and turns off automatic
        /// scaling. Layout is suspended while properties are set and resumed without forcing a
        /// layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.metadataView = new Minerex.MediaFrame.MAMUIPlugins.CoreMetadata.CoreMetadataView();
            this.SuspendLayout();
            // 
            // metadataView
            // 
            this.metadataView.AllowDrop = true;
            this.metadataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.metadataView.Location = new System.Drawing.Point(0, 0);
            this.metadataView.Name = "metadataView";
            this.metadataView.Size = new System.Drawing.Size(579, 475);
            this.metadataView.TabIndex = 0;
            // 
            // CoreMetadataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.metadataView);
            this.Name = "CoreMetadata";
            this.Size = new System.Drawing.Size(579, 475);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets up the server connection in a fixed order: check the address, declare unlicensed
        /// roles, set the address, start services if needed, then bind the view through
        /// Initialize(). Any step that fails records the error and calls Cleanup, so the control is
        /// left uninitialized.
        /// </summary>
        public bool Initialize(string strServer)
        {
            try
            {
                m_controller = new MediaFrameServicesController();
                if (null == m_controller)
                    throw new System.Exception("Invalid MediaFrameServicesController");

                // Only GoodAddress_HasAsk is accepted. Any other result becomes an exception whose
                // message includes the returned enum value.
                Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.CheckAddress_Result nCheckResult = m_controller.CheckServerAddress(strServer);
                if (Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.CheckAddress_Result.GoodAddress_HasAsk != nCheckResult)
                    throw new System.Exception(string.Format("CheckServerAddress returned {0}", nCheckResult));

                // BrowseView and BrowseLogging are declared as unlicensed roles before the address
                // is set.
                Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.MediaFrame_Role[] unlicensedRoles = new 
                    Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.MediaFrame_Role[2];
                unlicensedRoles[0] = Minerex.MediaFrame.MAMUIPlugins
                    .MediaFrameServicesController.MediaFrame_Role.BrowseView;
                unlicensedRoles[1] = Minerex.MediaFrame.MAMUIPlugins
                    .MediaFrameServicesController.MediaFrame_Role.BrowseLogging;
                m_controller.SetUnlicensedRoles(unlicensedRoles);

                // Two results count as success: Success_AddressVerified, and
                // Error_AddressAlreadySet, which lets Initialize run again against a controller
                // whose address was already set.
                Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.SetAddress_Result nSetResult = 
                    m_controller.SetServerAddress(strServer, true);
                if (Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.SetAddress_Result.Success_AddressVerified != nSetResult
                    && Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.SetAddress_Result.Error_AddressAlreadySet != nSetResult)
                {
                    throw new System.Exception(string.Format("SetServerAddress returned {0}", nSetResult));
                }

                // Services start only when the controller is not yet initialized. A Pending result
                // is accepted, so this method can return true while services are still starting.
                if (!m_controller.IsControllerInitialized())
                {
                    Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Initialize_Result initialiseResult = m_controller.InitializeServices();
                    if (Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Initialize_Result.Success != initialiseResult &&
                        Minerex.MediaFrame.MAMUIPlugins.MediaFrameServicesController.Initialize_Result.Pending != initialiseResult)
                    {
                        throw new System.Exception(string.Format("InitializeServices returned {0}", initialiseResult));
                    }
                }
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView Initialize failed [{0}]", e.ToString()));
                Cleanup();
                return false;
            }

            // The view binding is attempted only after the controller steps succeed. Its result
            // becomes this method's result.
            return Initialize();
        }

        /// <summary>
        /// Can also be called on its own when no server setup is needed. It binds m_metadata to the
        /// embedded view, initializes it and subscribes to its position requests.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                m_metadata = metadataView;
                if (null == m_metadata)
                    throw new System.Exception("Invalid CoreMetadataView");

                // The view is initialized before the handler is attached. If Initialize_com
                // throws, no subscription is made and Cleanup runs.
                m_metadata.Initialize_com();
                m_metadata.CurrentPositionRequest_com += new CurrentPositionRequestHandler_com(OnCurrentPositionRequest);
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView Initialize failed [{0}]", e.ToString()));
                Cleanup();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tears down in reverse order: unload any asset, detach and clean up the view, then clean
        /// up the controller. Each field is nulled, so repeated calls are harmless and later
        /// accessors return false.
        /// </summary>
        public bool Cleanup()
        {
            try
            {
                // The result is ignored. UnloadAsset returns false when nothing is bound, which is
                // normal here.
                UnloadAsset();

                if (null != m_metadata)
                {
                    // A new delegate over the same method and target is equal to the subscribed
                    // one, so this removal detaches the earlier subscription.
                    m_metadata.CurrentPositionRequest_com -= new CurrentPositionRequestHandler_com(OnCurrentPositionRequest);
                    m_metadata.Cleanup_com();
                    m_metadata = null;
                }

                if (null != m_controller)
                {
                    m_controller.Cleanup();
                    m_controller = null;
                }
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView Cleanup failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any current asset is unloaded first, even when the new load then fails. Returns false
        /// without recording an error when the view is not bound.
        /// </summary>
        public bool LoadAssetURN(string strGuid)
        {
            UnloadAsset();

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }
                m_metadata.Load_com(strGuid);
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView LoadAssetURN failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when nothing is bound. Cleanup and LoadAssetURN both depend on this to
        /// tolerate the uninitialized state.
        /// </summary>
        public bool UnloadAsset()
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                m_metadata.Unload();
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView UnloadAsset failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The out value defaults to "" so that callers get a defined string on every failure path.
        /// </summary>
        public bool GetName(out string name)
        {
            name = "";

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                name = m_metadata.GetName();
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView GetName failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// A false result from the view is turned into an exception, so it is recorded through
        /// SetLastError like a thrown error.
        /// </summary>
        public bool SetName(string name)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                bool bSuccess = m_metadata.SetName(name);
                if (!bSuccess)
                    throw new System.Exception("SetName failed");

            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView SetName failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pattern as GetName: the default is "", and a failure is recorded before returning
        /// false.
        /// </summary>
        public bool GetDescription(out string desc)
        {
            desc = "";

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                desc = m_metadata.GetDescription();
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView GetDescription failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pattern as SetName.
        /// </summary>
        public bool SetDescription(string desc)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                bool bSuccess = m_metadata.SetDescription(desc);
                if (!bSuccess)
                    throw new System.Exception("SetDescription failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView SetDescription failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        ///----------------------------------------------------
        /// ExpiryDate functions
        ///----------------------------------------------------

        public bool GetExpiryDate(out int nYear, out int nMonth, out int nDay)
        {
            // The out parameters start as today's local date. That is what the caller sees when
            // the view is not bound or the call throws before assigning them. If GetExpireDate
            // returns false, the values are whatever it assigned.
            System.DateTime oDateTimeToday = System.DateTime.Now;
            nYear = oDateTimeToday.Year;
            nMonth = oDateTimeToday.Month;
            nDay = oDateTimeToday.Day;

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                bool bSuccess = m_metadata.GetExpireDate(out nYear, out nMonth, out nDay);
                if (!bSuccess)
                    throw new System.Exception("GetExpireDate failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView GetExpiryDate failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The year, month and day are passed through unchecked. Only the view's false result or an
        /// exception makes this return false.
        /// </summary>
        public bool SetExpiryDate(int nYear, int nMonth, int nDay)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                bool bSuccess = m_metadata.SetExpireDate(nYear, nMonth, nDay);
                if (!bSuccess)
                    throw new System.Exception("SetExpireDate failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView SetExpiryDate failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forwards the flag to the view. Only an exception is treated as failure here.
        /// </summary>
        public bool SetReadOnly(bool bReadOnly)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                m_metadata.ReadOnly_com(bReadOnly);
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView SetReadOnly failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        ///----------------------------------------------------
        /// Keyword functions
        ///----------------------------------------------------

        public bool GetKeywordMarkInTimecode(out string strMarkInTimecode)
        {
            // The out value defaults to "". A null result, or one that is not an
            // ImageVideoTimeReference, is turned into an error through the cast.
            strMarkInTimecode = "";

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                ImageVideoTimeReference oTimeReference = m_metadata.GetNewKeywordMarkIn() as ImageVideoTimeReference;
                if (null == oTimeReference)
                    throw new System.Exception("GetNewKeywordMarkIn returned null");

                strMarkInTimecode = oTimeReference.TimecodeDisplayString;
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView GetKeywordMarkInTimecode failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The out value defaults to -1, so a failed read is never mistaken for frame 0.
        /// </summary>
        public bool GetKeywordMarkInPos(out int nMarkIn)
        {
            nMarkIn = -1;

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                ImageVideoTimeReference oTimeReference = m_metadata.GetNewKeywordMarkIn() as ImageVideoTimeReference;
                if (null == oTimeReference)
                    throw new System.Exception("GetNewKeywordMarkIn returned null");

                // The sample count is narrowed to int by this cast.
                nMarkIn = (int)oTimeReference.TemporalPoint.Samples;
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView GetKeywordMarkInPos failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The mark-out reference is cast to VideoTimeReference, not ImageVideoTimeReference as for
        /// mark-in. Any other type yields null and is reported as an error.
        /// </summary>
        public bool GetKeywordMarkOutTimecode(out string strMarkOutTimecode)
        {
            strMarkOutTimecode = "";

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                VideoTimeReference oTimeReference = m_metadata.GetNewKeywordMarkOut() as VideoTimeReference;
                if (null == oTimeReference)
                    throw new System.Exception("GetNewKeywordMarkOut returned null");

                strMarkOutTimecode = oTimeReference.TimecodeDisplayString;
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView GetKeywordMarkOutTimecode failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors GetKeywordMarkInPos: the default is -1 and the value is the sample count
        /// narrowed to int.
        /// </summary>
        public bool GetKeywordMarkOutPos(out int nMarkOut)
        {
            nMarkOut = -1;

            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                VideoTimeReference oTimeReference = m_metadata.GetNewKeywordMarkOut() as VideoTimeReference;
                if (null == oTimeReference)
                    throw new System.Exception("GetNewKeywordMarkOut returned null");

                nMarkOut = (int)oTimeReference.TemporalPoint.Samples;
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView GetKeywordMarkOutPos failed [{0}]", e.ToString()));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects a negative position or an empty timecode by returning false without recording an
        /// error. A null timecode passes this check because null is not equal to string.Empty.
        /// </summary>
        public bool SetKeywordMarkIn(int nMarkIn, string strMarkInTimecode, float fSampleRate)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                if (nMarkIn < 0 || strMarkInTimecode == string.Empty)
                {
                    return false;
                }

                // The frame rate is mapped through ToSampleRate, so an unlisted rate is sent as
                // Undefined rather than rejected.
                bool bSuccess = m_metadata.SetNewKeywordMarkIn_com("", 0, nMarkIn, strMarkInTimecode, ToSampleRate(fSampleRate));
                if (!bSuccess)
                    throw new System.Exception("SetNewKeywordMarkIn_com failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView SetKeywordMarkInTimecode failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same validation and rate mapping as SetKeywordMarkIn, applied to the out point.
        /// </summary>
        public bool SetKeywordMarkOut(int nMarkOut, string strMarkOutTimecode, float fSampleRate)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                if (nMarkOut < 0 || strMarkOutTimecode == string.Empty)
                {
                    return false;
                }

                bool bSuccess = m_metadata.SetNewKeywordMarkOut_com(nMarkOut, strMarkOutTimecode, ToSampleRate(fSampleRate));
                if (!bSuccess)
                    throw new System.Exception("SetNewKeywordMarkOut_com failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView SetKeywordMarkInTimecode failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a keyword from the view's current marks. It reads the in and out positions and
        /// timecodes in turn and stops at the first failed read, whose error the getter has already
        /// recorded. It then delegates to the full overload.
        /// </summary>
        public bool AddKeyword(string strName, float fSampleRate)
        {
            int nMarkIn = 0;
            int nMarkOut = 0;

            if (!GetKeywordMarkInPos(out nMarkIn))
                return false;
            if (!GetKeywordMarkOutPos(out nMarkOut))
                return false;

            string strMarkInTimecode;
            if (!GetKeywordMarkInTimecode(out strMarkInTimecode))
                return false;
            string strMarkOutTimecode;
            if (!GetKeywordMarkOutTimecode(out strMarkOutTimecode))
                return false;

           return AddKeyword(strName, nMarkIn, strMarkInTimecode, nMarkOut, strMarkOutTimecode, fSampleRate);
        }

        /// <summary>
        /// Passes the caller's values straight to the view. Unlike SetKeywordMarkIn, it does not
        /// check for negative positions or empty timecodes.
        /// </summary>
        public bool AddKeyword(string strName, int nMarkIn, string strMarkInTimecode, int nMarkOut,
                                string strMarkOutTimecode, float fSampleRate)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                bool bSuccess = m_metadata.AddKeywordWithName_com("", strName, 0, nMarkIn, strMarkInTimecode, nMarkOut,
                    strMarkOutTimecode, ToSampleRate(fSampleRate));
                if (!bSuccess)
                    throw new System.Exception("AddKeywordWithName_com failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView AddKeyword failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds an auto mark at a single point. Only the in position and its timecode are passed,
        /// with the rate mapped through ToSampleRate.
        /// </summary>
        public bool AutoMark(string strName, int nMarkIn, string strMarkInTimecode, float fSampleRate)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                bool bSuccess = m_metadata.AutoMarkWithName_com("", strName, 0, nMarkIn, strMarkInTimecode, ToSampleRate(fSampleRate));
                if (!bSuccess)
                    throw new System.Exception("AutoMarkWithName_com failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView AutoMark failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts a named key frame at a single position. It fails like the other view calls: when
        /// nothing is bound, when the view returns false, or when an exception is thrown.
        /// </summary>
        public bool InsertKeyFrame(string strName, int nMarkIn, string strMarkInTimecode, float fSampleRate)
        {
            try
            {
                if (null == m_metadata)
                {
                    return false;
                }

                bool bSuccess = m_metadata.InsertKeyFrameWithName_com("", strName, 0, nMarkIn, strMarkInTimecode, ToSampleRate(fSampleRate));
                if (!bSuccess)
                    throw new System.Exception("InsertKeyFrameWithName_com failed");
            }
            catch (System.Exception e)
            {
                SetLastError(string.Format("AuroraCoreMetadataView AutoMark failed [{0}]", e.ToString()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the last recorded failure, or "" if none has happened since construction.
        /// </summary>
        public String GetLastError()
        {
            return m_strLastError;
        }

        /// <summary>
        /// Every failure path goes through here, so the message is both kept for GetLastError and
        /// written to the Trace listeners.
        /// </summary>
        private void SetLastError(string strError)
        {
            m_strLastError = strError;
            Trace.WriteLine(strError);
        }


        //-------------------------------------------------------------------//
        //------------------------------ HELPER FUNCTIONS ------------------------//
        //-------------------------------------------------------------------//


        private MediaFrame_SampleRate ToSampleRate(float fSampleRate)
        {
            // Floats are compared exactly to fixed rates. For example, 29.97f maps to
            // Ticks_29_97Hz and 48 maps to Ticks_48kHz, while a rate such as 24 falls through to
            // Undefined.
            if (25.0f == fSampleRate)
                return MediaFrame_SampleRate.Ticks_25Hz;
            else if (29.97f == fSampleRate)
                return MediaFrame_SampleRate.Ticks_29_97Hz;
            else if (30.0f == fSampleRate)
                return MediaFrame_SampleRate.Ticks_30Hz;
            if (48 == fSampleRate)
                return MediaFrame_SampleRate.Ticks_48kHz;
            else if (50.0f == fSampleRate)
                return MediaFrame_SampleRate.Ticks_50Hz;
            else if (59.94f == fSampleRate)
                return MediaFrame_SampleRate.Ticks_59_94Hz;
            else if (60.0f == fSampleRate)
                return MediaFrame_SampleRate.Ticks_60Hz;
            else
                return MediaFrame_SampleRate.Undefined;
        }

        /// <summary>
        /// Called by the embedded view when it needs the current position. All ref outputs are
        /// reset first, so with no host handler the view receives frame -1, an empty timecode and
        /// sample rate 0.
        /// </summary>
        private void OnCurrentPositionRequest(ref string strProxyUri, ref Int64 hBitmap, ref Int64 lFrame, ref string strTimecode, ref int sampleRate)
        {
            strProxyUri = "";
            hBitmap = 0;
            lFrame = -1;
            strTimecode = "";
            sampleRate = 0;

            // Only the frame, timecode and rate come from the host. The proxy URI stays empty and
            // the bitmap handle stays 0.
            if (null != r_PositionRequestEventHandler)
            {
                int position = 0;
                float fSampleRate = 0.0f;
                // If several handlers are attached, the out values come from the last one invoked.
                r_PositionRequestEventHandler(out position, out strTimecode, out fSampleRate);
                lFrame = position;
                // The host's float rate is sent as the integer value of the matching sample rate
                // enum.
                sampleRate = (int)ToSampleRate(fSampleRate);
            }
        }

        /// <summary>
        /// Backing delegate for OnPositionRequest. It is null until a host subscribes.
        /// </summary>
        private PositionRequestEventHandler r_PositionRequestEventHandler;

        /// <summary>
        /// Handle position requested when acting as a player.
        /// Should be set by host application.
        /// </summary>
        public event PositionRequestEventHandler OnPositionRequest
        {
            // Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
            // calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                r_PositionRequestEventHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                r_PositionRequestEventHandler -= value;
            }
        }

	    //------------------------------------------------------------
	    /// Create entries in the registry for this ActiveX control.
	    /// 
	    /// The key created has the form
	    ///         \HKEY_CLASSES_ROOT\CLSID\{GUID}
	    /// The key has subkeys as follows:
	    ///  MiscStatus      = value indicating the control's properties
	    ///  TypeLib         = GUID of the TypeLib (this is the assembly guid)
	    ///  Version         = version of the control (this is the assembly version)
	    ///  Control         = Indicates this is a control
	    //------------------------------------------------------------
        [ComRegisterFunction( )]
	    static void ComRegister( Type t )
	    {
		    // Open the CLSID\{guid} key for write access
		    String  sCLSID      = @"CLSID\" + t.GUID.ToString("B");
		    // Opens the CLSID key with write access. The steps below add the subkeys that mark
		    // this class as an ActiveX control.
		    using (RegistryKey hk = Registry.ClassesRoot.OpenSubKey( sCLSID, true ))
		    {
		        // And create the 'Control' key - this allows it to show up in 
		        // the ActiveX control container 
		        RegistryKey  ctrl     = hk.CreateSubKey("Control");
		        // The key is only created, not given values, so it is closed at once.
		        ctrl.Close();

		        // Next create the MiscStatus entry
		        using (RegistryKey inprocServer32 = hk.CreateSubKey("MiscStatus"))
		        {
		            // The fixed MiscStatus value is written as the key's default value.
		            inprocServer32.SetValue("", @"131457");  
		        }

		        // Then the TypeLib entry
                using (RegistryKey typelib     = hk.CreateSubKey("TypeLib"))
                {
                    // The type library GUID is read from the assembly, so it matches the
                    // registered assembly instead of a hard-coded value.
                    Guid assemblyTypeLibGuid = System.Runtime.InteropServices.Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    typelib.SetValue("", assemblyTypeLibGuid.ToString("B"));
                }

                using (RegistryKey version     = hk.CreateSubKey("Version"))
                {
                    Version assemblyVersion = t.Assembly.GetName().Version;
                    string stringVersion = String.Format("{0}.{1}", assemblyVersion.Major, assemblyVersion.Minor);
                    if (stringVersion == "0.0") // Check for fallback assembly version value
                    {
                        stringVersion = @"1.0";
                    }
                    version.SetValue("", stringVersion);
                }
		    }
	    }

	    //------------------------------------------------------------
	    /// Called to unregister control 
	    //------------------------------------------------------------
        [ComUnregisterFunction()]
	    static void ComUnregister( Type t )
	    {
		    // Unregistration removes the whole CLSID key tree, including the subkeys that
		    // ComRegister added.
		    String  sCLSID      = @"CLSID\" + t.GUID.ToString("B");
		    Registry.ClassesRoot.DeleteSubKeyTree(sCLSID);
        }

    }

}
