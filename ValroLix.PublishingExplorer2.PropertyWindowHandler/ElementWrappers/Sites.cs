using System;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    /// <summary>
    /// Represents physical quantsite as a .NET class.
    /// This class gives external applications, and internal Publishing Explorer 2 classes
    /// a simple and yet powerful way to change display and behaiviour of appropriate 
    /// Property Grid of PropertiesForm window
    /// </summary>
    public class Sites : SitesExtender
    {
        #region Constructors

        /// <summary>
        /// This constructor should never be used by external plugins,
        /// because its signature may be changed without notice
        /// </summary>
        public Sites(DataRow dr)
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
            // The setter is public here so a property grid bound to this wrapper can change the
            // key; the column is hidden from the grid by Browsable(false).
            get { return base.SITE_ID; }
            set { base.SITE_ID = value; }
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
            // Getter passes straight through to the underlying row value held by the base wrapper.
            get { return base.SITE_NAME; }
            set
            {
                // The check runs before the write, so a value rejected by CheckStringField never
                // reaches the row and no rename event is raised.
                ElementWrapperBase.CheckStringField(GetType(), "SITE_NAME", value);
                base.SITE_NAME = value;
                // Raised only after the new name is stored, so listeners that read SITE_NAME see
                // the new value. Only this property raises the event; other setters change the row
                // silently.
                FireChangeNameEvent();
            }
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
            get { return base.DESCRIPTION; }
            set
            {
                // Checked against the MaxLength(512) declared on this property, not the 255 used
                // elsewhere, because the check is keyed by property name on this type.
                ElementWrapperBase.CheckStringField(GetType(), "DESCRIPTION", value);
                base.DESCRIPTION = value;
            }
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
            // No setter, so the grid shows the assemble type as read-only even in the editable
            // wrapper.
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
            // Boolean columns have no length rule, so they are written without a CheckStringField
            // call.
            set { base.ALLOW_USER_SESSIONS = value; }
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
            set { base.FORCE_ASSEMBLE = value; }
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
            set { base.IS_LIVE = value; }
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
            set
            {
                // Each string setter passes its own property name so the check finds that
                // property's MaxLength; a renamed property must keep this string in step.
                ElementWrapperBase.CheckStringField(GetType(), "DNS", value);
                base.DNS = value;
            }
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
            set
            {
                // The name string must match the property name exactly, including lower case, for
                // the length lookup to find it.
                ElementWrapperBase.CheckStringField(GetType(), "stage_dns", value);
                base.stage_dns = value;
            }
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
            set
            {
                // Same order as the other string setters: validate first, then write, so a failed
                // check leaves the row unchanged.
                ElementWrapperBase.CheckStringField(GetType(), "UPLOAD_DIR", value);
                base.UPLOAD_DIR = value;
            }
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
            set { base.use_absolute_upload_url = value; }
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
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "upload_url_prefix", value);
                base.upload_url_prefix = value;
            }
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
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "UPLOAD_URL", value);
                base.UPLOAD_URL = value;
            }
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
            set
            {
                // Local debug settings validate and write the same way as the shared upload
                // settings.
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
            get { return base.LIVE_VIRTUAL_ROOT; }
            set
            {
                // An empty value is stored as given; the check here concerns length, and empty is
                // a meaningful setting for the virtual root.
                ElementWrapperBase.CheckStringField(GetType(), "LIVE_VIRTUAL_ROOT", value);
                base.LIVE_VIRTUAL_ROOT = value;
            }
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
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "LIVE_DIRECTORY", value);
                base.LIVE_DIRECTORY = value;
            }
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
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "STAGE_VIRTUAL_ROOT", value);
                base.STAGE_VIRTUAL_ROOT = value;
            }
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
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "STAGE_DIRECTORY", value);
                base.STAGE_DIRECTORY = value;
            }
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
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "ASSEMBLY_PATH", value);
                base.ASSEMBLY_PATH = value;
            }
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
            set
            {
                ElementWrapperBase.CheckStringField(GetType(), "stage_assembly_path", value);
                base.stage_assembly_path = value;
            }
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
            // Hidden from the grid but still settable through code.
            get { return base.stage_edit_object_border; }
            set { base.stage_edit_object_border = value; }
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
            set { base.stage_edit_field_border = value; }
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
            set { base.stage_edit_object_type_mask = value; }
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
            get { return base.OnScreen_Assembling_Parameters; }
            // No CheckStringField call and no MaxLength attribute, so this value is written
            // without a length check; editing goes through OnScreenEditor.
            set { base.OnScreen_Assembling_Parameters = value; }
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
            // CREATED, MODIFIED and LOCKED are getter-only, so the grid shows them read-only.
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
                // Resolves the stored user ID to a display name through the USERS table's primary
                // key. This needs the row to belong to a DataSet that holds a USERS table with a
                // primary key; if the ID is not found, Find returns null and GetValuePresentation
                // receives null.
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
                // Same user lookup as LAST_MODIFIED_BY, using the ID of the user who holds the
                // lock.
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
            get { return base.LOCKED; }
        }

        #endregion Parameter : LOCKED

        #endregion Properties
    }
}
