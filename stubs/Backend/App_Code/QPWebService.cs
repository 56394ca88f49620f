// Backend stand-in (small working replacement of the backend's SOAP service): the operations the
// add-in calls, each working on the one DataSet of DataStore under one lock. Credentials are
// checked against USERS on every call; faults carry <Exception message type needTestConnection/>.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

[WebService(Namespace = QPWebService.Namespace)]
public class QPWebService : WebService
{
    public const string Namespace = "http://valrolix.com/webservices/";
    const string Concurrency = "System.Data.DBConcurrencyException";
    const string Argument = "System.ArgumentException";

    public SecurityHeader SecurityHeaderValue;

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public decimal GetUserId()
    {
        return Run(user => user);
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public DataSet GetAllHierarchy()
    {
        return Run(user => DataStore.Finish(DataStore.Data.Copy()));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public DataSet GetLatestVersion(OperationEntryPoint[] operationPoints)
    {
        return Run(user => LatestVersion(operationPoints));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public DataSet CheckOut(OperationEntryPoint[] operationPoints, bool returnData)
    {
        return Run(user =>
        {
            List<DataRow> rows = DataStore.Collect(operationPoints);
            foreach (DataRow row in rows)
                if (DataStore.HeldByOther(row, user))
                    throw LockedFault(row);
            foreach (DataRow row in rows)
                DataStore.SetLock(row, user);
            return returnData ? LatestVersion(operationPoints) : null;
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public DataSet UndoCheckOut(OperationEntryPoint[] operationPoints, bool returnData)
    {
        return Run(user =>
        {
            Unlock(operationPoints, user);
            return returnData ? LatestVersion(operationPoints) : null;
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public void CheckIn(DataSet ds, OperationEntryPoint[] operationPoints, bool keepCheckOut)
    {
        Run(user =>
        {
            if (ds != null)
            {
                foreach (string table in DataStore.Elements.Keys)
                    if (ds.Tables.Contains(table))
                        foreach (DataRow row in ds.Tables[table].Rows)
                            StoreElement(row, user);
                foreach (string table in DataStore.ParameterTables)
                    if (ds.Tables.Contains(table))
                        StoreParameters(ds.Tables[table], user);
            }
            if (!keepCheckOut)
                Unlock(operationPoints, user);
            return 0;
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public decimal CreateElement(DataSet ds, bool copyDefaultFormat)
    {
        return Run(user => Create(ds, copyDefaultFormat, user));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public DeleteCompletedOperationParam DeleteElement(string hierarchyElementName, decimal id)
    {
        return Run(user =>
        {
            DeleteCompletedOperationParam result = new DeleteCompletedOperationParam();
            DataRow row = DataStore.Find(hierarchyElementName, id);
            result.SuccessDeleted = row == null;
            if (row == null)
                return result;
            List<DataRow> branch = new List<DataRow>();
            DataStore.Walk(row, true, branch);
            if (branch.Exists(r => DataStore.HeldByOther(r, user)) || DeleteProblem(row) != "")
                return result;
            DataRow parent = DataStore.Parent(row);
            if (parent != null && DataStore.IsObject(parent) && Equals(parent["OBJECT_FORMAT_ID"], row["OBJECT_FORMAT_ID"]))
            {
                DataRow[] others = row.Table.Select(string.Format("OBJECT_ID = {0} AND OBJECT_FORMAT_ID <> {1}", DataStore.Literal(parent["OBJECT_ID"]), DataStore.Literal(id)));
                parent["OBJECT_FORMAT_ID"] = others.Length > 0 ? others[0]["OBJECT_FORMAT_ID"] : DBNull.Value;
                result.NeedReloadParent = true;
            }
            DataStore.DeleteBranch(row);
            result.SuccessDeleted = true;
            return result;
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public DataSet ChangeObjectType(decimal objectId, decimal newObjectTypeId, DataSet objectParameters)
    {
        return Run(user =>
        {
            DataRow obj = ExistingObject(objectId, user);
            obj["OBJECT_TYPE_ID"] = newObjectTypeId;
            DataStore.Touch(obj, user);
            DataSet result = new DataSet();
            AddCopy(result, obj);
            foreach (string table in new[] { "CONTAINER", "CONTENT_FORM" })
            {
                DataRow stored = DataStore.Data.Tables[table].Rows.Find(objectId);
                bool wanted = newObjectTypeId == (table == "CONTAINER" ? 2 : 9);
                if (!wanted)
                {
                    if (stored != null)
                        stored.Delete();
                    continue;
                }
                if (stored == null)
                    stored = DataStore.Data.Tables[table].Rows.Add(objectId);
                if (objectParameters != null && objectParameters.Tables.Contains(table) && objectParameters.Tables[table].Rows.Count > 0)
                    DataStore.CopyValues(objectParameters.Tables[table].Rows[0], stored, false);
                stored["OBJECT_ID"] = objectId;
                SetDefaultParameters(stored, obj);
                if (table == "CONTAINER")
                    DataStore.AddStatuses(obj);
                AddCopy(result, stored);
            }
            result.AcceptChanges();
            return result;
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public void PromotePageObjectToTemplateLevel(decimal objectId)
    {
        Run(user =>
        {
            DataRow obj = DataStore.Find("Page_Objects", objectId);
            if (obj == null)
                throw Fault("The page object " + objectId + " does not exist.", Concurrency, false);
            if (DataStore.HeldByOther(obj, user))
                throw LockedFault(obj);
            DataRow promoted = DataStore.Data.Tables["Template_Objects"].NewRow();
            DataStore.CopyValues(obj, promoted, true);
            promoted["PAGE_ID"] = DBNull.Value;
            promoted["PARENT_OBJECT_ID"] = DBNull.Value;
            string problem = FieldProblem(promoted, "Template_Objects");
            if (problem != "")
                throw Fault(problem, Argument, false);
            DataStore.Touch(promoted, user);
            DataStore.Data.Tables["Template_Objects"].Rows.Add(promoted);
            foreach (DataRow format in obj.GetChildRows(obj.Table.ChildRelations[0]))
            {
                DataRow moved = DataStore.Data.Tables["Template_Object_Formats"].NewRow();
                DataStore.CopyValues(format, moved, true);
                format.Delete();
                moved.Table.Rows.Add(moved);
            }
            obj.Delete();
            return 0;
        });
    }

    // Never faults: a problem, bad credentials included, comes back as the message; "" when fine.
    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string CheckElementFields(DataSet ds, bool deleting)
    {
        try
        {
            return Run(user =>
            {
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || !DataStore.Elements.ContainsKey(ds.Tables[0].TableName))
                    return "";
                DataRow row = ds.Tables[0].Rows[0];
                if (row.RowState == DataRowState.Deleted)
                    return "";
                if (deleting)
                {
                    DataRow stored = DataStore.Find(row.Table.TableName, row[0]);
                    if (stored == null)
                        return "";
                    if (DataStore.HeldByOther(stored, user))
                        return LockedMessage(stored);
                    return DeleteProblem(stored);
                }
                // A page object copy without PAGE_ID is checked as the template object it is promoted to.
                bool promoted = row.Table.TableName == "Page_Objects" && row["PAGE_ID"] == DBNull.Value;
                return FieldProblem(row, promoted ? "Template_Objects" : row.Table.TableName);
            });
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string GetFormatDefaultValue(string hierarchyElementName, decimal id, string formatColumnName)
    {
        return Run(user =>
        {
            DataRow row = Existing(hierarchyElementName, id);
            if (!row.Table.Columns.Contains("NET_LANGUAGE_ID") || (formatColumnName != "Presentation" && formatColumnName != "Code_Behind"))
                throw Fault(string.Format("{0} has no default {1}.", DataStore.Describe(row), formatColumnName), Argument, false);
            return DataStore.DefaultText(row.Table.TableName, formatColumnName, row["NET_LANGUAGE_ID"]);
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string GetElementInfoPageLocation(string hierarchyElementName, decimal[] ids)
    {
        return Run(user => PageUrl("ElementInfo", hierarchyElementName, ids));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string GetOpenFormatHistoryPageLocation(string hierarchyElementName, decimal[] ids)
    {
        return Run(user => PageUrl("FormatHistory", hierarchyElementName, ids));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string GetPreview(string hierarchyElementName, decimal id)
    {
        return Run(user =>
        {
            DataRow row = Existing(hierarchyElementName, id);
            DataRow source = row;
            if (DataStore.IsObject(row))
                source = row.Table.ChildRelations[0].ChildTable.Rows.Find(row["OBJECT_FORMAT_ID"]) ?? row;
            else if (row.Table.TableName == "Template_Pages")
                source = DataStore.Parent(row) ?? row;
            string body = source.Table.Columns.Contains("Presentation") ? Convert.ToString(source["Presentation"]) : "";
            return string.Format("<html>\n<head><title>Preview: {0}</title></head>\n<body>\n{1}</body>\n</html>\n",
                HttpUtility.HtmlEncode(DataStore.Describe(row)), body);
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public SiteBinDll[] GetBinDlls(decimal siteId)
    {
        return Run(user => SiteFiles(siteId, true));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public SiteBinDll[] GetAppFolders(decimal siteId)
    {
        return Run(user => SiteFiles(siteId, false));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string AssemblePage(decimal pageId)
    {
        return Run(user => Assemble(Existing("Template_Pages", pageId), user));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string AssembleTemplate(decimal templateId)
    {
        return Run(user => Assemble(Existing("Templates", templateId), user));
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public string AssembleObject(decimal objectId)
    {
        return Run(user =>
        {
            DataRow obj = DataStore.FindObject(objectId);
            if (obj == null)
                throw Fault("The object " + objectId + " does not exist.", Argument, false);
            return Assemble(obj, user);
        });
    }

    [WebMethod, SoapHeader("SecurityHeaderValue")]
    public decimal[] GetAssemblePages(string hierarchyElementName, decimal id)
    {
        return Run(user =>
        {
            List<DataRow> pages = new List<DataRow>();
            if (hierarchyElementName == "Sites" && id == 0)
                pages.AddRange(DataStore.Data.Tables["Template_Pages"].Select());
            else
                pages = DataStore.Pages(DataStore.Find(hierarchyElementName, id));
            return pages.ConvertAll(page => (decimal)page["PAGE_ID"]).ToArray();
        });
    }

    // Runs an operation under the lock for a logged-in user; saves when the data changed, rolls
    // back and faults (with the detail the client parses) when it failed.
    T Run<T>(Func<decimal, T> work)
    {
        lock (DataStore.Sync)
        {
            try
            {
                T result = work(Login());
                if (DataStore.Data.HasChanges())
                    DataStore.Save();
                return result;
            }
            catch (SoapException)
            {
                DataStore.Rollback();
                throw;
            }
            catch (Exception ex)
            {
                DataStore.Rollback();
                throw Fault(ex.Message, ex.GetType().FullName, false);
            }
        }
    }

    decimal Login()
    {
        SecurityHeader header = SecurityHeaderValue;
        if (header != null)
            foreach (DataRow user in DataStore.Data.Tables["USERS"].Rows)
                if (string.Equals(user["LOGIN"] as string, header.Username, StringComparison.OrdinalIgnoreCase)
                    && user["PASSWORD"] as string == header.Password
                    && string.Equals(user["CUSTOMER_CODE"] as string, header.CustomerCode, StringComparison.OrdinalIgnoreCase))
                    return (decimal)user["USER_ID"];
        throw Fault("Wrong login, password or customer code.", "System.Security.Authentication.AuthenticationException", true);
    }

    static SoapException Fault(string message, string type, bool needTestConnection)
    {
        XmlDocument document = new XmlDocument();
        XmlElement detail = document.CreateElement(SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
        XmlElement exception = document.CreateElement("Exception");
        exception.SetAttribute("message", message);
        exception.SetAttribute("type", type);
        exception.SetAttribute("needTestConnection", needTestConnection ? "true" : "false");
        detail.AppendChild(exception);
        return new SoapException(message, SoapException.ServerFaultCode, "", detail);
    }

    static string LockedMessage(DataRow row)
    {
        return string.Format("{0} is locked by {1}.", DataStore.Describe(row), DataStore.UserName(row["LOCKED_BY"]));
    }

    static SoapException LockedFault(DataRow row)
    {
        return Fault(LockedMessage(row), Concurrency, false);
    }

    static DataRow Existing(string table, decimal id)
    {
        DataRow row = DataStore.Find(table, id);
        if (row == null)
            throw Fault(string.Format("There is no element {0} {1}.", table, id), Argument, false);
        return row;
    }

    // An object that exists and that no other user holds.
    static DataRow ExistingObject(decimal objectId, decimal user)
    {
        DataRow obj = DataStore.FindObject(objectId);
        if (obj == null)
            throw Fault("The object " + objectId + " does not exist.", Concurrency, false);
        if (DataStore.HeldByOther(obj, user))
            throw LockedFault(obj);
        return obj;
    }

    static void AddCopy(DataSet result, DataRow row)
    {
        if (!result.Tables.Contains(row.Table.TableName))
            result.Tables.Add(row.Table.Clone());
        result.Tables[row.Table.TableName].ImportRow(row);
    }

    static DataSet LatestVersion(OperationEntryPoint[] points)
    {
        DataSet result = DataStore.NewResult();
        foreach (DataRow row in DataStore.Collect(points))
            DataStore.Import(result, row);
        DataStore.ImportLookups(result);
        return DataStore.Finish(result);
    }

    static void Unlock(OperationEntryPoint[] points, decimal user)
    {
        foreach (DataRow row in DataStore.Collect(points))
            if (DataStore.HeldBy(row, user))
                DataStore.SetLock(row, DBNull.Value);
    }

    // Check-in of one element row: Added rows whose id exists are updates too.
    static void StoreElement(DataRow incoming, decimal user)
    {
        if (incoming.RowState == DataRowState.Unchanged)
            return;
        bool deleted = incoming.RowState == DataRowState.Deleted;
        object id = deleted ? incoming[0, DataRowVersion.Original] : incoming[0];
        if (id == DBNull.Value || Convert.ToDecimal(id) <= 0)
            return;
        DataRow stored = DataStore.Find(incoming.Table.TableName, id);
        if (stored == null)
        {
            if (deleted)
                return;
            throw Fault(string.Format("The {0} {1} no longer exists.", DataStore.Elements[incoming.Table.TableName][0], id), Concurrency, false);
        }
        if (!deleted && !DataStore.Differs(incoming, stored))
            return;
        if (!DataStore.HeldBy(stored, user))
            throw Fault(stored["LOCKED_BY"] == DBNull.Value ? DataStore.Describe(stored) + " is not checked out." : LockedMessage(stored), Concurrency, false);
        if (deleted)
        {
            DataStore.DeleteBranch(stored);
            return;
        }
        DataStore.CopyValues(incoming, stored, false);
        DataStore.Touch(stored, user);
    }

    // Check-in of object parameters, for objects the user holds: CONTAINER/CONTENT_FORM rows are
    // upserted, OBJECT_VALUES replaced per object, objects_status upserted per status type.
    static void StoreParameters(DataTable incoming, decimal user)
    {
        DataTable table = DataStore.Data.Tables[incoming.TableName];
        List<decimal> replaced = new List<decimal>();
        foreach (DataRow row in incoming.Rows)
        {
            if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Unchanged || row["OBJECT_ID"] == DBNull.Value)
                continue;
            decimal objectId = Convert.ToDecimal(row["OBJECT_ID"]);
            DataRow obj = DataStore.FindObject(objectId);
            if (obj == null || !DataStore.HeldBy(obj, user))
                continue;
            string id = DataStore.Literal(objectId);
            DataRow stored = null;
            if (table.TableName == "OBJECT_VALUES")
            {
                if (!replaced.Contains(objectId))
                {
                    foreach (DataRow old in table.Select("OBJECT_ID = " + id))
                        old.Delete();
                    replaced.Add(objectId);
                }
            }
            else if (table.TableName == "objects_status")
            {
                DataRow[] found = table.Select(string.Format("OBJECT_ID = {0} AND STATUS_TYPE_ID = {1}", id, DataStore.Literal(row["STATUS_TYPE_ID"])));
                stored = found.Length > 0 ? found[0] : null;
            }
            else
            {
                stored = table.Rows.Find(objectId);
            }
            if (stored == null)
                stored = table.Rows.Add(objectId);
            DataStore.CopyValues(row, stored, false);
            if (table.Columns.Contains("LOCKED_BY"))
                SetDefaultParameters(stored, obj);
        }
    }

    static void SetDefaultParameters(DataRow parameters, DataRow obj)
    {
        parameters["LOCKED_BY"] = obj["LOCKED_BY"];
        DataStore.FillDefaults(parameters);
        DataRow template = DataStore.Data.Tables["Templates"].Rows.Find(obj["PAGE_TEMPLATE_ID"]);
        if (template == null)
            return;
        if (parameters["CONTENT_ID"] == DBNull.Value)
        {
            string filter = "SITE_ID = " + DataStore.Literal(template["SITE_ID"]) + (parameters.Table.TableName == "CONTENT_FORM" ? " AND virtual_type = 0" : "");
            DataRow[] contents = DataStore.Data.Tables["CONTENT"].Select(filter, "CONTENT_ID");
            if (contents.Length > 0)
                parameters["CONTENT_ID"] = contents[0]["CONTENT_ID"];
        }
        if (parameters.Table.Columns.Contains("NET_LANGUAGE_ID") && parameters["NET_LANGUAGE_ID"] == DBNull.Value)
            parameters["NET_LANGUAGE_ID"] = template["NET_LANGUAGE_ID"];
    }

    static decimal Create(DataSet ds, bool copyDefaultFormat, decimal user)
    {
        if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || !DataStore.Elements.ContainsKey(ds.Tables[0].TableName))
            throw Fault("There is no element to create.", Argument, false);
        DataRow incoming = ds.Tables[0].Rows[0];
        DataTable table = DataStore.Data.Tables[incoming.Table.TableName];
        string problem = FieldProblem(incoming, table.TableName);
        if (problem != "")
            throw Fault(problem, Argument, false);
        DataRow row = table.NewRow();
        DataStore.CopyValues(incoming, row, false);
        decimal id = DataStore.NewId(table.TableName);
        row[0] = id;
        if (table.ParentRelations.Count > 0)
        {
            DataRelation relation = table.ParentRelations[0];
            if (relation.ParentTable.Rows.Find(row[relation.ChildColumns[0]]) == null)
                throw Fault(string.Format("The parent of the new {0} does not exist.", DataStore.Elements[table.TableName][0]), Concurrency, false);
        }
        row["CREATED"] = DateTime.Now;
        if (table.TableName == "Template_Pages")
            row["REASSEMBLE"] = true;
        DataStore.FillDefaults(row);
        foreach (string column in new[] { "Presentation", "Code_Behind" })
            if (table.Columns.Contains(column) && Convert.ToString(row[column]) == "")
                row[column] = DataStore.DefaultText(table.TableName, column, row["NET_LANGUAGE_ID"]);
        DataStore.Touch(row, user);
        table.Rows.Add(row);
        DataStore.SetLock(row, user);

        DataRow parent = DataStore.Parent(row);
        if (parent != null && DataStore.IsObject(parent) && parent["OBJECT_FORMAT_ID"] == DBNull.Value)
            parent["OBJECT_FORMAT_ID"] = id;
        if (DataStore.IsObject(row))
            CreateObjectParts(ds, row, copyDefaultFormat, user);
        return id;
    }

    // A new object's parameters (the -1 rows sent with it, or its parent object's) and formats
    // (copies of the parent object's, or one default format).
    static void CreateObjectParts(DataSet ds, DataRow obj, bool copyDefaultFormat, decimal user)
    {
        object id = obj["OBJECT_ID"];
        DataRow overridden = DataStore.Find("Template_Objects", obj["PARENT_OBJECT_ID"]);
        bool sent = false;
        foreach (string table in new[] { "CONTAINER", "CONTENT_FORM" })
            if (ds.Tables.Contains(table))
                foreach (DataRow row in ds.Tables[table].Select("OBJECT_ID = -1"))
                {
                    DataRow stored = DataStore.Data.Tables[table].Rows.Add(id);
                    DataStore.CopyValues(row, stored, false);
                    stored["OBJECT_ID"] = id;
                    sent = true;
                }
        if (!sent && overridden != null)
            foreach (DataRow row in DataStore.ParameterRows(overridden["OBJECT_ID"]))
            {
                DataRow copy = row.Table.NewRow();
                copy.ItemArray = row.ItemArray;
                copy["OBJECT_ID"] = id;
                row.Table.Rows.Add(copy);
            }
        foreach (string table in new[] { "CONTAINER", "CONTENT_FORM" })
        {
            DataRow stored = DataStore.Data.Tables[table].Rows.Find(id);
            if (stored != null)
                SetDefaultParameters(stored, obj);
        }
        if (Convert.ToDecimal(obj["OBJECT_TYPE_ID"]) == 2)
            DataStore.AddStatuses(obj);

        DataTable formats = obj.Table.ChildRelations[0].ChildTable;
        List<DataRow> sources = new List<DataRow>();
        if (copyDefaultFormat && overridden != null)
            sources.AddRange(overridden.GetChildRows(overridden.Table.ChildRelations[0]));
        obj["OBJECT_FORMAT_ID"] = DBNull.Value;
        if (sources.Count == 0)
        {
            DataRow template = DataStore.Data.Tables["Templates"].Rows.Find(obj["PAGE_TEMPLATE_ID"]);
            DataRow format = formats.NewRow();
            format["FORMAT_NAME"] = "Default";
            format["NET_FORMAT_NAME"] = "Default";
            format["NET_LANGUAGE_ID"] = template == null ? 0m : template["NET_LANGUAGE_ID"];
            format["Presentation"] = DataStore.DefaultText(formats.TableName, "Presentation", format["NET_LANGUAGE_ID"]);
            format["Code_Behind"] = DataStore.DefaultText(formats.TableName, "Code_Behind", format["NET_LANGUAGE_ID"]);
            sources.Add(format);
        }
        foreach (DataRow source in sources)
        {
            DataRow format = formats.NewRow();
            DataStore.CopyValues(source, format, false);
            format["OBJECT_FORMAT_ID"] = DataStore.NewId(formats.TableName);
            format["OBJECT_ID"] = id;
            format["CREATED"] = DateTime.Now;
            DataStore.FillDefaults(format);
            DataStore.Touch(format, user);
            formats.Rows.Add(format);
            DataStore.SetLock(format, user);
            bool isDefault = overridden != null && Equals(source["OBJECT_FORMAT_ID"], overridden["OBJECT_FORMAT_ID"]);
            if (obj["OBJECT_FORMAT_ID"] == DBNull.Value || isDefault)
                obj["OBJECT_FORMAT_ID"] = format["OBJECT_FORMAT_ID"];
        }
    }

    // Required name, valid .NET name, both unique among the siblings; "" when fine.
    static string FieldProblem(DataRow row, string tableName)
    {
        string[] element = DataStore.Elements[tableName];
        string name = Convert.ToString(row[element[1]]).Trim();
        if (name.Length == 0)
            return string.Format("The {0} name is required.", element[0]);
        if (name.Length > 255)
            return string.Format("The {0} name is longer than 255 characters.", element[0]);
        string netName = element[2] == null ? "" : Convert.ToString(row[element[2]]).Trim();
        if (netName != "" && !Regex.IsMatch(netName, "^[A-Za-z_][A-Za-z0-9_]*$"))
            return string.Format("The .NET name '{0}' is not a valid identifier.", netName);
        DataTable table = DataStore.Data.Tables[tableName];
        string filter = "";
        if (table.ParentRelations.Count > 0)
        {
            string parentColumn = table.ParentRelations[0].ChildColumns[0].ColumnName;
            if (row[parentColumn] == DBNull.Value)
                return "";
            filter = parentColumn + " = " + DataStore.Literal(row[parentColumn]);
        }
        foreach (DataRow sibling in table.Select(filter))
        {
            if (DataStore.Literal(sibling[0]) == DataStore.Literal(row[0]))
                continue;
            if (string.Equals(Convert.ToString(sibling[element[1]]).Trim(), name, StringComparison.OrdinalIgnoreCase))
                return string.Format("A {0} named '{1}' already exists here.", element[0], name);
            if (netName != "" && string.Equals(Convert.ToString(sibling[element[2]]).Trim(), netName, StringComparison.OrdinalIgnoreCase))
                return string.Format("A {0} with the .NET name '{1}' already exists here.", element[0], netName);
        }
        return "";
    }

    // Why a stored element cannot be deleted; "" when it can.
    static string DeleteProblem(DataRow row)
    {
        string id = DataStore.Literal(row[0]);
        if (row.Table.TableName == "Template_Objects")
        {
            DataRow[] overriding = DataStore.Data.Tables["Page_Objects"].Select("PARENT_OBJECT_ID = " + id);
            if (overriding.Length > 0)
                return string.Format("{0} is overridden by {1} page object(s).", DataStore.Describe(row), overriding.Length);
        }
        List<DataRow> branch = new List<DataRow>();
        DataStore.Walk(row, true, branch);
        foreach (DataRow page in branch.FindAll(r => r.Table.TableName == "Template_Pages"))
        {
            DataRow[] forms = DataStore.Data.Tables["CONTENT_FORM"].Select("thank_you_page_id = " + DataStore.Literal(page["PAGE_ID"]));
            foreach (DataRow form in forms)
            {
                DataRow obj = DataStore.FindObject(form["OBJECT_ID"]);
                if (obj != null && !branch.Contains(obj))
                    return string.Format("{0} is the response page of the form object '{1}'.", DataStore.Describe(page), obj["OBJECT_NAME"]);
            }
        }
        return "";
    }

    static string Assemble(DataRow row, decimal user)
    {
        List<DataRow> pages = DataStore.Pages(row);
        foreach (DataRow page in pages)
        {
            page["ASSEMBLED"] = DateTime.Now;
            page["LAST_ASSEMBLED_BY"] = user;
            page["REASSEMBLE"] = false;
        }
        return string.Format("{0} assembled: {1} page(s).", DataStore.Describe(row), pages.Count);
    }

    string PageUrl(string page, string hierarchyElementName, decimal[] ids)
    {
        string[] parts = Array.ConvertAll(ids ?? new decimal[0], id => DataStore.Literal(id));
        return string.Format("{0}{1}/{2}?element={3}&ids={4}", Context.Request.Url.GetLeftPart(UriPartial.Authority),
            Context.Request.ApplicationPath.TrimEnd('/'), page, HttpUtility.UrlEncode(hierarchyElementName), string.Join(",", parts));
    }

    // Files of App_Data/Sites/<site>/Bin (names relative to Bin) or of the site's other folders
    // (names relative to the site folder, e.g. App_Code\Helper.cs).
    static SiteBinDll[] SiteFiles(decimal siteId, bool bin)
    {
        List<SiteBinDll> files = new List<SiteBinDll>();
        string root = Path.Combine(DataStore.SitesFolder, DataStore.Literal(siteId));
        if (!Directory.Exists(root))
            return files.ToArray();
        foreach (string folder in Directory.GetDirectories(root))
        {
            if ((Path.GetFileName(folder) == "Bin") != bin)
                continue;
            string baseFolder = bin ? folder : root;
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                SiteBinDll item = new SiteBinDll();
                item.DllName = file.Substring(baseFolder.Length + 1).Replace('/', '\\');
                item.DllBody = File.ReadAllBytes(file);
                files.Add(item);
            }
        }
        files.Sort((a, b) => string.CompareOrdinal(a.DllName, b.DllName));
        return files.ToArray();
    }
}
