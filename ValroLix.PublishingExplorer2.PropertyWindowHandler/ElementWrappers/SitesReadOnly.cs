using System;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    #region Class SitesReadOnly
    /// <summary>
    /// Read-only counterpart of Sites: every property is getter-only except the four Local Debug
    /// Parameters, which keep setters so users can change local debug settings on a site they
    /// cannot otherwise edit.
    /// </summary>
    public class SitesReadOnly : SitesExtender
    {
        #region Constructors

        /// <summary>
        /// This constructor should never be used by external plugins,
        /// because its signature may be changed without notice
        /// </summary>
        public SitesReadOnly(DataRow dr)
            : base(dr)
        {
        }

        #endregion

        #region Properties

        #region Primary key : SITE_ID

        /// <summary>
        /// Identifier of site physical site in data base
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public new decimal SITE_ID
        {
            get
            {
                // No setter, unlike Sites, so the key cannot be changed through this wrapper.
                return base.SITE_ID;
            }
        }

        #endregion Primary key : SITE_ID

        #region Parameter : SITE_NAME

        /// <summary>
        /// Unique site name (used only in interface and server summary)
        /// </summary>
        [System.ComponentModel.DisplayName("Name")]
        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string SITE_NAME
        {
            // Getter only and no FireChangeNameEvent, so this wrapper never reports a rename. The
            // StringEditor attribute is kept, but without a setter the grid shows the value
            // read-only.
            get { return base.SITE_NAME; }
        }

        #endregion Parameter : SITE_NAME

        #region Parameter : DESCRIPTION

        /// <summary>
        /// Additional description of site (used only in interface and server summary)
        /// </summary>
        [System.ComponentModel.DisplayName("Description")]
        [System.ComponentModel.Category("Parameters")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(512)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string DESCRIPTION
        {
            // MaxLength and the editor attributes are kept to match Sites but have no effect
            // without a setter.
            get { return base.DESCRIPTION; }
        }

        #endregion Parameter : DESCRIPTION

        #region Parameter : script_language

        /// <summary>
        /// Defines  the scripting language used for tempates
        /// and server-side assemble
        /// </summary>
        [System.ComponentModel.DisplayName("Assemble Type")]
        [System.ComponentModel.Category("Assembling Parameters")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string script_language
        {
            get { return base.script_language; }
        }

        #endregion Parameter : script_language

        #region Parameter : ALLOW_USER_SESSIONS

        /// <summary>
        /// Defines site ability to launch user session control and
        /// manage tem on live site
        /// </summary>
        [System.ComponentModel.DisplayName("Allow User Sessions")]
        [System.ComponentModel.Category("Assembling Parameters")]
        [System.ComponentModel.Browsable(true)]
        public new bool ALLOW_USER_SESSIONS
        {
            get { return base.ALLOW_USER_SESSIONS; }
        }

        #endregion Parameter : ALLOW_USER_SESSIONS

        #region Parameter : FORCE_ASSEMBLE

        /// <summary>
        /// Defines site ability to recompile its source on launching on execution platform
        /// </summary>
        [System.ComponentModel.DisplayName("Force Assemble")]
        [System.ComponentModel.Category("Assembling Parameters")]
        [System.ComponentModel.Browsable(true)]
        public new bool FORCE_ASSEMBLE
        {
            get { return base.FORCE_ASSEMBLE; }
        }

        #endregion Parameter : FORCE_ASSEMBLE

        #region Parameter : IS_LIVE

        /// <summary>
        /// Defines operating mode of site - Live or Stage.
        /// if true  - Live 
        /// if false - Stage
        /// </summary>
        [System.ComponentModel.DisplayName("Live(true) / Stage(false)")]
        [System.ComponentModel.Category("Site Mode")]
        [System.ComponentModel.Browsable(true)]
        public new bool IS_LIVE
        {
            get { return base.IS_LIVE; }
        }

        #endregion Parameter : IS_LIVE

        #region Parameter : DNS

        /// <summary>
        /// DNS or IP address of the live site
        /// </summary>
        [System.ComponentModel.DisplayName("DNS")]
        [System.ComponentModel.Category("Site Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string DNS
        {
            get { return base.DNS; }
        }

        #endregion Parameter : DNS

        #region Parameter : stage_dns

        /// <summary>
        /// DNS or IP address of the test (stage) server, 
        /// if Stage mode is currently selected
        /// </summary>
        [System.ComponentModel.DisplayName("Stage DNS")]
        [System.ComponentModel.Category("Site Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string stage_dns
        {
            get { return base.stage_dns; }
        }

        #endregion Parameter : stage_dns

        #region Parameter : UPLOAD_DIR

        /// <summary>
        /// UNC path or local directory for files uploaded on server
        /// In Live mode this path may differ from Stage mode in case
        /// on directory mapping
        /// </summary>
        [System.ComponentModel.DisplayName("Upload Path")]
        [System.ComponentModel.Category("Uploaded Files Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string UPLOAD_DIR
        {
            get { return base.UPLOAD_DIR; }
        }

        #endregion Parameter : UPLOAD_DIR

        #region Parameter : use_absolute_upload_url

        /// <summary>
        /// Defines if upload url should only be relative to site live url 
        /// (true) or absolute (false) in server-side scripts
        /// </summary>
        [System.ComponentModel.DisplayName("Use absolute upload URL")]
        [System.ComponentModel.Category("Uploaded Files Location")]
        [System.ComponentModel.Browsable(true)]
        public new bool use_absolute_upload_url
        {
            get { return base.use_absolute_upload_url; }
        }

        #endregion Parameter : use_absolute_upload_url

        #region Parameter : upload_url_prefix

        /// <summary>
        /// if use_absolute_upload_url == false defines the relative path
        /// for file site upload (server-side scripts)
        /// </summary>
        [System.ComponentModel.DisplayName("Upload URL prefix")]
        [System.ComponentModel.Category("Uploaded Files Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string upload_url_prefix
        {
            get { return base.upload_url_prefix; }
        }

        #endregion Parameter : upload_url_prefix

        #region Parameter : UPLOAD_URL

        /// <summary>
        /// Legacy parameter - now used only if use_absolute_upload_url == true
        /// Defines absolute physical address of files uploaded to the site
        /// server-side scripts
        /// </summary>
        [System.ComponentModel.DisplayName("Upload URL")]
        [System.ComponentModel.Category("Uploaded Files Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string UPLOAD_URL
        {
            get { return base.UPLOAD_URL; }
        }

        #endregion Parameter : UPLOAD_URL

        #region Parameter : LOCAL_UPLOAD_URL

        /// <summary>
        /// Local debug parameter that allows to use local upload settings
        /// in order to make development for and debug it on a local machine.
        /// </summary>
        [System.ComponentModel.DisplayName("Local Upload URL")]
        [System.ComponentModel.Category("Local Debug Parameters")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string LOCAL_UPLOAD_URL
        {
            get { return base.LOCAL_UPLOAD_URL; }
            // One of the four writable properties in this class. It uses the same check-then-write
            // order as in Sites, keyed by this type's own MaxLength attribute.
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "LOCAL_UPLOAD_URL", value);
                base.LOCAL_UPLOAD_URL = value;
            }
        }

        #endregion Parameter : LOCAL_UPLOAD_URL

        #region Parameter : LOCAL_UPLOAD_URL_PREFIX

        /// <summary>
        /// Local debug parameter that allows to use local upload settings
        /// in order to make development for and debug it on a local machine.
        /// </summary>
        [System.ComponentModel.DisplayName("Local Upload URL Prefix")]
        [System.ComponentModel.Category("Local Debug Parameters")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string LOCAL_UPLOAD_URL_PREFIX
        {
            get { return base.LOCAL_UPLOAD_URL_PREFIX; }
            set
            {
                // The property name passed must match this class's property, because GetType()
                // resolves to SitesReadOnly here.
                ElementWrapperBase.CheckStringField(GetType(), "LOCAL_UPLOAD_URL_PREFIX", value);
                base.LOCAL_UPLOAD_URL_PREFIX = value;
            }
        }

        #endregion Parameter : LOCAL_UPLOAD_URL_PREFIX

        #region Parameter : LOCAL_USE_ABSOLUTE_UPLOAD_URL

        /// <summary>
        /// Local debug parameter that allows to use local absolute upload url settings
        /// in order to make development for and debug it on a local machine.
        /// </summary>
        [System.ComponentModel.DisplayName("Local Use Absolute Upload URL")]
        [System.ComponentModel.Category("Local Debug Parameters")]
        [System.ComponentModel.Browsable(true)]
        public new bool LOCAL_USE_ABSOLUTE_UPLOAD_URL
        {
            get { return base.LOCAL_USE_ABSOLUTE_UPLOAD_URL; }
            // Writable boolean in the Local Debug group; no length rule applies.
            set { base.LOCAL_USE_ABSOLUTE_UPLOAD_URL = value; }
        }

        #endregion Parameter : LOCAL_USE_ABSOLUTE_UPLOAD_URL

        #region Parameter : USE_LOCAL_UPLOAD_VARIABLES

        /// <summary>
        /// Local debug parameter that allows to use local upload settings
        /// in order to make development for and debug it on a local machine.
        /// </summary>
        [System.ComponentModel.DisplayName("Use Local Upload Variables")]
        [System.ComponentModel.Category("Local Debug Parameters")]
        [System.ComponentModel.Browsable(true)]
        public new bool USE_LOCAL_UPLOAD_VARIABLES
        {
            get { return base.USE_LOCAL_UPLOAD_VARIABLES; }
            // Last of the four writable local debug settings; every property after this one is
            // getter-only.
            set { base.USE_LOCAL_UPLOAD_VARIABLES = value; }
        }

        #endregion Parameter : USE_LOCAL_UPLOAD_VARIABLES

        #region Parameter : LIVE_VIRTUAL_ROOT

        /// <summary>
        /// Virtual root for all Live pages assembled via webStudio SES
        /// If empty pages are assembled from server root directory.
        /// Used for Server-Side assemble
        /// </summary>
        [System.ComponentModel.DisplayName("Virtual Root")]
        [System.ComponentModel.Category("Live Pages Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string LIVE_VIRTUAL_ROOT
        {
            // Read-only in this wrapper, while Sites allows editing with a length check.
            get { return base.LIVE_VIRTUAL_ROOT; }
        }

        #endregion Parameter : LIVE_VIRTUAL_ROOT

        #region Parameter : LIVE_DIRECTORY

        /// <summary>
        /// Local (physical) disk directory mapped to LIVE_VIRTUAL_ROOT virtual root
        /// used for server-side script assemble
        /// </summary>
        [System.ComponentModel.DisplayName("Directory")]
        [System.ComponentModel.Category("Live Pages Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string LIVE_DIRECTORY
        {
            get { return base.LIVE_DIRECTORY; }
        }

        #endregion Parameter : LIVE_DIRECTORY

        #region Parameter : STAGE_VIRTUAL_ROOT

        /// <summary>
        /// Virtual root for all Stage pages assembled via webStudio SES
        /// If empty pages are assembled from server root directory.
        /// Used for Server-Side assemble
        /// </summary>
        [System.ComponentModel.DisplayName("Virtual Root")]
        [System.ComponentModel.Category("Stage Pages Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string STAGE_VIRTUAL_ROOT
        {
            get { return base.STAGE_VIRTUAL_ROOT; }
        }

        #endregion Parameter : STAGE_VIRTUAL_ROOT

        #region Parameter : STAGE_DIRECTORY

        /// <summary>
        /// Local (physical) disk directory mapped to STAGE_VIRTUAL_ROOT virtual root
        /// used for server-side script assemble
        /// </summary>
        [System.ComponentModel.DisplayName("Directory")]
        [System.ComponentModel.Category("Stage Pages Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string STAGE_DIRECTORY
        {
            get { return base.STAGE_DIRECTORY; }
        }

        #endregion Parameter : STAGE_DIRECTORY

        #region Parameter : ASSEMBLY_PATH

        /// <summary>
        /// Local (physical) disk path to site assembles
        /// (live site + external content pages (layout per content))
        /// </summary>
        [System.ComponentModel.DisplayName("Path")]
        [System.ComponentModel.Category("Assembly Files Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string ASSEMBLY_PATH
        {
            get { return base.ASSEMBLY_PATH; }
        }

        #endregion Parameter : ASSEMBLY_PATH

        #region Parameter : stage_assembly_path

        /// <summary>
        /// Local (physical) disk path to site assembles
        /// (stage site)
        /// </summary>
        [System.ComponentModel.DisplayName("Stage Path")]
        [System.ComponentModel.Category("Assembly Files Location")]
        [System.ComponentModel.Browsable(true)]
        [MaxLength(255)]
        [System.ComponentModel.Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string stage_assembly_path
        {
            get { return base.stage_assembly_path; }
        }

        #endregion Parameter : stage_assembly_path

        #region Parameter : stage_edit_object_border

        /// <summary>
        /// Width of border displayed around content/dynamic content in WYSIWIG mode
        /// Not applicable in stage mode
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public new decimal stage_edit_object_border
        {
            get { return base.stage_edit_object_border; }
        }

        #endregion Parameter : stage_edit_object_border

        #region Parameter : stage_edit_field_border

        /// <summary>
        /// Width of border displayed around content/dynamic content field in WYSIWIG mode
        /// Not applicable in stage mode
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public new decimal stage_edit_field_border
        {
            get { return base.stage_edit_field_border; }
        }

        #endregion Parameter : stage_edit_field_border

        #region Parameter : stage_edit_object_type_mask

        /// <summary>
        /// Defines if surrounding tags in WYSIWIG mode should be div or span
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public new decimal stage_edit_object_type_mask
        {
            get { return base.stage_edit_object_type_mask; }
        }

        #endregion Parameter : stage_edit_object_type_mask

        #region Parameter : OnScreen_Assembling_Parameters

        /// <summary>
        /// Onscreen paramaters for content prefix and other IIS settings
        /// Legacy (for aspx sites) settings
        /// Not applicable for ascx and jsp.
        /// </summary>
        [System.ComponentModel.DisplayName("OnScreen Assembling Parameters")]
        [System.ComponentModel.Category("OnScreen Assembling Parameters")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(OnScreenEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string OnScreen_Assembling_Parameters
        {
            // Getter only, so OnScreenEditor cannot write a value back through this wrapper.
            get { return base.OnScreen_Assembling_Parameters; }
        }

        #endregion Parameter : OnScreen_Assembling_Parameters

        #region Parameter : CREATED

        /// <summary>
        /// Date and Time for record creation for this physical data
        /// </summary>
        [System.ComponentModel.DisplayName("Created")]
        [System.ComponentModel.Category("Version")]
        [System.ComponentModel.Browsable(true)]
        public new DateTime CREATED
        {
            get { return base.CREATED; }
        }

        #endregion Parameter : CREATED

        #region Parameter : MODIFIED

        /// <summary>
        /// Date and Time for last update for this physical data
        /// </summary>
        [System.ComponentModel.DisplayName("Modified")]
        [System.ComponentModel.Category("Version")]
        [System.ComponentModel.Browsable(true)]
        public new DateTime MODIFIED
        {
            get { return base.MODIFIED; }
        }

        #endregion Parameter : MODIFIED

        #region Parameter : LAST_MODIFIED_BY

        /// <summary>
        /// ID of user that updated last this physical data
        /// </summary>
        [System.ComponentModel.DisplayName("Last Modified by")]
        [System.ComponentModel.Category("Version")]
        [System.ComponentModel.Browsable(true)]
        public new string LAST_MODIFIED_BY
        {
            get
            {
                // Needs the same USERS table and key lookup as in Sites; an unknown user ID
                // produces a null row.
                return GetValuePresentation(
                    Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY),
                    "FIRST_NAME + ' ' + LAST_NAME");
            }
        }

        #endregion Parameter : LAST_MODIFIED_BY

        #region Parameter : LOCKED_BY

        /// <summary>
        /// ID of user that locked this physical data
        /// </summary>
        [System.ComponentModel.DisplayName("Locked by")]
        [System.ComponentModel.Category("Locking")]
        [System.ComponentModel.Browsable(true)]
        public new string LOCKED_BY
        {
            get
            {
                // Lock owner resolved through the USERS primary key, the same way as
                // LAST_MODIFIED_BY.
                return GetValuePresentation(
                    Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY),
                    "FIRST_NAME + ' ' + LAST_NAME");
            }
        }

        #endregion Parameter : LOCKED_BY

        #region Parameter : LOCKED

        /// <summary>
        /// Date and Time for lock last update for this physical data
        /// </summary>
        [System.ComponentModel.DisplayName("Locked")]
        [System.ComponentModel.Category("Locking")]
        [System.ComponentModel.Browsable(true)]
        public new DateTime LOCKED
        {
            get
            {
                // Lock time is always shown read-only; neither wrapper provides a setter for it.
                return base.LOCKED;
            }
        }

        #endregion Parameter : LOCKED

        #endregion Properties
    }
    #endregion
}
