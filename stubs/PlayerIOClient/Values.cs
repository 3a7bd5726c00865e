// Stand-in for the hosted backend client: how stored and sent values convert, compare, copy and print (shared by BigDB and Message).
using System;
using System.Globalization;

namespace PlayerIOClient {
	internal static class Values {
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static bool IsNumber(object v) {
			return v is int || v is long || v is float || v is double;
		}

		// parse: a string may stand for a number or bool (messages typed by the host); a stored value must have the right kind.
		public static long ToLong(object v, bool parse) {
			if (v is int || v is long) return Convert.ToInt64(v, Inv);
			long l;
			if (parse && v is string && long.TryParse((string)v, NumberStyles.Integer, Inv, out l)) return l;
			throw Wrong(v, "a whole number");
		}

		public static double ToDouble(object v, bool parse) {
			double d;
			if (IsNumber(v)) return Convert.ToDouble(v, Inv);
			if (parse && v is string && double.TryParse((string)v, NumberStyles.Float, Inv, out d)) return d;
			throw Wrong(v, "a number");
		}

		public static bool ToBool(object v, bool parse) {
			if (v is bool) return (bool)v;
			bool b;
			if (parse && v is string && bool.TryParse((string)v, out b)) return b;
			throw Wrong(v, "a bool");
		}

		public static string ToStr(object v, bool lenient) {
			if (v is string) return (string)v;
			if (lenient && (IsNumber(v) || v is bool)) return Text(v);
			throw Wrong(v, "a string");
		}

		public static byte[] ToBytes(object v) {
			if (v is byte[]) return (byte[])v;
			throw Wrong(v, "bytes");
		}

		public static DateTime ToDate(object v) {
			if (v is DateTime) return (DateTime)v;
			throw Wrong(v, "a date");
		}

		// Dates are kept in UTC; an unspecified kind is taken as UTC already.
		public static object Utc(object v) {
			if (!(v is DateTime)) return v;
			DateTime d = (DateTime)v;
			return d.Kind == DateTimeKind.Local ? d.ToUniversalTime() : DateTime.SpecifyKind(d, DateTimeKind.Utc);
		}

		public static T As<T>(object v, string what) where T : class {
			T t = v as T;
			if (t == null) throw Wrong(v, what);
			return t;
		}

		static InvalidCastException Wrong(object v, string what) {
			return new InvalidCastException("the value " + Text(v) + " (" + (v == null ? "null" : v.GetType().Name) + ") can not be read as " + what);
		}

		// The way a value prints in Message.ToString: strings quoted, byte arrays as byte[length].
		public static string Text(object v) {
			if (v == null) return "null";
			if (v is string) return "\"" + ((string)v).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			if (v is byte[]) return "byte[" + ((byte[])v).Length + "]";
			if (v is bool) return (bool)v ? "true" : "false";
			if (v is float) return ((float)v).ToString("R", Inv);
			if (v is double) return ((double)v).ToString("R", Inv);
			if (v is DateTime) return ((DateTime)v).ToString("o", Inv);
			return Convert.ToString(v, Inv);
		}

		// Index order: values of different kinds sort bool < number < string < date; objects and arrays are not indexable.
		public static bool Indexable(object v) {
			return Rank(v) < 4;
		}

		static int Rank(object v) {
			return v is bool ? 0 : IsNumber(v) ? 1 : v is string ? 2 : v is DateTime ? 3 : 4;
		}

		public static int Compare(object a, object b) {
			int ra = Rank(a), rb = Rank(b);
			if (ra != rb) return ra.CompareTo(rb);
			switch (ra) {
				case 0: return ((bool)a).CompareTo((bool)b);
				case 1:
					if (!(a is float || a is double || b is float || b is double)) return ToLong(a, false).CompareTo(ToLong(b, false));
					return ToDouble(a, false).CompareTo(ToDouble(b, false));
				case 2: return string.CompareOrdinal((string)a, (string)b);
				case 3: return ((DateTime)a).CompareTo((DateTime)b);
				default: return 0;
			}
		}

		public static object Copy(object v) {
			if (v is DatabaseObject) return ((DatabaseObject)v).CopyAs(null, null);
			if (v is DatabaseArray) return ((DatabaseArray)v).Copy();
			if (v is byte[]) return ((byte[])v).Clone();
			return v;
		}
	}
}
