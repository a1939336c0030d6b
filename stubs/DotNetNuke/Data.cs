// Stand-in for DotNetNuke (DNN) data access: the DataAnnotations attributes and the DataContext
// repository, kept in memory for the life of the process (not the real DNN platform).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DotNetNuke.ComponentModel.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableNameAttribute : Attribute
    {
        public TableNameAttribute(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PrimaryKeyAttribute : Attribute
    {
        public PrimaryKeyAttribute(string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreColumnAttribute : Attribute
    {
    }
}

namespace DotNetNuke.Data
{
    using DotNetNuke.ComponentModel.DataAnnotations;

    public interface IRepository<T> where T : class
    {
        IEnumerable<T> Get();
        T GetById(int id);
        void Insert(T item);
        void Update(T item);
        void Delete(T item);
    }

    public interface IDataContext : IDisposable
    {
        IRepository<T> GetRepository<T>() where T : class;
    }

    public class DataContext : IDataContext
    {
        private static readonly Dictionary<string, Table> Tables = new Dictionary<string, Table>();

        public static IDataContext Instance()
        {
            return new DataContext();
        }

        public IRepository<T> GetRepository<T>() where T : class
        {
            lock (Tables)
            {
                Table table;
                if (!Tables.TryGetValue(Repository<T>.TableName, out table))
                {
                    table = new Table();
                    Tables[Repository<T>.TableName] = table;
                }
                return new Repository<T>(table);
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas DNN's DataContext disposes its database
        /// connection, so wrapping a context in using changes nothing here.
        /// </summary>
        public void Dispose()
        {
        }

        private class Table
        {
            public readonly SortedDictionary<int, Dictionary<string, object>> Rows = new SortedDictionary<int, Dictionary<string, object>>();
            public int Identity;
        }

        private class Repository<T> : IRepository<T> where T : class
        {
            // The mapping of T, read once per type.
            public static readonly string TableName = typeof(T).GetCustomAttribute<TableNameAttribute>().TableName;
            private static readonly PropertyInfo _key = typeof(T).GetProperty(typeof(T).GetCustomAttribute<PrimaryKeyAttribute>().ColumnName);
            private static readonly PropertyInfo[] _columns = typeof(T).GetProperties()
                .Where(p => p.CanRead && p.CanWrite && p.GetCustomAttribute<IgnoreColumnAttribute>() == null)
                .ToArray();

            private readonly Table _table;

            public Repository(Table table)
            {
                _table = table;
            }

            public IEnumerable<T> Get()
            {
                lock (_table)
                {
                    return _table.Rows.Values.Select(Load).ToList();
                }
            }

            public T GetById(int id)
            {
                lock (_table)
                {
                    Dictionary<string, object> row;
                    return _table.Rows.TryGetValue(id, out row) ? Load(row) : null;
                }
            }

            public void Insert(T item)
            {
                lock (_table)
                {
                    _key.SetValue(item, ++_table.Identity);
                    _table.Rows[_table.Identity] = Store(item);
                }
            }

            public void Update(T item)
            {
                lock (_table)
                {
                    var id = (int)_key.GetValue(item);
                    if (_table.Rows.ContainsKey(id))
                    {
                        _table.Rows[id] = Store(item);
                    }
                }
            }

            public void Delete(T item)
            {
                lock (_table)
                {
                    _table.Rows.Remove((int)_key.GetValue(item));
                }
            }

            private Dictionary<string, object> Store(T item)
            {
                return _columns.ToDictionary(c => c.Name, c => c.GetValue(item));
            }

            private T Load(Dictionary<string, object> row)
            {
                var item = Activator.CreateInstance<T>();
                foreach (var column in _columns)
                {
                    column.SetValue(item, row[column.Name]);
                }
                return item;
            }
        }
    }
}
