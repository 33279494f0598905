/*
 * Loads an object of type T from an XML file, read from the normal file system or, when an
 * isolated-storage store is passed, from that store. Load opens the reader, builds an
 * XmlSerializer that also knows any extra types given, deserializes, and the using block disposes
 * the reader even when deserialization throws.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

sealed class ConfigSerializer<T> where T : class
{
    internal static T Load(Type[] extraTypes, string filepath, IsolatedStorageFile isoFile)
    {
        T obj = default(T);
        using (TextReader reader = GetTextReader(filepath, isoFile))
        {
            XmlSerializer ser = GetXmlSerializer(extraTypes);
            // The as cast gives null when the deserialized root is not a T.
            obj = ser.Deserialize(reader) as T;
        }
        return obj;
    }

    private static TextReader GetTextReader(string filepath, IsolatedStorageFile isoFile)
    {
        TextReader reader = null;
        if (isoFile == null)
        {
            reader = new StreamReader(filepath);
        }
        else
        {
            reader = new StreamReader(new IsolatedStorageFileStream(filepath, FileMode.Open, isoFile));
        }
        return reader;
    }

    private static XmlSerializer GetXmlSerializer(Type[] extraTypes)
    {
        Type type = typeof(T);
        XmlSerializer ser = null;
        if (extraTypes != null)
        {
            ser = new XmlSerializer(type, extraTypes);
        }
        else
        {
            ser = new XmlSerializer(type);
        }
        return ser;
    }
}
