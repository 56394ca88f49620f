/*
 * Presents one site record from a DataRow as typed properties that a wrapper class can reuse or
 * override. Each getter reads a column from the Row inherited from ElementWrapperBase and turns
 * DBNull into a default: 0, an empty string, false or DateTime.MinValue. Each setter writes the
 * value straight back into the same column. The four LOCAL_* and USE_LOCAL_* values are not kept
 * in the row. They are stored in SiteLocalDebugParameters, keyed by the row's DataSet and the site
 * id. SitesExtender changes only IS_LIVE, for rows that keep that flag as "1"/"0" text.
 */
using System;
using System.Data;
using System.Drawing.Design;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Обертка над сущностью сайта
	/// </summary>
	public class SitesBase : ElementWrapperBase {
		/// <summary>
		/// Hands the row and fixed column and entity names to ElementWrapperBase. Every property
		/// below then works through the Row the base keeps.
		/// </summary>
		public SitesBase(DataRow dr) : base(
				dr, 
				"SITE_ID", "SITE_NAME", "SITE", null, false) { }

		/// <summary>
		/// A row without an ID reads as 0, and that 0 also becomes the key for the local debug
		/// values below.
		/// </summary>
		protected virtual decimal SITE_ID {
			get {
				if (Row["SITE_ID"] == DBNull.Value)
				{
					return 0;
				}
				return Convert.ToDecimal(Row["SITE_ID"]);
			}
			// The value is assigned as is, so any conversion to the column's type is left to
			// DataRow.
			set { Row["SITE_ID"] = value; }
		}
		protected virtual string SITE_NAME {
			get {
				if (Row["SITE_NAME"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["SITE_NAME"]);
			}
			set { Row["SITE_NAME"] = value; }
		}
		protected virtual string DESCRIPTION {
			get {
				if (Row["DESCRIPTION"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["DESCRIPTION"]);
			}
			set { Row["DESCRIPTION"] = value; }
		}
		/// <summary>
		/// Has no setter, so the language can be read through this wrapper but never changed.
		/// </summary>
		protected virtual string script_language {
			get {
				if (Row["script_language"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["script_language"]);
			}
		}
		/// <summary>
		/// Convert.ToBoolean accepts bools, numbers and the strings "True"/"False". A string column
		/// holding "1" throws FormatException here, which is why SitesExtender replaces IS_LIVE.
		/// </summary>
		protected virtual bool ALLOW_USER_SESSIONS {
			get {
				if (Row["ALLOW_USER_SESSIONS"] == DBNull.Value)
				{
					return false;
				}
				return Convert.ToBoolean(Row["ALLOW_USER_SESSIONS"]);
			}
			set { Row["ALLOW_USER_SESSIONS"] = value; }
		}
		protected virtual bool FORCE_ASSEMBLE {
			get {
				if (Row["FORCE_ASSEMBLE"] == DBNull.Value)
				{
					return false;
				}
				return Convert.ToBoolean(Row["FORCE_ASSEMBLE"]);
			}
			set { Row["FORCE_ASSEMBLE"] = value; }
		}
		protected virtual bool IS_LIVE {
			get {
				if (Row["IS_LIVE"] == DBNull.Value)
				{
					return false;
				}
				return Convert.ToBoolean(Row["IS_LIVE"]);
			}
			set { Row["IS_LIVE"] = value; }
		}
		protected virtual string DNS {
			get {
				if (Row["DNS"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["DNS"]);
			}
			set { Row["DNS"] = value; }
		}
		protected virtual string stage_dns {
			get {
				if (Row["stage_dns"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["stage_dns"]);
			}
			set { Row["stage_dns"] = value; }
		}
		protected virtual string UPLOAD_DIR {
			get {
				if (Row["UPLOAD_DIR"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["UPLOAD_DIR"]);
			}
			set { Row["UPLOAD_DIR"] = value; }
		}
		protected virtual bool use_absolute_upload_url {
			get {
				if (Row["use_absolute_upload_url"] == DBNull.Value)
				{
					return false;
				}
				return Convert.ToBoolean(Row["use_absolute_upload_url"]);
			}
			set { Row["use_absolute_upload_url"] = value; }
		}
		protected virtual string upload_url_prefix {
			get {
				if (Row["upload_url_prefix"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["upload_url_prefix"]);
			}
			set { Row["upload_url_prefix"] = value; }
		}
		protected virtual string UPLOAD_URL {
			get {
				if (Row["UPLOAD_URL"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["UPLOAD_URL"]);
			}
			set { Row["UPLOAD_URL"] = value; }
		}
		/// <summary>
		/// Reads from SiteLocalDebugParameters, not the row. Convert.ToUInt32 rounds the decimal id
		/// and throws OverflowException outside 0..UInt32.MaxValue: SITE_ID 12 gives key 12, while
		/// -1 throws.
		/// </summary>
		protected virtual string LOCAL_UPLOAD_URL {
			get {
				return SiteLocalDebugParameters.getLocalUploadURL(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID));
			}
			// Changes only the per-DataSet store, so the Row and its RowState stay untouched by
			// this assignment.
			set {
				SiteLocalDebugParameters.setLocalUploadURL(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID), 
					value);
			}
		}
		protected virtual string LOCAL_UPLOAD_URL_PREFIX {
			get {
				return SiteLocalDebugParameters.getLocalUploadURLPrefix(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID));
			}
			set {
				SiteLocalDebugParameters.setLocalUploadURLPrefix(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID), 
					value);
			}
		}
		protected virtual bool LOCAL_USE_ABSOLUTE_UPLOAD_URL {
			get {
				return SiteLocalDebugParameters.getLocalUseAbsoluteUploadURL(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID));
			}
			set {
				SiteLocalDebugParameters.setLocalUseAbsoluteUploadURL(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID), 
					value);
			}
		}
		/// <summary>
		/// Shares the per-site store with the three local values above. Nothing in this class uses
		/// it to pick between those values and the row's UPLOAD_URL.
		/// </summary>
		protected virtual bool USE_LOCAL_UPLOAD_VARIABLES {
			get {
				return SiteLocalDebugParameters.getUseLocalUploadVariables(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID));
			}
			set {
				SiteLocalDebugParameters.setUseLocalUploadVariables(
					Row.Table.DataSet, 
					Convert.ToUInt32(SITE_ID), 
					value);
			}
		}
		protected virtual string LIVE_VIRTUAL_ROOT {
			get {
				if (Row["LIVE_VIRTUAL_ROOT"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["LIVE_VIRTUAL_ROOT"]);
			}
			set { Row["LIVE_VIRTUAL_ROOT"] = value; }
		}
		protected virtual string LIVE_DIRECTORY {
			get {
				if (Row["LIVE_DIRECTORY"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["LIVE_DIRECTORY"]);
			}
			set { Row["LIVE_DIRECTORY"] = value; }
		}
		protected virtual string STAGE_VIRTUAL_ROOT {
			get {
				if (Row["STAGE_VIRTUAL_ROOT"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["STAGE_VIRTUAL_ROOT"]);
			}
			set { Row["STAGE_VIRTUAL_ROOT"] = value; }
		}
		protected virtual string STAGE_DIRECTORY {
			get {
				if (Row["STAGE_DIRECTORY"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["STAGE_DIRECTORY"]);
			}
			set { Row["STAGE_DIRECTORY"] = value; }
		}
		protected virtual string ASSEMBLY_PATH {
			get {
				if (Row["ASSEMBLY_PATH"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["ASSEMBLY_PATH"]);
			}
			set { Row["ASSEMBLY_PATH"] = value; }
		}

		protected virtual string stage_assembly_path {
			get {
				if (Row["stage_assembly_path"] == DBNull.Value)
				{
					return String.Empty;
				}
				return Convert.ToString(Row["stage_assembly_path"]);
			}
			set { Row["stage_assembly_path"] = value; }
		}
		/// <summary>
		/// DBNull and a stored 0 both read as 0, so callers can't tell an unset border from an
		/// explicit zero.
		/// </summary>
		protected virtual decimal stage_edit_object_border
		{
			get {
				if (Row["stage_edit_object_border"] == DBNull.Value)
				{
					return 0;
				}
				return Convert.ToDecimal(Row["stage_edit_object_border"]);
			}
			set { Row["stage_edit_object_border"] = value; }
		}
		protected virtual decimal stage_edit_field_border {
			get {
				if (Row["stage_edit_field_border"] == DBNull.Value)
				{
					return 0;
				}
				return Convert.ToDecimal(Row["stage_edit_field_border"]);
			}
			set { Row["stage_edit_field_border"] = value; }
		}
		protected virtual decimal stage_edit_object_type_mask {
			get {
				if (Row["stage_edit_object_type_mask"] == DBNull.Value)
				{
					return 0;
				}
				return Convert.ToDecimal(Row["stage_edit_object_type_mask"]);
			}
			set { Row["stage_edit_object_type_mask"] = value; }
		}
		/// <summary>
		/// Ignores the row: it always reads "Collection", and any value assigned is discarded.
		/// </summary>
		protected virtual string OnScreen_Assembling_Parameters {
			get { return "Collection"; }
			set {}
		}
		/// <summary>
		/// Read-only. DateTime.MinValue marks a missing timestamp, as it does for MODIFIED and
		/// LOCKED.
		/// </summary>
		protected virtual DateTime CREATED {
			get {
				if (Row["CREATED"] == DBNull.Value)
				{
					return DateTime.MinValue;
				}
				return Convert.ToDateTime(Row["CREATED"]);
			}
		}
		protected virtual DateTime MODIFIED {
			get {
				if (Row["MODIFIED"] == DBNull.Value)
				{
					return DateTime.MinValue;
				}
				return Convert.ToDateTime(Row["MODIFIED"]);
			}
		}
		/// <summary>
		/// Returns the raw numeric user id, or 0 when the column is null. Turning the id into a
		/// name is left to derived wrappers.
		/// </summary>
		protected virtual decimal LAST_MODIFIED_BY {
			get {
				if (Row["LAST_MODIFIED_BY"] == DBNull.Value)
				{
					return 0;
				}
				return Convert.ToDecimal(Row["LAST_MODIFIED_BY"]);
			}
		}
		protected virtual decimal LOCKED_BY {
			get {
				if (Row["LOCKED_BY"] == DBNull.Value)
				{
					return 0;
				}
				return Convert.ToDecimal(Row["LOCKED_BY"]);
			}
		}
		protected virtual DateTime LOCKED {
			get {
				if (Row["LOCKED"] == DBNull.Value)
				{
					return DateTime.MinValue;
				}
				return Convert.ToDateTime(Row["LOCKED"]);
			}
		}
	}

	/// <summary>
	/// Stores IS_LIVE as "1"/"0" text while keeping every other column behaviour of SitesBase.
	/// </summary>
	public class SitesExtender : SitesBase {
		public SitesExtender(DataRow dr) : base(dr){}
		
		protected override bool IS_LIVE
		{
			get {
				// True only when the value's text is exactly "1". "1" or a numeric 1 gives true;
				// "0", "true" and DBNull give false, and the DBNull check runs before ToString.
				return Row["IS_LIVE"] != DBNull.Value && Row["IS_LIVE"].ToString() == "1";
			}
			// Writes the same "1"/"0" text the getter tests for, so a value set here reads back
			// unchanged.
			set { Row["IS_LIVE"] = (value)?("1"):("0"); }
		}
	}
}
