/*
 * Reads and writes objects of one class type T to an ordinary file path or to an isolated storage
 * store, as indented XML by default or as binary when SerializedFormat.Binary is passed. Each
 * public Load and Save overload only picks a format and forwards to one private worker per format,
 * passing null for whichever of extra types or store it lacks. A null store means the name is an
 * ordinary file path. Both save paths serialize into memory before GetFileStream opens and empties
 * the target. Binary loads bind types through FieldTypeBinder, whose allowed set is built once per
 * T.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;

namespace Utility.Serializer
{
    /// <summary>
    /// T must be a reference type because every load casts with as T, which yields null rather than
    /// throwing when the stored root is some other type.
    /// </summary>
    public static class ObjectXMLSerializer<T> where T : class
    {
        #region "Public Methods (Document)"

        #region "Custom File System"
        /// <summary>
        /// When isFilePath is false, value is the XML text itself rather than a path, and no file
        /// is touched.
        /// </summary>
        public static T Load(String value, Boolean isFilePath = true)
        {
            T serializableObject = null;
            if (isFilePath)
            {
                serializableObject = Load(null, value, null);
            }
            else
            {
                serializableObject = LoadXml(null, value, null);
            }
            return serializableObject;
        }

        public static T Load(String path, SerializedFormat serializedFormat)
        {
            // Any value other than Binary, including an undefined number cast to the enum, falls
            // through to the XML path.
            var serializableObject = default(T); switch (serializedFormat)
            {
                case SerializedFormat.Binary:
                    {
                        serializableObject = LoadBinary(path, null);
                        break;
                    }
                case SerializedFormat.Document:
                default:
                    {
                        serializableObject = Load(null, path, null);
                        break;
                    }
            }
            return serializableObject;
        }

        public static T Load(String path, Type[] extraTypes)
        {
            return Load(extraTypes, path, null);
        }
        #endregion

        #region "Isolated File System"
        /// <summary>
        /// fileName is resolved inside the given store rather than against the file system.
        /// </summary>
        public static T Load(String fileName, IsolatedStorageFile isolatedStorageDirectory)
        {
            return Load(null, fileName, isolatedStorageDirectory);
        }

        public static T Load(String fileName, IsolatedStorageFile isolatedStorageDirectory, SerializedFormat serializedFormat)
        {
            var serializableObject = default(T); switch (serializedFormat)
            {
                case SerializedFormat.Binary:
                    {
                        serializableObject = LoadBinary(fileName, isolatedStorageDirectory);
                        break;
                    }
                case SerializedFormat.Document:
                default:
                    {
                        serializableObject = Load(null, fileName, isolatedStorageDirectory);
                        break;
                    }
            }
            return serializableObject;
        }

        public static T Load(String fileName,
            IsolatedStorageFile isolatedStorageDirectory, Type[] extraTypes)
        {
            return Load(extraTypes, fileName, isolatedStorageDirectory);
        }

        #endregion
        #endregion

        #region "Public Methods (Save)"
        #region "Custom Directory"
        //Document
        public static void Save(
            T serializableObject, String path)
        {
            Save(serializableObject, null, path, null);
        }

        //Binary or Document
        public static void Save(T serializableObject, String path, SerializedFormat serializedFormat)
        {
            // As with loading, anything but Binary is written as XML, so a save and a later load
            // must pass the same format to read the file back.
            switch (serializedFormat)
            {
                case SerializedFormat.Binary:
                    {
                        SaveBinary(serializableObject, path, null);
                        break;
                    }
                case SerializedFormat.Document:
                default:
                    {
                        Save(serializableObject, null, path, null);
                        break;
                    }
            }
        }

        //Document
        public static void Save(T serializableObject, String path, Type[] extraTypes)
        {
            Save(serializableObject, extraTypes, path, null);
        }
        #endregion

        #region "Isolated Storage"
        //Document
        public static void Save(T serializableObject, String fileName,
            IsolatedStorageFile isolatedStorageDirectory)
        {
            Save(serializableObject, null, fileName, isolatedStorageDirectory);
        }

        //Binary or Document
        public static void Save(T serializableObject, String fileName, IsolatedStorageFile isolatedStorageDirectory,
            SerializedFormat serializedFormat)
        {
            switch (serializedFormat)
            {
                case SerializedFormat.Binary:
                    {
                        SaveBinary(serializableObject, fileName, isolatedStorageDirectory);
                        break;
                    }
                case SerializedFormat.Document:
                default:
                    {
                        Save(serializableObject, null, fileName, isolatedStorageDirectory);
                        break;
                    }
            }
        }

        //Document
        public static void Save(T serializableObject, String fileName,
            IsolatedStorageFile isolatedStorageDirectory, Type[] extraTypes)
        {
            Save(serializableObject, extraTypes, fileName, isolatedStorageDirectory);
        }
        #endregion
        #endregion
        #region "Private Methods"
        /// <summary>
        /// OpenOrCreate keeps an existing file's contents, so SetLength(0) is needed, or a shorter
        /// new document would leave the tail of the old one after it. The plain file is opened with
        /// FileShare.None, so no other handle can open it during the write, and with WriteThrough
        /// so writes skip intermediate caching. The isolated store gets neither option.
        /// </summary>
        private static FileStream GetFileStream(IsolatedStorageFile isolatedStorageDirectory, String filename)
        {
            FileStream fileStream = null;
            if (isolatedStorageDirectory == null)
            {
                fileStream = new FileStream(filename,
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.WriteThrough);
                fileStream.SetLength(0);
            }
            else
            {
                fileStream = new IsolatedStorageFileStream(filename,
                FileMode.OpenOrCreate, isolatedStorageDirectory);
                fileStream.SetLength(0);
            }
            return fileStream;
        }
        #endregion
        #region "Private Methods (Binary)"
        /// <summary>
        /// FileMode.Open makes a missing file throw rather than return null. A stored root that is
        /// not a T comes back as null.
        /// </summary>
        private static T LoadBinary(String filename, IsolatedStorageFile isolatedStorageDirectory)
        {
            var returnObject = default(T);
            using (var fileStream = isolatedStorageDirectory == null
                ? new FileStream(filename, FileMode.Open, FileAccess.Read)
                : new IsolatedStorageFileStream(filename, FileMode.Open, isolatedStorageDirectory))
            {
                var readObject = new BinaryFormatter { Binder = new FieldTypeBinder() }.Deserialize(fileStream) as T;
                if (readObject != null)
                {
                    returnObject = readObject;
                }
            }
            return returnObject;
        }

        // Binds only T and the types its serialized fields can hold, so a file names no other type.
        private sealed class FieldTypeBinder : SerializationBinder
        {
            // Gathered once for T; only read afterwards.
            private static readonly HashSet<Type> fieldTypes = new HashSet<Type>();

            /// <summary>
            /// A nested class of a generic class is separate for each T, so this runs once per T,
            /// on first use, and the set is complete before any BindToType call.
            /// </summary>
            static FieldTypeBinder()
            {
                AddFieldTypes(typeof(T), fieldTypes);
            }

            /// <summary>
            /// Matches on both full type name and full assembly name, and assembly full names
            /// include the version, so a stream written against another version of an assembly
            /// throws here. Any type not gathered for T throws SerializationException and aborts
            /// the whole load.
            /// </summary>
            public override Type BindToType(String assemblyName, String typeName)
            {
                foreach (var type in fieldTypes)
                {
                    if (type.FullName == typeName && type.Assembly.FullName == assemblyName)
                    {
                        return type;
                    }
                }
                throw new SerializationException("Type not expected in " + typeof(T).Name + ": " + typeName);
            }

            /// <summary>
            /// Example: for a T with a field int[] values, this adds T, then int[] from the field,
            /// then int through GetElementType.
            /// </summary>
            private static void AddFieldTypes(Type type, HashSet<Type> types)
            {
                // Add returns false for a type already gathered. That stops repeated work and ends
                // cycles, such as a type holding a field of its own type.
                if (type == null || !types.Add(type))
                {
                    return;
                }
                AddFieldTypes(type.GetElementType(), types);
                foreach (var argument in type.GetGenericArguments())
                {
                    AddFieldTypes(argument, types);
                }
                // GetFields never returns private fields declared on a base class, so the loop
                // walks BaseType itself, and DeclaredOnly keeps each level from returning
                // inherited fields twice.
                for (var declaring = type; declaring != null; declaring = declaring.BaseType)
                {
                    foreach (var field in declaring.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // BinaryFormatter never writes [NonSerialized] fields, so their types
                        // never need binding.
                        if (!field.IsNotSerialized)
                        {
                            // Only the declared field type is added. For a field declared as
                            // object, an interface or a base class, a stream holding a derived
                            // instance there fails to bind.
                            AddFieldTypes(field.FieldType, types);
                        }
                    }
                }
            }
        }
        #endregion

        #region "Private Methods (Document)"

        #region "Load"
        /// <summary>
        /// A missing file throws from the reader rather than returning null. The using disposes the
        /// reader, and with it the underlying stream.
        /// </summary>
        private static T Load(Type[] extraTypes, String path, IsolatedStorageFile isolatedStorageDirectory)
        {
            var returnObject = default(T);
            using (TextReader reader = GetTextReader(isolatedStorageDirectory, path))
            {
                var readObject = XmlSerializerFactory(extraTypes).Deserialize(reader) as T;
                if (readObject != null)
                {
                    returnObject = readObject;
                }
            }
            return returnObject;
        }
        /// <summary>
        /// The string must hold a whole XML document whose root element matches T's XML mapping;
        /// malformed text throws from the reader.
        /// </summary>
        private static T LoadXml(Type[] extraTypes, String value, IsolatedStorageFile isolatedStorageDirectory)
        {
            T returnObject = default(T);
            using (var stringReader = new StringReader(value))
            {
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    var readObject = XmlSerializerFactory(extraTypes).Deserialize(xmlReader) as T;
                    if (readObject != null)
                    {
                        returnObject = readObject;
                    }
                }
            }
            return returnObject;
        }

        #endregion

        #region "Save"
        /// <summary>
        /// Disposing a StreamReader also disposes the stream it wraps, so the caller's using
        /// releases the isolated storage stream as well.
        /// </summary>
        private static TextReader GetTextReader(IsolatedStorageFile isolatedStorageDirectory, String filename)
        {
            TextReader reader = null;
            if (isolatedStorageDirectory == null)
            {
                reader = new StreamReader(filename);
            }
            else
            {
                reader = new StreamReader((new IsolatedStorageFileStream(filename, FileMode.Open, isolatedStorageDirectory)));
            }
            return reader;
        }
        private static TextWriter GetTextWriter(IsolatedStorageFile isolatedStorageDirectory, String filename)
        {
            TextWriter writer = null;
            if (isolatedStorageDirectory == null)
            {
                writer = new StreamWriter(filename);
            }
            else
            {
                writer = new StreamWriter((new IsolatedStorageFileStream(filename, FileMode.OpenOrCreate, isolatedStorageDirectory)));
            }
            return writer;
        }
        /// <summary>
        /// A new XmlSerializer is built on every call. The extraTypes let the serializer handle
        /// those types where T's members declare a base type or object. Null selects the
        /// single-type constructor.
        /// </summary>
        private static XmlSerializer XmlSerializerFactory(Type[] extraTypes)
        {
            var type = typeof(T);
            XmlSerializer serializer = null;
            if (extraTypes != null)
            {
                serializer = new XmlSerializer(type, extraTypes);
            }
            else
            {
                serializer = new XmlSerializer(type);
            }
            return serializer;
        }

        private static void Save(T serializableObject, Type[] extraTypes, String path, IsolatedStorageFile isolatedStorageDirectory)
        {
            // Serialized first, so a failure leaves the saved file as it was.
            byte[] bytes;
            using (var buffer = new MemoryStream())
            {
                // CloseOutput makes disposing the writer close buffer as well.
                // MemoryStream.ToArray still works on a closed stream, which is why bytes is taken
                // after this inner using ends.
                using (var xmlWriter = XmlWriter.Create(buffer, new XmlWriterSettings()
                  {
                      OmitXmlDeclaration = true,
                      Indent = true,
                      IndentChars = "    ",
                      CloseOutput = true
                  }))
                    {
                    // Mapping the empty prefix to the empty namespace keeps the serializer from
                    // adding its default xsi and xsd namespace declarations to the root element.
                    var xmlSerializerNamespaces = new XmlSerializerNamespaces();
                    xmlSerializerNamespaces.Add(string.Empty, string.Empty);
                    XmlSerializerFactory(extraTypes).Serialize(
                        xmlWriter, serializableObject, xmlSerializerNamespaces);
                    xmlWriter.Flush();
                }
                bytes = buffer.ToArray();
            }
            // Only now is the target opened and emptied, then the complete document is written in
            // one call.
            using (var fileStream = GetFileStream(isolatedStorageDirectory, path))
            {
                fileStream.Write(bytes, 0, bytes.Length);
            }
        }
        /// <summary>
        /// Serializing to memory first means a type that BinaryFormatter cannot serialize throws
        /// before the target is opened, so the existing file is left intact. No binder is set here;
        /// type limits apply only when loading.
        /// </summary>
        private static void SaveBinary(T serializableObject, String filename, IsolatedStorageFile isolatedStorageDirectory)
        {
            var buffer = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();

            bf.Serialize(buffer, serializableObject);
            using (var fileStream = GetFileStream(isolatedStorageDirectory, filename))
            {
                // MemoryStream.WriteTo copies the whole buffer regardless of its current position,
                // so the position left at the end by Serialize needs no reset.
                buffer.WriteTo(fileStream);
            }
        }
        #endregion
        #endregion
        #region "Types"
        /// <summary>
        /// Document selects XML, and it is also what every format switch falls back to.
        /// </summary>
        public enum SerializedFormat
        {
            Binary,
            Document
        }
        #endregion
    }
}
