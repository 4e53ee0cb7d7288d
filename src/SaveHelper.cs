/*
 * Turns the SaveState into text and back for SaveManager. Serialize writes the object as XML
 * (every public field, arrays and enums included) and Deserialize reads such XML back. Encrypt
 * and Decrypt are the reversible encoding of that text kept under the "system" key: each UTF-8
 * byte is XORed with a key byte and the result is stored as Base64.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

public static class SaveHelper
{
    private static readonly byte[] key = Encoding.UTF8.GetBytes("SaveStateKey");

    public static string Serialize<T>(T toSerialize)
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        using (StringWriter writer = new StringWriter())
        {
            xml.Serialize(writer, toSerialize);
            return writer.ToString();
        }
    }

    public static T Deserialize<T>(string toDeserialize)
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(toDeserialize))
        {
            return (T)xml.Deserialize(reader);
        }
    }

    public static string Encrypt(string toEncrypt)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(toEncrypt)));
    }

    public static string Decrypt(string toDecrypt)
    {
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(toDecrypt)));
    }

    private static byte[] Xor(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
            data[i] ^= key[i % key.Length];
        return data;
    }
}
