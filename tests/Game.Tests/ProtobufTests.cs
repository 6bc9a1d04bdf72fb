using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The config messages: every XxxConfigReflection of the game (generated from proto/ or standing in
/// src/) with the message classes it registers.
/// </summary>
public class ProtobufTests
{
    public static IEnumerable<object[]> ReflectionClasses()
    {
        return typeof(CostConfig).Assembly.GetTypes()
            .Where(t => t.Name.EndsWith("Reflection") && t.GetProperty("Descriptor", BindingFlags.Public | BindingFlags.Static) != null
                && t.GetProperty("Descriptor", BindingFlags.Public | BindingFlags.Static).PropertyType == typeof(FileDescriptor))
            .OrderBy(t => t.FullName)
            .Select(t => new object[] { t.FullName });
    }

    private static FileDescriptor FileOf(string reflectionClass)
    {
        Type type = typeof(CostConfig).Assembly.GetType(reflectionClass);
        return (FileDescriptor)type.GetProperty("Descriptor", BindingFlags.Public | BindingFlags.Static).GetValue(null);
    }

    /// <summary>
    /// Each message's own Descriptor property (the MessageTypes[n] its class indexes) is the
    /// descriptor its file registers it under, and the file registers a class for it.
    /// </summary>
    [Theory]
    [MemberData(nameof(ReflectionClasses))]
    public void DescriptorOfEveryMessageResolves(string reflectionClass)
    {
        FileDescriptor file = FileOf(reflectionClass);
        Assert.NotEmpty(file.MessageTypes);
        foreach (MessageDescriptor message in file.MessageTypes)
        {
            Assert.NotNull(message.ClrType);
            object own = message.ClrType.GetProperty("Descriptor", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            Assert.Same(message, own);
            Assert.NotNull(message.Parser);
        }
    }

    /// <summary>
    /// Every message of the file, each field set, is written and parsed back equal, and the bytes
    /// carry each field under the number and wire type that the descriptor gives it: the
    /// hand-kept codecs in src/ and the generated ones agree with the schema.
    /// </summary>
    [Theory]
    [MemberData(nameof(ReflectionClasses))]
    public void ConfigMessagesParseBackFromTheirBytes(string reflectionClass)
    {
        foreach (MessageDescriptor descriptor in FileOf(reflectionClass).MessageTypes)
        {
            IMessage message = Filled(descriptor, 0);
            byte[] bytes = message.ToByteArray();

            IMessage parsed = descriptor.Parser.ParseFrom(bytes);
            Assert.Equal(message, parsed);
            Assert.Equal(bytes, parsed.ToByteArray());

            var seen = new HashSet<int>();
            var input = new CodedInputStream(bytes);
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                FieldDescriptor field = descriptor.FindFieldByNumber(WireFormat.GetTagFieldNumber(tag));
                Assert.True(field != null, descriptor.Name + " wrote unknown field " + WireFormat.GetTagFieldNumber(tag));
                Assert.Equal(WireTypeOf(field), WireFormat.GetTagWireType(tag));
                seen.Add(field.FieldNumber);
                input.SkipLastField();
            }
            Assert.Equal(descriptor.Fields.InFieldNumberOrder().Select(f => f.FieldNumber), seen.OrderBy(n => n));
        }
    }

    /// <summary>
    /// The cost handler reads its table from such bytes: a cost id finds its list,
    /// and an id not in the table throws.
    /// </summary>
    [Fact]
    public void CostHandlerLoadsItsConfigFromBytes()
    {
        var root = new CostConfigRoot();
        var cost = new CostConfig { Id = 7 };
        cost.List.Add(new ObjectKeyCount { Key = "resourceGold", Count = 5000000000L });
        cost.List.Add(new ObjectKeyCount { Key = "food1", Count = 3 });
        root.Config.Add(7, cost);

        CostDataHandler handler = ConfigHandler<CostDataHandler>.Instance;
        MethodInfo onLoadConfig = typeof(CostDataHandler).GetMethod("OnLoadConfig", BindingFlags.Instance | BindingFlags.NonPublic);
        onLoadConfig.Invoke(handler, new object[] { new TextAsset(root.ToByteArray()) });

        ObjectKeyCount first = handler.GetFirstCost(7);
        Assert.Equal("resourceGold", first.Key);
        Assert.Equal(5000000000L, first.Count);
        Assert.Equal(new[] { "resourceGold", "food1" }, handler.GetCostList(7).Select(o => o.Key));
        Assert.Throws<KeyNotFoundException>(() => handler.GetCostConfig(8));
    }

    private static WireFormat.WireType WireTypeOf(FieldDescriptor field)
    {
        if (field.IsRepeated)
        {
            // maps, messages, strings and proto3's packed scalars are all length-delimited
            return WireFormat.WireType.LengthDelimited;
        }
        switch (field.FieldType)
        {
            case FieldType.Float: return WireFormat.WireType.Fixed32;
            case FieldType.Double: return WireFormat.WireType.Fixed64;
            case FieldType.String:
            case FieldType.Bytes:
            case FieldType.Message: return WireFormat.WireType.LengthDelimited;
            default: return WireFormat.WireType.Varint;
        }
    }

    /// <summary>A message of the descriptor's class with every field set to a value that is not its default.</summary>
    private static IMessage Filled(MessageDescriptor descriptor, int depth)
    {
        var message = (IMessage)Activator.CreateInstance(descriptor.ClrType);
        foreach (FieldDescriptor field in descriptor.Fields.InFieldNumberOrder())
        {
            if (field.IsMap)
            {
                var map = (IDictionary)field.Accessor.GetValue(message);
                map[ValueOf(field.MessageType.FindFieldByNumber(1), depth)] = ValueOf(field.MessageType.FindFieldByNumber(2), depth);
            }
            else if (field.IsRepeated)
            {
                var list = (IList)field.Accessor.GetValue(message);
                list.Add(ValueOf(field, depth));
                list.Add(ValueOf(field, depth));
            }
            else
            {
                field.Accessor.SetValue(message, ValueOf(field, depth));
            }
        }
        return message;
    }

    private static object ValueOf(FieldDescriptor field, int depth)
    {
        switch (field.FieldType)
        {
            case FieldType.Int32:
            case FieldType.SInt32: return field.FieldNumber + 40;
            case FieldType.Int64: return 3000000000L + field.FieldNumber;
            case FieldType.Float: return field.FieldNumber + 0.5f;
            case FieldType.Double: return field.FieldNumber + 0.25;
            case FieldType.Bool: return true;
            case FieldType.String: return field.Name + "-" + field.FieldNumber;
            case FieldType.Bytes: return ByteString.CopyFromUtf8(field.Name);
            case FieldType.Message: return depth < 4 ? Filled(field.MessageType, depth + 1) : Activator.CreateInstance(field.MessageType.ClrType);
            default: throw new NotSupportedException(field.FullName + " " + field.FieldType);
        }
    }
}
