// Stand-in for Unity's NetworkWriter and NetworkReader: real bytes in a growing buffer, read back
// in the order written. Packed uints use 7 bits a byte, low bits first. Not Unity's code; written
// from the game's calls.
using System.IO;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;

        public NetworkWriter()
        {
            writer = new BinaryWriter(stream);
        }

        public void Write(short value) { writer.Write(value); }
        public void Write(bool value) { writer.Write(value); }
        public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }
        public void WritePackedUInt32(uint value) { writer.Write7BitEncodedInt((int)value); }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;

        public NetworkReader(NetworkWriter writer) : this(writer.ToArray())
        {
        }

        public NetworkReader(byte[] buffer)
        {
            reader = new BinaryReader(new MemoryStream(buffer));
        }

        public short ReadInt16() { return reader.ReadInt16(); }
        public bool ReadBoolean() { return reader.ReadBoolean(); }
        public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId(ReadPackedUInt32()); }
        public uint ReadPackedUInt32() { return (uint)reader.Read7BitEncodedInt(); }
    }
}
