/*
 * Binary wire objects for battle data. Each subclass overrides writeByte and readByte, calling
 * base first so the shared time field precedes its own payload, and writeBytes/readBytes wrap
 * those overrides. The layout has no field tags, so bytes written by one type must be read by that
 * same type. The type byte is written only by prepareWriteBytes and never read back here.
 */
using UnityEngine;
using System.IO;
using Battle;

namespace Battle
{
    /// <summary>
    /// 伤害
    /// </summary>
    public class DamageProtocolObject : ProtocolObject
    {
        public int damage;
        public int level;

        /// <summary>
        /// After the base time: damage as a short via toProShort, then level as one byte via
        /// toProByte; readByte reads them back in the same order.
        /// </summary>
        protected override void writeByte(BinaryWriter writer)
        {
            base.writeByte(writer);
            writer.Write(damage.toProShort());
            writer.Write(level.toProByte());
        }

        protected override void readByte(BinaryReader reader)
        {
            base.readByte(reader);
            damage = reader.ReadInt16();
            level = reader.ReadByte().toInt();
        }
    }

    /// <summary>
    /// 基础战斗信息
    /// </summary>
    public class ProtocolObject : NSObject
    {
        /// <summary>
        /// Emitted only by prepareWriteBytes, ahead of any payload.
        /// </summary>
        public byte type;
        /// <summary>
        /// 时间间隔
        /// </summary>
        public float time;
        /// <summary>
        /// Holds a copy of the time as decoded, so it survives later changes to time.
        /// </summary>
        public float initTime;

        public virtual void prepareWriteBytes(BinaryWriter writer)
        {
            writer.Write(type);
        }

        /// <summary>
        /// Serializes through the virtual writeByte, so the subclass payload is included but the
        /// type byte is not.
        /// </summary>
        public byte[] writeBytes()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writeByte(writer);
            byte[] bytes = stream.ToArray();
            stream.Close();
            writer.Close();
            return bytes;
        }

        /// <summary>
        /// 写入指定格式信息
        /// </summary>
        protected virtual void writeByte(BinaryWriter writer)
        {
            // Encoded as an unsigned short with factor 100; readByte decodes it with the matching
            // toProFloat(100).
            writer.Write(time.toProUShort(100));
        }

        public void readBytes(BinaryReader reader)
        {
            readByte(reader);
        }

        /// <summary>
        /// 读取指定格式信息
        /// </summary>
        protected virtual void readByte(BinaryReader reader)
        {
            time = reader.ReadUInt16().toProFloat(100);
            initTime = time;
        }
    }

    /// <summary>
    /// 基础值类型信息
    /// </summary>
    public class ValueProtocolObject<T> : ProtocolObject
    {
        public T obj;
    }

    /// <summary>
    /// 布尔类型信息
    /// </summary>
    public class BoolProtocolObject : ValueProtocolObject<bool>
    {
        /// <summary>
        /// Each value subclass writes obj after the base time using BinaryWriter's fixed-size
        /// little-endian overload for its type: 1 byte for bool and byte, 2 for short, 4 for int
        /// and float.
        /// </summary>
        protected override void writeByte(BinaryWriter writer)
        {
            base.writeByte(writer);
            writer.Write(obj);
        }

        protected override void readByte(BinaryReader reader)
        {
            base.readByte(reader);
            obj = reader.ReadBoolean();
        }
    }

    /// <summary>
    /// 整数类型信息
    /// </summary>
    public class ByteProtocolObject : ValueProtocolObject<byte>
    {
        protected override void writeByte(BinaryWriter writer)
        {
            base.writeByte(writer);
            writer.Write(obj);
        }

        protected override void readByte(BinaryReader reader)
        {
            base.readByte(reader);
            obj = reader.ReadByte();
        }
    }

    /// <summary>
    /// 整数类型信息
    /// </summary>
    public class ShortProtocolObject : ValueProtocolObject<short>
    {
        protected override void writeByte(BinaryWriter writer)
        {
            base.writeByte(writer);
            writer.Write(obj);
        }

        protected override void readByte(BinaryReader reader)
        {
            base.readByte(reader);
            obj = reader.ReadInt16();
        }
    }

    /// <summary>
    /// 整数类型信息
    /// </summary>
    public class IntProtocolObject : ValueProtocolObject<int>
    {
        protected override void writeByte(BinaryWriter writer)
        {
            base.writeByte(writer);
            writer.Write(obj);
        }

        protected override void readByte(BinaryReader reader)
        {
            base.readByte(reader);
            obj = reader.ReadInt32();
        }
    }

    /// <summary>
    /// 单精度类型信息
    /// </summary>
    public class FloatProtocolObject : ValueProtocolObject<float>
    {
        protected override void writeByte(BinaryWriter writer)
        {
            base.writeByte(writer);
            writer.Write(obj);
        }

        protected override void readByte(BinaryReader reader)
        {
            base.readByte(reader);
            obj = reader.ReadSingle();
        }
    }
}
