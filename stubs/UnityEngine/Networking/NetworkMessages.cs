// Stand-in for the engine's UnityEngine.Networking NetworkWriter and NetworkReader: values written
// to a writer's bytes read back in the same order from a reader over those bytes.
using System.IO;

namespace UnityEngine.Networking
{
	public class NetworkWriter
	{
		readonly MemoryStream m_Stream = new MemoryStream();
		readonly BinaryWriter m_Writer;

		public NetworkWriter()
		{
			m_Writer = new BinaryWriter(m_Stream);
		}

		public void Write(bool value) { m_Writer.Write(value); }
		public void Write(int value) { m_Writer.Write(value); }
		public void Write(float value) { m_Writer.Write(value); }
		public void Write(string value) { m_Writer.Write(value ?? ""); }

		public byte[] ToArray()
		{
			m_Writer.Flush();
			return m_Stream.ToArray();
		}
	}

	public class NetworkReader
	{
		readonly BinaryReader m_Reader;

		public NetworkReader(byte[] buffer)
		{
			m_Reader = new BinaryReader(new MemoryStream(buffer));
		}

		public bool ReadBoolean() { return m_Reader.ReadBoolean(); }
		public int ReadInt32() { return m_Reader.ReadInt32(); }
		public float ReadSingle() { return m_Reader.ReadSingle(); }
		public string ReadString() { return m_Reader.ReadString(); }
	}
}
