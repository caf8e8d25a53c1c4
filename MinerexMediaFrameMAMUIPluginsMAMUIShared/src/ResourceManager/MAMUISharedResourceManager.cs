/*
 * Supplies the MAM UI plug-ins with localized strings, icons and images from the assembly
 * resources, looking each one up by a key made of a fixed prefix, an underscore and an enum member
 * name or caller-supplied name. One lazily created instance, reached through GetInstance, loads
 * every toolbar and state image into two keyed image lists when it is built, so callers can bind
 * the lists to controls or fetch images by enum value. A nested renderer draws shaded LED circles
 * and caches one image list per diameter. Search operand descriptions try the most specific
 * resource key first and fall back to the plain operator key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties;
using System.Windows.Forms;
using static Minerex.MediaFrame.Metadata.SearchFilter;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager
{
    /// <summary>
    /// Created only through GetInstance, because the constructor is private and does the image
    /// loading.
    /// </summary>
    public class MAMUISharedResourceManager
    {     
        /// <summary>
        /// Each member name becomes the suffix of an "Icon_Standard_&lt;name&gt;" key in
        /// GetStandardIcon, so renaming a member changes which resource is loaded.
        /// </summary>
        public enum SharedIcons
        {
            Unknown,
            LocalDomain,
            AllRemoteDomains,
            Location,
            LocationExpanded,
            Device_Default,
            Asset_Default,
            Asset_Video_Default,
            Asset_Audio_Default,
            Asset_Image_Default,
            Asset_EDL_Default,
            Asset_NRCS_Default,
            Asset_Archived_Default,
            Metadata_Default,
            GUID_Default,
            Service_Default,
            Database,
            Database_Remote,
            Group_Physical_Asset,
            Group_Logical_Asset,
            Logical_Asset,
            Physical_Asset,
            RemoteDomain
        }

        /// <summary>
        /// Member names map to "Image_Thumbnail_&lt;name&gt;" keys in GetSharedThumbnailImage.
        /// </summary>
        public enum SharedThumbnailImage
        {
            None,
            EDL,
            AdvancedEDL,
            LiteEDL,
            Audio,
            Loading
        }

        /// <summary>
        /// The constructor loads an image for every member from "Image_Toolbar_&lt;name&gt;", and
        /// descriptions come from "Toolbar_Item_Description_&lt;name&gt;". A new member therefore
        /// needs matching resources.
        /// </summary>
        public enum SharedToolbarItem
        {
            BrokenLink, Conflict, Copy, Cut, Delete, Edit_Redo, Edit_Undo, EditInformation, Flag_Red, Flag_Blue, Flag_Green,
            Globe, GoToParentFolder, Home, MultiSelect, OpenFolder, OpenSelectedItem, Paste, Print, Relationships, RenameFolder,
            ResetPicture, ResetToStart, RightArrow, Save, SaveAll, SortDown, SortUp, Stop, SynchronizeList, ThumbnailView,
            ToolboxNavControl, Unlink, Warning, XMLFile, Zoom, ZoomIn, ZoomOut,
            CreateProxy, RecreateProxy, CopyTo, MoveTo, PartialCopyTo, Details, MarkIn, MarkOut, Audio, Keyword,
            Online, Offline, CreateFolder, CreateSubclip, DeleteAllKeywords, UpArrow, DownArrow, Refresh, ResetMarks, Options, Keyframe,
            AutoMarkKeyword, Locked, Canned, User
        }

        /// <summary>
        /// Wraps an ImageList whose keys are SharedToolbarItem member names, so callers can fetch
        /// images by enum value instead of by position.
        /// </summary>
        public class ToolbarItemImageList
        {
            private ImageList m_imageList;

            public ImageList ImageList
            {
                get
                {
                    return m_imageList;
                }
            }

            public ToolbarItemImageList()
            {
                m_imageList = new ImageList();
                // 32-bit depth keeps the alpha channel of the toolbar images.
                m_imageList.ColorDepth = ColorDepth.Depth32Bit;
            }

            public Image GetImage(SharedToolbarItem item)
            {
                // The string indexer returns null when no image has the key, and IndexOfKey below
                // returns -1 in that case.
                return m_imageList.Images[item.ToString()];
            }

            public int GetImageIndex(SharedToolbarItem item)
            {
                return m_imageList.Images.IndexOfKey(item.ToString());
            }
        }

        /// <summary>
        /// Member names map to "Image_State_&lt;name&gt;" for images and "State_&lt;name&gt;" for
        /// descriptions.
        /// </summary>
        public enum SharedStateImage
        {
            DisconnectedOverlay,                      // State
            RemoteOverlay,                        // these will be
            RestrictedPermissionOverlay,                    // used as Overlays
            RecordingInProgress,
            RecordingInProgressOverlay,
            Online,
            Offline,
            OnlinePlate,
            OfflinePlate,
            HighDefinition,
            StandardDefinition,
            LowDefinition,
            Unknown
        };

        public class SharedStateImageList
        {
            private ImageList m_imageList;

            public ImageList ImageList
            {
                get
                {
                    return m_imageList;
                }
            }

            public SharedStateImageList()
            {
                m_imageList = new ImageList();
                // Magenta pixels are drawn as transparent from this list, the same key colour
                // OverlayStateImage clears before blending.
                m_imageList.TransparentColor = Color.Magenta;
            }

            public Image GetImage(SharedStateImage item)
            {
                return m_imageList.Images[item.ToString()];
            }

            public int GetImageIndex(SharedStateImage item)
            {
                return m_imageList.Images.IndexOfKey(item.ToString());
            }
        }

        /// <summary>
        /// Draws LEDs from cached bitmaps rather than painting each time. A single private instance
        /// holds one ImageList per diameter, and each list stores one bitmap per LEDColors value.
        /// </summary>
        public class LEDRenderer
        {
            public enum LEDColors
            {
                /// <summary>
                /// The values run 0, 1, 2 in declaration order. DrawLED casts the colour to int and
                /// uses it as the image index, which works because ConstructLEDs adds bitmaps in
                /// Enum.GetValues order.
                /// </summary>
                Red = 0,
                Amber,
                Green
            }

            /// <summary>
            /// Keyed by LED diameter in pixels, and filled on the first request for each diameter.
            /// </summary>
            private Dictionary<int, ImageList> m_leds;

            /// <summary>
            /// Created on the first public DrawLED call with no locking.
            /// </summary>
            private static LEDRenderer m_instance;

            private LEDRenderer()
            {
                m_leds = new Dictionary<int, ImageList>();
            }

            /// <summary>
            /// Needs m_instance already created, since it adds the new list to the instance's
            /// dictionary. Example: ledSize 10 gives a list of three 11x11 bitmaps for red, amber
            /// and green.
            /// </summary>
            private static void ConstructLEDs(int ledSize) //pass in ledSize
            {
                ImageList imageList = new ImageList();
                // The shadow ellipse starts at (1,1) with width ledSize, so its far edge reaches
                // ledSize+1, the bitmap's full width.
                imageList.ImageSize = new Size(ledSize + 1, ledSize + 1); //Add plus 1 to accommodate anti-aliasing antifact
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                m_instance.m_leds.Add(ledSize, imageList);//Add imagelist to dictionary keyed by ledsize

                foreach (LEDColors color in (LEDColors[])Enum.GetValues(typeof(LEDColors)))
                {
                    Bitmap bmp = new Bitmap(ledSize + 1, ledSize + 1);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        Color ledColor;
                        switch (color)
                        {
                            case (LEDColors.Red):
                                {
                                    ledColor = Color.DarkRed;
                                } break;
                            case (LEDColors.Amber):
                                {
                                    ledColor = Color.DarkOrange;
                                } break;
                            case (LEDColors.Green):
                                {
                                    ledColor = Color.DarkGreen;
                                } break;
                            // Not reached by the current three colours; gray is drawn only if a
                            // member is added without a case.
                            default:
                                {
                                    ledColor = Color.Gray;
                                } break;
                        }

                        DrawLED(g, ledColor, ledSize);
                    }

                    imageList.Images.Add(bmp);
                }
            }

            /// <summary>
            /// Paints in two layers. First comes a shadow offset by one pixel, black at the centre
            /// and fading to transparent. Then the light is drawn one pixel smaller than ledSize,
            /// with a white highlight fading out to colour c, and is outlined in c.
            /// </summary>
            private static void DrawLED(Graphics g, Color c, int ledSize)
            {
                Point pt = Point.Empty;

                using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    //- Add shadow.
                    path.AddEllipse((pt.X + 1), (pt.Y + 1), ledSize, ledSize);

                    using (System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path))
                    {
                        brush.CenterColor = Color.Black;
                        brush.SurroundColors = new Color[] { Color.Transparent };
                        // With 0.30 focus scales, the black stays solid over the inner 30% of the
                        // shadow before it fades.
                        brush.FocusScales = new PointF(0.30F, 0.30F);

                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        Rectangle shadowRect = new Rectangle((pt.X + 1), (pt.Y + 1), ledSize, ledSize);
                        g.FillEllipse(brush, shadowRect);
                    }
                }

                //- Add the light.
                using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    path.AddEllipse(pt.X, pt.Y, (ledSize - 1), (ledSize - 1));

                    using (System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(path))
                    {
                        brush.CenterColor = Color.White;
                        // Integer division places the highlight up and to the left. For ledSize 10
                        // it sits at (3,3) within a 9x9 ellipse.
                        brush.CenterPoint = new PointF(pt.X + (ledSize / 3), pt.Y + (ledSize / 3));
                        brush.SurroundColors = new Color[] { c };

                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        // The width is ledSize-1 so that the one-pixel outline drawn next stays
                        // inside the light's area and leaves room for the offset shadow.
                        Rectangle rect = new Rectangle(pt.X, pt.Y, (ledSize - 1), (ledSize - 1));
                        g.FillEllipse(brush, rect);

                        using (Pen p = new Pen(c, 1f))
                        {
                            g.DrawEllipse(p, rect);
                        }
                    }
                }
            }

            /// <summary>
            /// Public entry point. It creates the shared instance and the image list for a new
            /// diameter on first use, then draws the cached bitmap. Example: the first call with
            /// diameter 8 builds a 9x9 list, and later calls with 8 only draw.
            /// </summary>
            public static void DrawLED(Graphics g, Point pt, LEDColors color, int diamater)
            {
                if (m_instance == null)
                {
                    m_instance = new LEDRenderer();
                }

                if (!m_instance.m_leds.ContainsKey(diamater) )
                {
                    ConstructLEDs(diamater);//Create imagelist and draw LED
                }

                // ImageList.Draw paints at the list's ImageSize, so the drawn LED covers
                // diameter+1 pixels square with its top-left corner at pt.
                m_instance.m_leds[diamater].Draw(g, pt, (int)color);
            }

        }


        /// <summary>
        /// Every resource key is one of these prefixes, then "_", then a member or caller-supplied
        /// name.
        /// </summary>
        private const string RESOURCE_NAMEPREFIX_STRING_MDIPROPERTY_ASSET_STANDARD = "MDIProperty_Asset_Standard";
        private const string RESOURCE_NAMEPREFIX_STRING_MDIPROPERTY_DEVICE_STANDARD = "MDIProperty_Device_Standard";
        private const string RESOURCE_NAMEPREFIX_STRING_COREMETADATAFIELD_STANDARD = "CoreMetadata_Standard";
        private const string RESOURCE_NAMEPREFIX_STRING_DATABASETABLE = "DatabaseTable";
        private const string RESOURCE_NAMEPREFIX_STRING_TOOLBARITEM_DESCRIPTION = "Toolbar_Item_Description";
        private const string RESOURCE_NAMEPREFIX_STRING_STATE = "State";
        private const string RESOURCE_NAME_PREFIX_STRING_SEARCH_OPERAND = "Search_Operand";
        /// <summary>
        /// Search operand suffixes. GetSearchOperandString appends SET or DATETIME, at most one of
        /// them, then INVERT.
        /// </summary>
        private const string RESOURCE_NAME_SUFFIX_SET = "SET";
        private const string RESOURCE_NAME_SUFFIX_DATETIME = "DATETIME";
        private const string RESOURCE_NAME_SUFFIX_INVERT = "INVERT";
        private const string RESOURCE_NAMEPREFIX_ICON_STANDARD = "Icon_Standard";
        private const string RESOURCE_NAMEPREFIX_IMAGE_TOOLBAR = "Image_Toolbar";
        private const string RESOURCE_NAMEPREFIX_IMAGE_STATE = "Image_State";
        private const string RESOURCE_NAMEPREFIX_IMAGE_THUMBNAIL = "Image_Thumbnail";
        private const string RESOURCE_NAMEPREFIX_DATETIMEUNITS = "DateTimeUnits";

        private Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources m_assemblyResources;
        private ToolbarItemImageList m_toolbarItemImageList;
        private SharedStateImageList m_stateImageList;

        public ToolbarItemImageList SharedToolbarItemImageList 
        { 
            get 
            { 
                return m_toolbarItemImageList; 
            } 
        }
        
        public SharedStateImageList StateImageList
        {
            get
            {
                return m_stateImageList;
            }
        }

        /// <summary>
        /// Volatile, so the unlocked null check in GetInstance reads a fully published reference.
        /// </summary>
        private static volatile MAMUISharedResourceManager instance;

        /// <summary>
        /// Double-checked locking builds the instance once even when threads race. The first call
        /// also pays for loading every toolbar and state image.
        /// </summary>
        public static MAMUISharedResourceManager GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(MAMUISharedResourceManager))
                {
                    if (instance == null)
                    {
                        instance = new MAMUISharedResourceManager();
                    }
                }
            }
            return instance;
        }

        private MAMUISharedResourceManager()
        {
            m_assemblyResources = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Properties.Resources();
            m_toolbarItemImageList = new ToolbarItemImageList();
            m_stateImageList = new SharedStateImageList();
            // The wrapper lists must exist before these fills, which add to their ImageList
            // objects.
            FillSharedToolbarItemImageList();
            FillSharedStateImageList();
        }

        /// <summary>
        /// For each member, adds the resource image under the member's name as key. It then finds
        /// the new entry by that key and sets its Tag to the same name.
        /// </summary>
        private void FillSharedToolbarItemImageList()
        {
            foreach (SharedToolbarItem item in Enum.GetValues(typeof(SharedToolbarItem)))
            {
                Image img = GetSharedToolbarItemImage(item);
                string sName = item.ToString();
                m_toolbarItemImageList.ImageList.Images.Add(sName, img);
                m_toolbarItemImageList.ImageList.Images[m_toolbarItemImageList.GetImageIndex(item)].Tag = sName;
            }
        }

        private void FillSharedStateImageList()
        {
            foreach (SharedStateImage item in Enum.GetValues(typeof(SharedStateImage)))
            {
                Image img = GetSharedStateImage(item);
                string sName = item.ToString();
                m_stateImageList.ImageList.Images.Add(sName, img);
                m_stateImageList.ImageList.Images[m_stateImageList.GetImageIndex(item)].Tag = sName;
            }
        }

        ~MAMUISharedResourceManager()
        {
            instance = null;
        }
 
        /// <summary>
        /// GetString returns null when no resource has the key. Example: name "Title" looks up
        /// "MDIProperty_Asset_Standard_Title".
        /// </summary>
        public string GetStandardAssetMDIPropertyString(string name)
        {
            return Resources.ResourceManager.GetString(RESOURCE_NAMEPREFIX_STRING_MDIPROPERTY_ASSET_STANDARD + "_" + name);
        }

        public string GetStandardCoreMetadataFieldString(string name)
        {
            return Resources.ResourceManager.GetString(RESOURCE_NAMEPREFIX_STRING_COREMETADATAFIELD_STANDARD + "_" + name);
        }

        public string GetDatabaseTableNameString(string name)
        {
            return Resources.ResourceManager.GetString(RESOURCE_NAMEPREFIX_STRING_DATABASETABLE + "_" + name);
        }

        /// <summary>
        /// A missing resource yields null, which passes through the cast unchanged.
        /// </summary>
        private Image GetSharedToolbarItemImage(SharedToolbarItem item)
        {
            object o = Resources.ResourceManager.GetObject(RESOURCE_NAMEPREFIX_IMAGE_TOOLBAR + "_" + item.ToString(), Resources.Culture);
            return (Image)o;
        }

        public string GetSharedToolbarItemDescription(SharedToolbarItem item)
        {
            return Resources.ResourceManager.GetString(RESOURCE_NAMEPREFIX_STRING_TOOLBARITEM_DESCRIPTION + "_" + item.ToString(), Resources.Culture);
        }

        public Image GetSharedStateImage(SharedStateImage item)
        {
            object o = Resources.ResourceManager.GetObject(RESOURCE_NAMEPREFIX_IMAGE_STATE + "_" + item.ToString(), Resources.Culture);
            return (Image)o;
        }

        public string GetSharedStateDescription(SharedStateImage item)
        {
            return Resources.ResourceManager.GetString(RESOURCE_NAMEPREFIX_STRING_STATE + "_" + item.ToString(), Resources.Culture);
        }

        /// <summary>
        /// Example: SharedIcons.Database is read from the "Icon_Standard_Database" resource.
        /// </summary>
        public Icon GetStandardIcon(SharedIcons iconType)
        {
            string sIconName = RESOURCE_NAMEPREFIX_ICON_STANDARD + "_" + iconType.ToString();
            object o = Resources.ResourceManager.GetObject(sIconName, Resources.Culture);

            return (Icon)o;
        }

        /// <summary>
        /// Builds the most specific key first, where the set flag wins over the date-time flag.
        /// Example: Equal with invert and set gives "Search_Operand_EQUAL_TO_SET_INVERT". If that
        /// key is missing, the lookup falls back to "Search_Operand_EQUAL_TO", which drops both
        /// suffixes.
        /// </summary>
        private string GetSearchOperandString(ComparisonOperator op, bool bInvert, bool bSet, bool bDateTime)
        {
            string strOp = RESOURCE_NAME_PREFIX_STRING_SEARCH_OPERAND + "_" + GetSearchOperandKey(op);
            string strResource = strOp;

            if (bSet)
            {
                strResource += "_" + RESOURCE_NAME_SUFFIX_SET;
            }
            else if (bDateTime)
            {
                strResource += "_" + RESOURCE_NAME_SUFFIX_DATETIME;
            }

            if (bInvert)
            {
                strResource += "_" + RESOURCE_NAME_SUFFIX_INVERT;
            }

            strResource = Resources.ResourceManager.GetString(strResource, Resources.Culture);

            // Fall back to the non-specific search operand string if there is no
            // specific version for the supplied resource.
            if (strResource == null)
            {
                strResource = Resources.ResourceManager.GetString(strOp, Resources.Culture);
            }

            return strResource;
        }

        /// <summary>
        /// The operand strings are named in upper case (EQUAL_TO, CONTAINS, ...), not by the
        /// operator names.
        /// </summary>
        private static string GetSearchOperandKey(ComparisonOperator op)
        {
            // Any operator not listed uses its enum name unchanged as the key part.
            switch (op)
            {
                case ComparisonOperator.Equal: return "EQUAL_TO";
                case ComparisonOperator.Like: return "CONTAINS";
                case ComparisonOperator.LessThan: return "LESS_THAN";
                case ComparisonOperator.GreaterThanOrEqual: return "GREATER_THAN_EQUAL_TO";
                default: return op.ToString();
            }
        }

        /// <summary>
        /// bCoalesced is passed as the set flag. The date-time flag is true for enum types,
        /// DateTime and DateTimeSpecification. Example: Equal on an enum type, not coalesced or
        /// inverted, tries "Search_Operand_EQUAL_TO_DATETIME" first. objType is dereferenced, so it
        /// must not be null.
        /// </summary>
        public string GetOperandDescription(ComparisonOperator op, Type objType, bool bInvert, bool bCoalesced)
        {
            string strOp = "<UNKNOWN>";

            strOp = GetSearchOperandString(op, bInvert, bCoalesced, objType.IsEnum || objType == typeof(DateTime) ||
                objType == typeof(DateTimeSpecification));

            return strOp;
        }

        /// <summary>
        /// Example: a DateTimeUnits member is looked up as "DateTimeUnits_&lt;member name&gt;",
        /// giving null if that resource is missing.
        /// </summary>
        public string GetDateTimeUnitsDescription(DateTimeUnits dtu)
        {
            string strDtu = RESOURCE_NAMEPREFIX_DATETIMEUNITS + "_" + dtu.ToString();
            string strDescription = Resources.ResourceManager.GetString(strDtu, Resources.Culture);
            return strDescription;
        }

        public Image GetSharedThumbnailImage(SharedThumbnailImage item)
        {
            object o = Resources.ResourceManager.GetObject(RESOURCE_NAMEPREFIX_IMAGE_THUMBNAIL + "_" + item.ToString(), Resources.Culture);
            return (Image)o;
        }

        /// <summary>
        /// Draws the state image over a clone so srcImage is left unchanged. The overlay is placed
        /// at the top-left corner at its own size. If the clone or the overlay is null, the clone
        /// is returned without drawing.
        /// </summary>
        public Image OverlayStateImage(Image srcImage, SharedStateImage overlaySpecifier)
        {
            //Clone the source image
            Image ret = srcImage.Clone() as Image;

            //Get the state image to be the overlay
            Bitmap overlay = GetSharedStateImage(overlaySpecifier) as Bitmap;

            if (ret != null && overlay != null)
            {
                Graphics grfx = Graphics.FromImage(ret);
                // Clears the magenta key colour so only the overlay's shape covers the clone.
                overlay.MakeTransparent(Color.Magenta);
                grfx.DrawImage(overlay, 0, 0);
                grfx.Dispose();                
            }

            return ret;
        }
    }
}
