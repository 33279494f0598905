using System;
using LoggerdotNET;
using Utility.Serializer;

namespace Utility
{
    /// <summary>
    /// Turns XML into model objects.
    /// </summary>
    public static class ModelDeserializer
    {
        public static T ToModel<T>(string xml) where T : class
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;

            try
            {
                return ObjectXMLSerializer<T>.Load(xml, false);
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                return null;
            }
        }
    }
}
