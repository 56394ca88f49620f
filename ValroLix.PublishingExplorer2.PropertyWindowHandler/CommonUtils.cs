/*
 * Binds WinForms combo boxes to tables in a shared DataSet and finds the site that a data row
 * belongs to. Each Fill method does nothing unless both the DataSet and the combo box are
 * non-null. Each sets DataSource before ValueMember and DisplayMember, and only then applies the
 * selected value, which the combo matches against the value column. GetSiteId builds on GetSiteRow
 * and turns its result into a numeric site id. Defining CODE_ANALYSIS keeps the SuppressMessage
 * attributes, which are compiled only when that symbol is defined.
 */
#define CODE_ANALYSIS
using System.Data;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler
{
	public static class CommonUtils
	{
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static void FillContent(DataSet ds, ComboBox comboContent, bool allowVirtual, decimal siteId, object selectedValue)
		{
			if (ds != null && comboContent != null)
			{
				DataView view = new DataView(ds.Tables["CONTENT"]);
				// The parentheses group both OR branches so that the AND clause added below
				// applies to both of them: with siteId 5 the filter keeps rows of site 5 plus
				// shared rows of other sites.
				view.RowFilter =
					string.Format(@"
					(
						[SITE_ID] = {0} 
						OR 
						([SITE_ID] <> {0} AND is_shared = 1)
					)", siteId);
				// When virtual entries are not allowed, only rows whose virtual_type is 0 remain
				// in the list.
				if (!allowVirtual)
				{
					view.RowFilter += " AND virtual_type = 0";
				}

				view.Sort = "CONTENT_NAME";
				comboContent.DataSource = view;
				comboContent.ValueMember = "CONTENT_ID";
				comboContent.DisplayMember = "CONTENT_NAME";

				if (selectedValue != null)
				{
					comboContent.SelectedValue = selectedValue;
				}
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static void FillNetLanguage(DataSet ds, ComboBox comboLanguage, object selectedValue)
		{
			if (ds != null && comboLanguage != null)
			{
				comboLanguage.DataSource = ds.Tables["NET_LANGUAGES"];
				comboLanguage.DisplayMember = "NET_LANGUAGE_NAME";
				comboLanguage.ValueMember = "NET_LANGUAGE_ID";
				if (selectedValue != null)
				{
					comboLanguage.SelectedValue = selectedValue;
				}
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static void FillSubmission(DataSet ds, ComboBox comboSubmission, decimal siteId, object selectedValue)
		{
			if (ds != null && comboSubmission != null)
			{
				DataTable submissionResponsePageTable = new DataTable();
				submissionResponsePageTable.Columns.AddRange(
					new DataColumn[2]
					{ 
						new DataColumn("page_id", typeof(decimal)),
						new DataColumn("SubmissionResponsePage", typeof(string))
					});

				DataRowCollection rowsCollection = submissionResponsePageTable.Rows;
				// The first row has a DBNull key, so the combo offers "Not selected" as a choice
				// that yields no page id.
				rowsCollection.Add(new object[2] { System.DBNull.Value, "Not selected" });

				DataView templateView = new DataView(ds.Tables["Templates"]);
				templateView.RowFilter = string.Format("[SITE_ID] = {0}", siteId);
				DataView pageView = new DataView(ds.Tables["Template_Pages"]);
				foreach (DataRowView tmpl in templateView)
				{
					// One page view is reused and its filter is reset for each template, so a
					// template named Main with a page Thanks adds the entry "Main.Thanks" with
					// that page's id.
					pageView.RowFilter = string.Format("page_template_id = {0}", tmpl["page_template_id"]);
					object templateName = tmpl["template_name"];
					foreach (DataRowView page in pageView)
					{
						rowsCollection.Add(
							new object[2]
							{ 
								System.Convert.ToDecimal(page["page_id"]),
								string.Format("{0}.{1}", templateName, page["page_name"])
							});
					}
				}

				comboSubmission.DataSource = submissionResponsePageTable;
				comboSubmission.ValueMember = "page_id";
				comboSubmission.DisplayMember = "SubmissionResponsePage";

				if (selectedValue != null)
				{
					comboSubmission.SelectedValue = selectedValue;
				}
			}
		}

		/// <summary>
		/// Walks parent relations depth first and returns the first ancestor from the "Sites"
		/// table, or null. A relation with no parent row (e.g. a null key) gives null to the
		/// recursive call, which returns null for it, so the walk goes on to the next relation.
		/// </summary>
		public static DataRow GetSiteRow(DataRow dr)
		{
			DataRow retVal = null;
			if (dr != null)
			{
				foreach (DataRelation rel in dr.Table.ParentRelations)
				{
					DataRow parentRow = dr.GetParentRow(rel);
					if (parentRow != null && parentRow.Table.TableName == "Sites")
						retVal = parentRow;
					else
						retVal = GetSiteRow(parentRow);

					if (retVal != null)
					{
						break;
					}
				}
			}
			return retVal;
		}

		public static decimal GetSiteId(DataRow dr)
		{
			// Zero means no site ancestor was found, and that includes a null row.
			decimal siteId = 0;
			DataRow sdr = GetSiteRow(dr);
			if(sdr != null)
				siteId = System.Convert.ToDecimal(sdr["SITE_ID"]);
			return siteId;
		}
	}
}
