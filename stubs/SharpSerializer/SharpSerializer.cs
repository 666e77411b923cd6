// Stand-in for SharpSerializer (Polenter.Serialization, a reflection-based object serializer): a self-describing XML format built on System.Xml and System.Reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Polenter.Serialization
{
    /// <summary>
    /// Serializes an object graph and reads it back without being told the type.
    ///
    /// What is stored: public instance fields (not readonly, not [NonSerialized]) and public
    /// read/write non-indexer properties of classes; for structs that have public fields (vectors,
    /// colours, quaternions), only those fields. Arrays (any rank), IDictionary types, and other
    /// enumerable types with an Add(item) method are stored item by item. Primitives, enums,
    /// strings, decimal, DateTime, DateTimeOffset, TimeSpan, Guid and Type are stored as text.
    /// The runtime type is written whenever it differs from the declared type (always for the
    /// root), as "Full.Name, AssemblySimpleName", resolved across the loaded assemblies. Objects
    /// reached twice are written once and then referenced, so shared references and cycles
    /// survive.
    ///
    /// Binary mode writes the same XML, deflate-compressed behind a 5-byte header; XML mode writes
    /// plain UTF-8 XML. Each mode reads only its own output.
    /// </summary>
    public class SharpSerializer
    {
        private static readonly byte[] BinaryMagic = { (byte)'S', (byte)'S', (byte)'Z', (byte)'B', 1 };
        private readonly bool binary;

        public SharpSerializer() : this(false)
        {
        }

        public SharpSerializer(bool binarySerialization)
        {
            binary = binarySerialization;
        }

        public bool IsBinary { get { return binary; } }

        public void Serialize(object data, Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            XDocument doc = new XDocument(new XElement(SharpXml.RootName,
                new XAttribute("format", "1"),
                new SharpXmlWriter().Write(data, typeof(object), null)));

            var settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                Indent = !binary,
                CloseOutput = false,
            };
            // In binary mode this stub writes the same XML, deflate-compressed behind a five-byte
            // header. The library's binary mode writes its own binary encoding of the object tree
            // instead, so binary data written by either one cannot be read by the other.
            if (binary)
            {
                stream.Write(BinaryMagic, 0, BinaryMagic.Length);
                using (var deflate = new DeflateStream(stream, CompressionLevel.Optimal, leaveOpen: true))
                using (XmlWriter writer = XmlWriter.Create(deflate, settings))
                    doc.Save(writer);
            }
            else
            {
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                    doc.Save(writer);
            }
            stream.Flush();
        }

        public object Deserialize(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            XDocument doc;
            if (binary)
            {
                var header = new byte[BinaryMagic.Length];
                int read = 0;
                while (read < header.Length)
                {
                    int n = stream.Read(header, read, header.Length - read);
                    if (n <= 0) break;
                    read += n;
                }
                for (int i = 0; i < header.Length; i++)
                    if (read != header.Length || header[i] != BinaryMagic[i])
                        throw new InvalidDataException("The data is not binary SharpSerializer output.");
                using (var deflate = new DeflateStream(stream, CompressionMode.Decompress, leaveOpen: true))
                    doc = XDocument.Load(deflate);
            }
            else
            {
                doc = XDocument.Load(stream);
            }

            XElement root = doc.Root;
            if (root == null || root.Name != SharpXml.RootName)
                throw new InvalidDataException("The data is not SharpSerializer XML output.");
            XElement value = null;
            foreach (XElement child in root.Elements()) { value = child; break; }
            if (value == null) throw new InvalidDataException("The SharpSerializer document holds no value.");
            return new SharpXmlReader().Read(value, typeof(object));
        }
    }

    /// <summary>Element and attribute names, type naming and member discovery shared by reader and writer.</summary>
    internal static class SharpXml
    {
        public const string RootName = "SharpSerializer";
        public const string Null = "Null";
        public const string Simple = "Simple";
        public const string Complex = "Complex";
        public const string Collection = "Collection";
        public const string Array = "Array";
        public const string Dictionary = "Dictionary";
        public const string Entry = "Entry";
        public const string Reference = "Ref";

        private static readonly Dictionary<Type, MemberInfo[]> memberCache = new Dictionary<Type, MemberInfo[]>();
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        public static bool IsSimple(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || typeof(Type).IsAssignableFrom(t);
        }

        public static MemberInfo[] GetMembers(Type type)
        {
            lock (memberCache)
            {
                MemberInfo[] cached;
                if (memberCache.TryGetValue(type, out cached)) return cached;

                var byName = new Dictionary<string, MemberInfo>();
                var order = new List<string>();
                void Add(MemberInfo m)
                {
                    MemberInfo existing;
                    if (byName.TryGetValue(m.Name, out existing))
                    {
                        // A member hidden with 'new' in a derived class wins over the base one.
                        if (existing.DeclaringType.IsAssignableFrom(m.DeclaringType)) byName[m.Name] = m;
                        return;
                    }
                    byName[m.Name] = m;
                    order.Add(m.Name);
                }

                // This stub stores public writable fields as well as public read/write properties,
                // and leaves out only fields marked [NonSerialized]. The library by default stores
                // public properties only and skips members marked with its
                // ExcludeFromSerialization attribute, which this stub never checks.
                FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
                foreach (FieldInfo f in fields)
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized)
                        Add(f);

                bool fieldsOnly = type.IsValueType && order.Count > 0;
                if (!fieldsOnly)
                {
                    foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    {
                        if (p.GetIndexParameters().Length != 0) continue;
                        MethodInfo get = p.GetGetMethod(false);
                        MethodInfo set = p.GetSetMethod(false);
                        if (get == null || set == null) continue;
                        Add(p);
                    }
                }

                var result = new MemberInfo[order.Count];
                for (int i = 0; i < order.Count; i++) result[i] = byName[order[i]];
                memberCache[type] = result;
                return result;
            }
        }

        public static Type MemberType(MemberInfo m)
        {
            return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        }

        /// <summary>Element type of an enumerable (from IEnumerable&lt;T&gt;), or object.</summary>
        public static Type ItemType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return t.GetGenericArguments()[0];
            foreach (Type i in t.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    return i.GetGenericArguments()[0];
            return typeof(object);
        }

        public static void DictionaryTypes(Type t, out Type key, out Type value)
        {
            foreach (Type i in t.GetInterfaces())
            {
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))
                {
                    Type[] args = i.GetGenericArguments();
                    key = args[0];
                    value = args[1];
                    return;
                }
            }
            key = typeof(object);
            value = typeof(object);
        }

        /// <summary>The single-argument Add method of a collection type, or null.</summary>
        public static MethodInfo AddMethod(Type t, Type item)
        {
            MethodInfo m = t.GetMethod("Add", BindingFlags.Public | BindingFlags.Instance, null, new[] { item }, null);
            if (m != null) return m;
            foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                if (candidate.Name == "Add" && candidate.GetParameters().Length == 1)
                    return candidate;
            return null;
        }

        // ---- type names ----

        public static string TypeName(Type t)
        {
            return FullName(t) + ", " + AssemblyName(t);
        }

        private static string AssemblyName(Type t)
        {
            while (t.HasElementType) t = t.GetElementType();
            if (t.IsGenericType) t = t.GetGenericTypeDefinition();
            return t.Assembly.GetName().Name;
        }

        private static string FullName(Type t)
        {
            if (t.IsArray)
            {
                int rank = t.GetArrayRank();
                string suffix = t.IsSZArray ? "[]" : (rank == 1 ? "[*]" : "[" + new string(',', rank - 1) + "]");
                return FullName(t.GetElementType()) + suffix;
            }
            if (t.IsGenericType && !t.IsGenericTypeDefinition)
            {
                var sb = new StringBuilder(t.GetGenericTypeDefinition().FullName);
                sb.Append('[');
                Type[] args = t.GetGenericArguments();
                for (int i = 0; i < args.Length; i++)
                {
                    if (i > 0) sb.Append(',');
                    sb.Append('[').Append(TypeName(args[i])).Append(']');
                }
                sb.Append(']');
                return sb.ToString();
            }
            return t.FullName;
        }

        public static Type ResolveType(string name)
        {
            lock (typeCache)
            {
                Type cached;
                if (typeCache.TryGetValue(name, out cached)) return cached;
                Type t = Type.GetType(name, FindAssembly, FindType, false);
                if (t == null) throw new TypeLoadException("SharpSerializer: cannot resolve type '" + name + "'.");
                typeCache[name] = t;
                return t;
            }
        }

        private static Assembly FindAssembly(AssemblyName name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (string.Equals(a.GetName().Name, name.Name, StringComparison.OrdinalIgnoreCase))
                    return a;
            try { return Assembly.Load(name); }
            catch (Exception) { return null; }
        }

        private static Type FindType(Assembly assembly, string name, bool ignoreCase)
        {
            Type t = assembly != null ? assembly.GetType(name, false, ignoreCase) : null;
            if (t != null) return t;
            // The type may have moved to another assembly: search all loaded ones by full name.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(name, false, ignoreCase);
                if (t != null) return t;
            }
            return null;
        }

        // ---- simple values ----

        public static bool IsXmlSafe(string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (XmlConvert.IsXmlChar(c)) continue;
                if (i + 1 < s.Length && XmlConvert.IsXmlSurrogatePair(s[i + 1], c)) { i++; continue; }
                return false;
            }
            return true;
        }

        public static string FormatSimple(object v)
        {
            switch (v)
            {
                case string s: return s;
                case bool b: return XmlConvert.ToString(b);
                case char c: return XmlConvert.ToString((int)c);
                case float f: return XmlConvert.ToString(f);
                case double d: return XmlConvert.ToString(d);
                case decimal m: return XmlConvert.ToString(m);
                case DateTime dt: return XmlConvert.ToString(dt, XmlDateTimeSerializationMode.RoundtripKind);
                case DateTimeOffset dto: return XmlConvert.ToString(dto);
                case TimeSpan ts: return XmlConvert.ToString(ts);
                case Guid g: return g.ToString("D");
                case Type type: return TypeName(type);
                case Enum e: return e.ToString();
                case IFormattable fm: return fm.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
                default: return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public static object ParseSimple(string s, Type t)
        {
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t == typeof(bool)) return XmlConvert.ToBoolean(s);
            if (t == typeof(char)) return (char)XmlConvert.ToInt32(s);
            if (t == typeof(float)) return XmlConvert.ToSingle(s);
            if (t == typeof(double)) return XmlConvert.ToDouble(s);
            if (t == typeof(decimal)) return XmlConvert.ToDecimal(s);
            if (t == typeof(DateTime)) return XmlConvert.ToDateTime(s, XmlDateTimeSerializationMode.RoundtripKind);
            if (t == typeof(DateTimeOffset)) return XmlConvert.ToDateTimeOffset(s);
            if (t == typeof(TimeSpan)) return XmlConvert.ToTimeSpan(s);
            if (t == typeof(Guid)) return Guid.Parse(s);
            if (typeof(Type).IsAssignableFrom(t)) return ResolveType(s);
            if (t == typeof(IntPtr)) return new IntPtr(long.Parse(s, inv));
            if (t == typeof(UIntPtr)) return new UIntPtr(ulong.Parse(s, inv));
            return Convert.ChangeType(s, t, inv);
        }
    }

    internal sealed class SharpXmlWriter
    {
        private readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

        public XElement Write(object value, Type declared, string name)
        {
            XElement e;
            if (value == null)
            {
                e = new XElement(SharpXml.Null);
                Name(e, name);
                return e;
            }

            Type type = value.GetType();
            if (typeof(Type).IsAssignableFrom(type)) type = typeof(Type);

            if (!type.IsValueType && !(value is string) && !(value is Type))
            {
                int existing;
                if (ids.TryGetValue(value, out existing))
                {
                    e = new XElement(SharpXml.Reference);
                    Name(e, name);
                    e.SetAttributeValue("id", existing);
                    return e;
                }
            }

            string kind = SharpXml.IsSimple(type) ? SharpXml.Simple
                : type.IsArray ? SharpXml.Array
                : value is IDictionary ? SharpXml.Dictionary
                : (value is IEnumerable && SharpXml.AddMethod(type, SharpXml.ItemType(type)) != null) ? SharpXml.Collection
                : SharpXml.Complex;

            e = new XElement(kind);
            Name(e, name);
            bool sameAsDeclared = type == declared || Nullable.GetUnderlyingType(declared) == type;
            if (!sameAsDeclared) e.SetAttributeValue("type", SharpXml.TypeName(type));

            if (kind == SharpXml.Simple)
            {
                string text = SharpXml.FormatSimple(value);
                if (SharpXml.IsXmlSafe(text))
                    e.SetAttributeValue("value", text);
                else
                {
                    e.SetAttributeValue("encoding", "base64");
                    e.SetAttributeValue("value", Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
                }
                return e;
            }

            if (!type.IsValueType)
            {
                int id = ids.Count + 1;
                ids[value] = id;
                e.SetAttributeValue("id", id);
            }

            if (kind == SharpXml.Array)
            {
                var array = (Array)value;
                Type item = type.GetElementType();
                var lengths = new string[array.Rank];
                var lowers = new string[array.Rank];
                bool anyLower = false;
                for (int d = 0; d < array.Rank; d++)
                {
                    lengths[d] = array.GetLength(d).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    int lower = array.GetLowerBound(d);
                    lowers[d] = lower.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    anyLower |= lower != 0;
                }
                e.SetAttributeValue("lengths", string.Join(",", lengths));
                if (anyLower) e.SetAttributeValue("lowerBounds", string.Join(",", lowers));
                foreach (object o in array) e.Add(Write(o, item, null));
            }
            else if (kind == SharpXml.Dictionary)
            {
                Type keyType, valueType;
                SharpXml.DictionaryTypes(type, out keyType, out valueType);
                IDictionaryEnumerator en = ((IDictionary)value).GetEnumerator();
                while (en.MoveNext())
                    e.Add(new XElement(SharpXml.Entry, Write(en.Key, keyType, null), Write(en.Value, valueType, null)));
            }
            else if (kind == SharpXml.Collection)
            {
                Type item = SharpXml.ItemType(type);
                foreach (object o in (IEnumerable)value) e.Add(Write(o, item, null));
            }
            else
            {
                foreach (MemberInfo m in SharpXml.GetMembers(type))
                {
                    object memberValue = m is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)m).GetValue(value);
                    e.Add(Write(memberValue, SharpXml.MemberType(m), m.Name));
                }
            }
            return e;
        }

        private static void Name(XElement e, string name)
        {
            if (name != null) e.SetAttributeValue("name", name);
        }
    }

    internal sealed class SharpXmlReader
    {
        private readonly Dictionary<int, object> objects = new Dictionary<int, object>();

        public object Read(XElement e, Type declared)
        {
            string kind = e.Name.LocalName;
            if (kind == SharpXml.Null) return null;
            if (kind == SharpXml.Reference)
            {
                int refId = (int)e.Attribute("id");
                object target;
                if (!objects.TryGetValue(refId, out target))
                    throw new InvalidDataException("SharpSerializer: reference to unknown object " + refId + ".");
                return target;
            }

            XAttribute typeAttr = e.Attribute("type");
            Type type = typeAttr != null ? SharpXml.ResolveType(typeAttr.Value) : (Nullable.GetUnderlyingType(declared) ?? declared);

            if (kind == SharpXml.Simple)
            {
                string text = (string)e.Attribute("value") ?? string.Empty;
                if ((string)e.Attribute("encoding") == "base64")
                    text = Encoding.UTF8.GetString(Convert.FromBase64String(text));
                return SharpXml.ParseSimple(text, type);
            }

            XAttribute idAttr = e.Attribute("id");
            int id = idAttr != null ? (int)idAttr : 0;

            if (kind == SharpXml.Array)
            {
                Type item = type.GetElementType();
                string[] lengthText = ((string)e.Attribute("lengths") ?? "0").Split(',');
                var lengths = new int[lengthText.Length];
                for (int d = 0; d < lengths.Length; d++) lengths[d] = int.Parse(lengthText[d], System.Globalization.CultureInfo.InvariantCulture);
                var lowers = new int[lengths.Length];
                string lowerText = (string)e.Attribute("lowerBounds");
                if (lowerText != null)
                {
                    string[] parts = lowerText.Split(',');
                    for (int d = 0; d < lowers.Length; d++) lowers[d] = int.Parse(parts[d], System.Globalization.CultureInfo.InvariantCulture);
                }
                Array array = type.IsSZArray ? Array.CreateInstance(item, lengths[0]) : Array.CreateInstance(item, lengths, lowers);
                Register(id, array);
                var index = (int[])lowers.Clone();
                foreach (XElement child in e.Elements())
                {
                    array.SetValue(Read(child, item), index);
                    // Row-major order: the last dimension moves fastest, as Array enumerates.
                    for (int d = index.Length - 1; d >= 0; d--)
                    {
                        if (++index[d] < lowers[d] + lengths[d]) break;
                        index[d] = lowers[d];
                    }
                }
                return array;
            }

            object instance = Create(type);
            Register(id, instance);

            if (kind == SharpXml.Dictionary)
            {
                Type keyType, valueType;
                SharpXml.DictionaryTypes(type, out keyType, out valueType);
                var dict = (IDictionary)instance;
                foreach (XElement entry in e.Elements(SharpXml.Entry))
                {
                    XElement keyElement = null, valueElement = null;
                    foreach (XElement part in entry.Elements())
                    {
                        if (keyElement == null) keyElement = part;
                        else { valueElement = part; break; }
                    }
                    object key = Read(keyElement, keyType);
                    dict[key] = valueElement != null ? Read(valueElement, valueType) : null;
                }
            }
            else if (kind == SharpXml.Collection)
            {
                Type item = SharpXml.ItemType(type);
                if (instance is IList list && !type.IsArray)
                {
                    foreach (XElement child in e.Elements()) list.Add(Read(child, item));
                }
                else
                {
                    MethodInfo add = SharpXml.AddMethod(type, item);
                    foreach (XElement child in e.Elements()) add.Invoke(instance, new[] { Read(child, item) });
                }
            }
            else
            {
                var members = new Dictionary<string, MemberInfo>();
                foreach (MemberInfo m in SharpXml.GetMembers(type)) members[m.Name] = m;
                foreach (XElement child in e.Elements())
                {
                    string memberName = (string)child.Attribute("name");
                    MemberInfo m;
                    if (memberName == null || !members.TryGetValue(memberName, out m)) continue; // member no longer exists
                    object v = Read(child, SharpXml.MemberType(m));
                    if (m is FieldInfo f) f.SetValue(instance, v);
                    else ((PropertyInfo)m).SetValue(instance, v);
                }
            }
            return instance;
        }

        private void Register(int id, object o)
        {
            if (id != 0) objects[id] = o;
        }

        private static object Create(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type.IsAbstract || type.IsInterface)
                throw new InvalidDataException("SharpSerializer: cannot create abstract type " + type.FullName + ".");
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (ctor != null) return ctor.Invoke(null);
            return RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
