/*
 * Maps classes to database rows through attributes: DBTable on a class names the table and its key
 * column, and DBField attributes on public fields or properties name the columns to read. FillData
 * builds a one-parameter SELECT, has AssignValuesToSelectParameters bind the key, fills a data set
 * through WTDP and copies the first row into the marked members by reflection. Loaded records
 * whether a row was found, so a later FillData(false) returns at once. SelectCommand is set only
 * while FillData runs, which is when an override of AssignValuesToSelectParameters may add its
 * parameters to it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DBTableAttribute : Attribute
    {
        /// <summary>
        /// Written into the query inside square brackets, so it must not carry brackets of its own.
        /// </summary>
        public readonly string TableName;
        /// <summary>
        /// Used as the filter column and parameter name whenever KeyName is null.
        /// </summary>
        public readonly string KeyField;
        /// <summary>Column the select filters on, when it is not KeyField.</summary>
        public string KeyName { get; set; }

        public DBTableAttribute(string tableName, string keyField)
        {
            TableName = tableName;
            KeyField = keyField;
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DBFieldAttribute : Attribute
    {
        /// <summary>
        /// When null, the member's own name is the column; surrounding brackets are trimmed before
        /// lookup.
        /// </summary>
        public string DBFieldName { get; set; }
        public bool Selectable { get; set; }
    }

    public class DBFieldLongAttribute : DBFieldAttribute
    {
        public bool Autonumber { get; set; }
    }

    public class DBFieldStringAttribute : DBFieldAttribute { }

    public class DBFieldIntAttribute : DBFieldAttribute { }

    /// <summary>
    /// Active record: FillData reads the row of the DBTable by key (or by KeyName) into the
    /// members marked with a DBField attribute.
    /// </summary>
    public abstract class WTDataBound
    {
        /// <summary>
        /// Must be set before FillData, which opens the connection and runs the fill through it;
        /// the parameterless constructor leaves it null.
        /// </summary>
        public WTDataProvider WTDP;
        public long Nr;
        protected DbCommand SelectCommand;
        /// <summary>
        /// False until a row has been found, and set back to false by a later read that finds none.
        /// </summary>
        internal bool Loaded;

        protected WTDataBound() { }

        protected WTDataBound(WTDataProvider wtdp, long nr)
        {
            WTDP = wtdp;
            Nr = nr;
        }

        protected DBTableAttribute Table
        {
            // Read by reflection on the runtime type at each access, so a derived class must carry
            // DBTableAttribute: FillData dereferences the result with no null check.
            get { return (DBTableAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DBTableAttribute)); }
        }

        public void FillData(long nr, bool reload)
        {
            Nr = nr;
            FillData(reload);
        }

        /// <summary>
        /// Reads the row unless it was read before and reload is false. Members stay as they are
        /// when there is no row.
        /// </summary>
        public void FillData(bool reload)
        {
            if (Loaded && !reload) return;
            // Example: [DBTable("Owner", "ID")] with no KeyName gives "SELECT * FROM [Owner] WHERE
            // [ID]=@ID;".
            string key = Table.KeyName ?? Table.KeyField;
            using (DbConnection con = WTDP.OpenConnection())
            using (SelectCommand = WTDP.CreateCommand(con, string.Format("SELECT * FROM [{0}] WHERE [{1}]=@{1};", Table.TableName, key), null))
            {
                // Runs inside the using block because SelectCommand is disposed at its end; any
                // parameter added must be named "@" plus the key used in the query text.
                AssignValuesToSelectParameters();
                using (WTDataSet ds = WTDP.Fill(SelectCommand))
                {
                    // On an empty result the members keep the values they had, even from an
                    // earlier load.
                    Loaded = !ds.IsEmpty();
                    // Only the first row is used if the key matches several.
                    if (Loaded) AssignRow(ds.DataSet.Tables[WTDataSet.TableName].Rows[0]);
                }
            }
        }

        protected virtual void AssignValuesToSelectParameters()
        {
            // Nr is bound under the same key name the query text uses, so both follow KeyName when
            // it is set.
            AssignValueToCommandParameter(SelectCommand, Table.KeyName ?? Table.KeyField, Nr);
        }

        protected void AssignValueToCommandParameter(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = "@" + name;
            // A null value becomes DBNull.Value so the provider sends an SQL NULL.
            p.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }

        private void AssignRow(DataRow row)
        {
            // Only public instance members are considered; private or static members carrying
            // DBField are not filled.
            foreach (MemberInfo m in GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => Attribute.IsDefined(m, typeof(DBFieldAttribute))))
            {
                DBFieldAttribute fa = (DBFieldAttribute)Attribute.GetCustomAttribute(m, typeof(DBFieldAttribute));
                // Example: DBFieldName "[OwnerName]" looks up column "OwnerName".
                string col = (fa.DBFieldName ?? m.Name).Trim('[', ']');
                // A missing column or a NULL value leaves the member untouched instead of
                // resetting it.
                if (!row.Table.Columns.Contains(col) || row[col] == DBNull.Value) continue;
                FieldInfo f = m as FieldInfo;
                PropertyInfo p = m as PropertyInfo;
                Type t = f != null ? f.FieldType : p.PropertyType;
                // Nullable members convert to their underlying type, e.g. an int? member receiving
                // a long 5 gets Int32 5; a value that cannot be converted throws and stops the
                // fill.
                object val = Convert.ChangeType(row[col], Nullable.GetUnderlyingType(t) ?? t);
                if (f != null) f.SetValue(this, val);
                else p.SetValue(this, val, null);
            }
        }
    }

    public abstract class WTReadOnlyEntity : WTDataBound
    {
        protected WTReadOnlyEntity() { }

        protected WTReadOnlyEntity(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    public class WTEntityException : WTException
    {
        public WTEntityException(string message) : base(message) { }
    }

    public interface IUpdatableFromCat
    {
        WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue);
    }

    [DBTable("Owner", "ID")]
    public class OwnersPricesDefinition : WTDataBound
    {
        /// <summary>
        /// The int number is widened to the long Nr; the class declares no DBField members, so
        /// FillData sets only Loaded.
        /// </summary>
        public OwnersPricesDefinition(WTDataProvider wtdp, int activeNr) : base(wtdp, activeNr) { }
    }
}
