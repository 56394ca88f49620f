// Backend stand-in (small working replacement of the backend's SOAP service): the one DataSet the
// service works on, loaded at first use from the state file (or App_Data/Seed.xml) and saved there
// after each change, with the row helpers the operations share.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web.Hosting;

public static class DataStore
{
    public static readonly object Sync = new object();

    // Element table -> { singular name for messages, name column, .NET name column }.
    public static readonly Dictionary<string, string[]> Elements = new Dictionary<string, string[]>
    {
        { "Sites", new[] { "site", "SITE_NAME", null } },
        { "Templates", new[] { "template", "TEMPLATE_NAME", "NET_TEMPLATE_NAME" } },
        { "Template_Pages", new[] { "page", "PAGE_NAME", null } },
        { "Template_Objects", new[] { "template object", "OBJECT_NAME", "NET_OBJECT_NAME" } },
        { "Page_Objects", new[] { "page object", "OBJECT_NAME", "NET_OBJECT_NAME" } },
        { "Template_Object_Formats", new[] { "template object format", "FORMAT_NAME", "NET_FORMAT_NAME" } },
        { "Page_Object_Formats", new[] { "page object format", "FORMAT_NAME", "NET_FORMAT_NAME" } },
    };

    public static readonly string[] ParameterTables = { "CONTAINER", "CONTENT_FORM", "OBJECT_VALUES", "objects_status" };

    // Columns the server maintains; a check-in neither copies nor compares them.
    static readonly string[] ServerColumns = { "CREATED", "MODIFIED", "LAST_MODIFIED_BY", "LOCKED_BY", "LOCKED", "ASSEMBLED", "LAST_ASSEMBLED_BY", "REASSEMBLE" };

    static DataSet data;

    public static DataSet Data
    {
        get
        {
            if (data == null)
            {
                string file = DataFile;
                DataSet ds = new DataSet();
                ds.ReadXml(File.Exists(file) ? file : HostingEnvironment.MapPath("~/App_Data/Seed.xml"), XmlReadMode.ReadSchema);
                ds.AcceptChanges();
                data = ds;
            }
            return data;
        }
    }

    static string DataFile
    {
        get
        {
            string file = Environment.GetEnvironmentVariable("BACKEND_DATA_FILE");
            return string.IsNullOrEmpty(file) ? ConfigurationManager.AppSettings["DataFile"] : file;
        }
    }

    public static string SitesFolder
    {
        get { return HostingEnvironment.MapPath("~/App_Data/Sites"); }
    }

    public static void Rollback()
    {
        if (data != null)
            data.RejectChanges();
    }

    public static void Save()
    {
        RefreshDerivedTables();
        data.AcceptChanges();
        string file = DataFile;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        data.WriteXml(file + ".tmp", XmlWriteMode.WriteSchema);
        if (File.Exists(file))
            File.Delete(file);
        File.Move(file + ".tmp", file);
    }

    // OBJECT_FORMAT is the union of both format tables; CONTAINER_STATUSES the selected objects_status rows.
    static void RefreshDerivedTables()
    {
        DataTable formats = data.Tables["OBJECT_FORMAT"];
        formats.Clear();
        foreach (string name in new[] { "Template_Object_Formats", "Page_Object_Formats" })
            foreach (DataRow row in data.Tables[name].Select())
                formats.Rows.Add(row["OBJECT_FORMAT_ID"], row["OBJECT_ID"], row["FORMAT_NAME"]);
        DataTable statuses = data.Tables["CONTAINER_STATUSES"];
        statuses.Clear();
        foreach (DataRow row in data.Tables["objects_status"].Select("SELECTED = true"))
            if (statuses.Rows.Find(new[] { row["OBJECT_ID"], row["STATUS_TYPE_ID"] }) == null)
                statuses.Rows.Add(row["OBJECT_ID"], row["STATUS_TYPE_ID"]);
    }

    public static string Literal(object value)
    {
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    public static bool IsObject(DataRow row)
    {
        return row.Table.TableName == "Template_Objects" || row.Table.TableName == "Page_Objects";
    }

    public static string Describe(DataRow row)
    {
        string[] element = Elements[row.Table.TableName];
        return string.Format("The {0} '{1}'", element[0], row[element[1]]);
    }

    public static DataRow Find(string table, object id)
    {
        if (table == null || !Elements.ContainsKey(table) || id == null || id == DBNull.Value)
            return null;
        DataRow row = Data.Tables[table].Rows.Find(id);
        return row == null || row.RowState == DataRowState.Deleted ? null : row;
    }

    public static DataRow FindObject(object id)
    {
        return Find("Template_Objects", id) ?? Find("Page_Objects", id);
    }

    public static DataRow Parent(DataRow row)
    {
        return row.Table.ParentRelations.Count == 0 ? null : row.GetParentRow(row.Table.ParentRelations[0]);
    }

    // The rows of the entry points, with their descendants when an entry point is recursive;
    // "Sites" with id 0 stands for all sites.
    public static List<DataRow> Collect(OperationEntryPoint[] points)
    {
        List<DataRow> rows = new List<DataRow>();
        foreach (OperationEntryPoint point in points ?? new OperationEntryPoint[0])
        {
            if (point == null)
                continue;
            if (point.HierarchyElementName == "Sites" && point.Id == 0)
            {
                foreach (DataRow site in Data.Tables["Sites"].Select())
                    Walk(site, point.Recursive, rows);
            }
            else
            {
                DataRow row = Find(point.HierarchyElementName, point.Id);
                if (row != null)
                    Walk(row, point.Recursive, rows);
            }
        }
        return rows;
    }

    public static void Walk(DataRow row, bool recursive, List<DataRow> rows)
    {
        if (rows.Contains(row))
            return;
        rows.Add(row);
        if (recursive)
            foreach (DataRelation relation in row.Table.ChildRelations)
                // Fields of objects are sent whole with every answer, like the lookup tables.
                if (Elements.ContainsKey(relation.ChildTable.TableName))
                    foreach (DataRow child in row.GetChildRows(relation))
                        Walk(child, true, rows);
    }

    public static List<DataRow> ParameterRows(object objectId)
    {
        List<DataRow> rows = new List<DataRow>();
        foreach (string name in ParameterTables)
            rows.AddRange(Data.Tables[name].Select("OBJECT_ID = " + Literal(objectId)));
        return rows;
    }

    // The pages an element is assembled on.
    public static List<DataRow> Pages(DataRow row)
    {
        if (row != null && row.Table.TableName.EndsWith("_Formats"))
            row = Parent(row);
        if (row != null && IsObject(row))
            row = Parent(row);
        List<DataRow> rows = new List<DataRow>();
        if (row != null)
            Walk(row, true, rows);
        return rows.FindAll(r => r.Table.TableName == "Template_Pages");
    }

    public static void DeleteBranch(DataRow row)
    {
        foreach (DataRelation relation in row.Table.ChildRelations)
            foreach (DataRow child in row.GetChildRows(relation))
                DeleteBranch(child);
        if (IsObject(row))
            foreach (DataRow parameters in ParameterRows(row["OBJECT_ID"]))
                parameters.Delete();
        row.Delete();
    }

    // A new id, unique across both object tables or both format tables, within Int16.
    public static decimal NewId(string table)
    {
        string[] tables = { table };
        if (table.EndsWith("_Objects"))
            tables = new[] { "Template_Objects", "Page_Objects" };
        else if (table.EndsWith("_Formats"))
            tables = new[] { "Template_Object_Formats", "Page_Object_Formats" };
        decimal max = 0;
        foreach (string name in tables)
            foreach (DataRow row in Data.Tables[name].Select())
                max = Math.Max(max, Convert.ToDecimal(row[0]));
        if (max >= short.MaxValue)
            throw new OverflowException("No free id left in " + table + ".");
        return max + 1;
    }

    public static bool HeldByOther(DataRow row, decimal user)
    {
        return row["LOCKED_BY"] != DBNull.Value && Convert.ToDecimal(row["LOCKED_BY"]) != user;
    }

    public static bool HeldBy(DataRow row, decimal user)
    {
        return row["LOCKED_BY"] != DBNull.Value && Convert.ToDecimal(row["LOCKED_BY"]) == user;
    }

    // Sets or (with DBNull) clears the lock, mirrored onto the object's CONTAINER/CONTENT_FORM row.
    public static void SetLock(DataRow row, object user)
    {
        row["LOCKED_BY"] = user;
        row["LOCKED"] = user == DBNull.Value ? DBNull.Value : (object)DateTime.Now;
        if (IsObject(row))
            MirrorLock(row);
    }

    public static void MirrorLock(DataRow objectRow)
    {
        foreach (string name in new[] { "CONTAINER", "CONTENT_FORM" })
        {
            DataRow parameters = Data.Tables[name].Rows.Find(objectRow["OBJECT_ID"]);
            if (parameters != null)
                parameters["LOCKED_BY"] = objectRow["LOCKED_BY"];
        }
    }

    public static void Touch(DataRow row, decimal user)
    {
        row["MODIFIED"] = DateTime.Now;
        row["LAST_MODIFIED_BY"] = user;
        if (row.Table.Columns.Contains("FORMAT_BODY"))
            row["FORMAT_BODY"] = row["Presentation"];
        if (row.Table.Columns.Contains("TEMPLATE_BODY"))
            row["TEMPLATE_BODY"] = row["Presentation"];
    }

    public static string UserName(object userId)
    {
        DataRow user = userId == DBNull.Value ? null : Data.Tables["USERS"].Rows.Find(userId);
        return user == null ? "user " + Literal(userId) : user["FIRST_NAME"] + " " + user["LAST_NAME"];
    }

    // Copies the values of the columns both rows have; the server's own columns only when asked.
    public static void CopyValues(DataRow from, DataRow to, bool serverColumns)
    {
        foreach (DataColumn column in to.Table.Columns)
            if (from.Table.Columns.Contains(column.ColumnName)
                && (serverColumns || Array.IndexOf(ServerColumns, column.ColumnName) < 0))
                to[column] = from[column.ColumnName];
    }

    // Whether the incoming row differs from the stored one outside the server's columns.
    public static bool Differs(DataRow incoming, DataRow stored)
    {
        foreach (DataColumn column in stored.Table.Columns)
            if (incoming.Table.Columns.Contains(column.ColumnName)
                && Array.IndexOf(ServerColumns, column.ColumnName) < 0
                && !Same(incoming[column.ColumnName], stored[column]))
                return true;
        return false;
    }

    static bool Same(object a, object b)
    {
        if (a is decimal && b is decimal)
            return (decimal)a == (decimal)b;
        return Literal(a) == Literal(b);
    }

    // Values for empty columns that the client reads without a null check.
    public static void FillDefaults(DataRow row)
    {
        foreach (DataColumn column in row.Table.Columns)
        {
            if (row[column] != DBNull.Value)
                continue;
            if (column.DataType == typeof(bool))
                row[column] = false;
            else if (column.ColumnName == "SCHEDULE_DEPENDENCE")
                row[column] = 1m;
            else if (Array.IndexOf(new[] { "ROTATE_CONTENT", "APPLY_SECURITY", "SHOW_ARCHIVED", "ALLOW_ORDER_DYNAMIC", "RETURN_LAST_MODIFIED", "USE_DEFAULT_VALUES", "generate_update_script", "PROXY_CACHE", "CACHE_HOURS" }, column.ColumnName) >= 0)
                row[column] = 0m;
        }
    }

    // One objects_status row per status type of the object's site, "Published" selected.
    public static void AddStatuses(DataRow objectRow)
    {
        DataTable statuses = Data.Tables["objects_status"];
        string id = Literal(objectRow["OBJECT_ID"]);
        DataRow template = Data.Tables["Templates"].Rows.Find(objectRow["PAGE_TEMPLATE_ID"]);
        if (template == null || statuses.Select("OBJECT_ID = " + id).Length > 0)
            return;
        foreach (DataRow type in Data.Tables["STATUS_TYPE"].Select("SITE_ID = " + Literal(template["SITE_ID"]), "WEIGHT"))
            statuses.Rows.Add(objectRow["OBJECT_ID"], type["STATUS_TYPE_ID"], type["STATUS_TYPE_NAME"], Equals(type["STATUS_TYPE_NAME"], "Published"));
    }

    // Default texts of a new template or format, by .NET language (0 none, 1 C#, 2 VB).
    public static string DefaultText(string table, string column, object language)
    {
        int lang = language == DBNull.Value ? 0 : Convert.ToInt32(language);
        if (column == "Presentation")
            return table == "Templates" ? "<html>\n<head><title></title></head>\n<body>\n</body>\n</html>\n" : "<div></div>\n";
        if (lang == 1)
            return "protected void Page_Load(object sender, EventArgs e)\n{\n}\n";
        if (lang == 2)
            return "Protected Sub Page_Load(sender As Object, e As EventArgs)\nEnd Sub\n";
        return "";
    }

    // A copy of the master's schema (tables, keys, relations without constraints).
    public static DataSet NewResult()
    {
        return Data.Clone();
    }

    // Imports an element row, and for an object its parameter rows.
    public static void Import(DataSet result, DataRow row)
    {
        result.Tables[row.Table.TableName].ImportRow(row);
        if (IsObject(row))
            foreach (DataRow parameters in ParameterRows(row["OBJECT_ID"]))
                result.Tables[parameters.Table.TableName].ImportRow(parameters);
    }

    public static void ImportLookups(DataSet result)
    {
        foreach (DataTable table in Data.Tables)
            if (!Elements.ContainsKey(table.TableName) && Array.IndexOf(ParameterTables, table.TableName) < 0)
                foreach (DataRow row in table.Rows)
                    result.Tables[table.TableName].ImportRow(row);
    }

    public static DataSet Finish(DataSet result)
    {
        foreach (DataRow user in result.Tables["USERS"].Rows)
            user["PASSWORD"] = DBNull.Value;
        result.AcceptChanges();
        return result;
    }
}
