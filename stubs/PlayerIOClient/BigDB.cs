// Stand-in for the hosted backend's BigDB: tables of DatabaseObjects in memory (held by Backend, shared by all clients), queried by key or index.
using System.Collections.Generic;

namespace PlayerIOClient {
	public class BigDB {
		// Calls success(null) when there is no such object. What is handed out is a copy: changes count only after Save.
		public void Load(string table, string key, Callback<DatabaseObject> success, Callback<PlayerIOError> error = null) {
			DatabaseObject stored = Backend.Find(table, key);
			if (success != null) success(stored == null ? null : stored.CopyAs(table, key));
		}

		public void LoadOrCreate(string table, string key, Callback<DatabaseObject> success, Callback<PlayerIOError> error) {
			if (Backend.Find(table, key) == null) CreateObject(table, key, null, success, error);
			else Load(table, key, success, error);
		}

		// An existing key is an error.
		public void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> success, Callback<PlayerIOError> error) {
			if (Backend.Find(table, key) != null) {
				Backend.Fail(error, ErrorCode.ObjectAlreadyExists, "Table '" + table + "' already holds an object with key '" + key + "'");
				return;
			}
			DatabaseObject stored = (obj ?? new DatabaseObject()).CopyAs(table, key);
			Backend.Store(table, key, stored);
			if (success != null) success(stored.CopyAs(table, key));
		}

		// path fixes the first index fields; start/stop bound the next one inclusively, in the index's order (for a descending
		// field start is the higher value). Results follow the index order.
		public void LoadRange(string table, string index, object[] path, object start, object stop, int limit, Callback<DatabaseObject[]> success, Callback<PlayerIOError> error) {
			Backend.IndexField[] fields = Backend.GetIndex(table, index);
			if (fields == null) {
				Backend.Fail(error, ErrorCode.UnknownIndex, "Table '" + table + "' has no index '" + index + "'");
				return;
			}
			int fixedCount = path == null ? 0 : path.Length;
			if (fixedCount > fields.Length || (fixedCount == fields.Length && (start != null || stop != null))) {
				Backend.Fail(error, ErrorCode.InvalidIndexValue, "Index '" + index + "' of table '" + table + "' has only " + fields.Length + " field(s)");
				return;
			}
			int dir = fixedCount < fields.Length && fields[fixedCount].Descending ? -1 : 1;
			List<KeyValuePair<object[], DatabaseObject>> found = new List<KeyValuePair<object[], DatabaseObject>>();
			foreach (DatabaseObject o in Backend.Rows(table)) {
				object[] vals = new object[fields.Length];
				bool ok = true;
				for (int i = 0; i < fields.Length && ok; i++) ok = o.TryGet(fields[i].Name, out vals[i]) && Values.Indexable(vals[i]);
				for (int i = 0; i < fixedCount && ok; i++) ok = Values.Compare(vals[i], path[i]) == 0;
				if (ok && fixedCount < fields.Length) {
					if (start != null && Values.Compare(vals[fixedCount], start) * dir < 0) ok = false;
					if (stop != null && Values.Compare(vals[fixedCount], stop) * dir > 0) ok = false;
				}
				if (ok) found.Add(new KeyValuePair<object[], DatabaseObject>(vals, o));
			}
			found.Sort((a, b) => {
				for (int i = 0; i < fields.Length; i++) {
					int c = Values.Compare(a.Key[i], b.Key[i]) * (fields[i].Descending ? -1 : 1);
					if (c != 0) return c;
				}
				return string.CompareOrdinal(a.Value.Key, b.Value.Key);
			});
			int count = limit > 0 && limit < found.Count ? limit : found.Count;
			DatabaseObject[] result = new DatabaseObject[count];
			for (int i = 0; i < count; i++) result[i] = found[i].Value.CopyAs(table, found[i].Value.Key);
			if (success != null) success(result);
		}
	}
}
