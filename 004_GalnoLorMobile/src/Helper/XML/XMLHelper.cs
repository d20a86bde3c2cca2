/*
 * Contract for turning any object into an XmlDocument and back, and for building an XmlDocument
 * from raw bytes.
 */
using System.Xml;

namespace GalnoLor.Mobile.Helper.XML
{
    public interface XMLHelper
    {
        XmlDocument Serialize<T>(T obj);

        T DeSerialize<T>(XmlDocument xmlFile);

        XmlDocument ConvertFromBinaryData(byte[] BinaryData);
    }
}
