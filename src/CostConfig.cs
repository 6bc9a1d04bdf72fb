/*
 * Protocol Buffers message that pairs a cost id with a repeated list of ObjectKeyCount entries,
 * with the usual parse, copy, compare and wire-format methods. The field numbers, tags and codec
 * must stay matched: Id is field 1, written as tag 8, and List is field 2, written as tag 18.
 * Unrecognised tags are kept in _unknownFields so they are written back out unchanged.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

public sealed class CostConfig : Google.Protobuf.IMessage<CostConfig>
{
	public const int EmptyCostId = 1;

	[System.Diagnostics.DebuggerNonUserCode]
	public CostConfig() {

	}

	[System.Diagnostics.DebuggerNonUserCode]
	public CostConfig(CostConfig other) : this()
	{
		id_ = other.id_;
		// The list is cloned, not shared, so changes to the copy's List leave the source
		// untouched.
		list_ = other.list_.Clone();
		_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
	}

	/// <summary>
	/// Requires List to hold at least one entry; the RepeatedField indexer throws on an empty list.
	/// </summary>
	public ObjectKeyCount FirstCost {
		get { return List[0]; }
	}

	private static readonly Google.Protobuf.MessageParser<CostConfig> _parser = new Google.Protobuf.MessageParser<CostConfig>(() => new CostConfig());
	private Google.Protobuf.UnknownFieldSet _unknownFields;

	[System.Diagnostics.DebuggerNonUserCode]
	public static Google.Protobuf.MessageParser<CostConfig> Parser { get { return _parser; } }

	[System.Diagnostics.DebuggerNonUserCode]
	public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
		get { return global::CostConfigReflection.Descriptor.MessageTypes[0]; }
	}

	[System.Diagnostics.DebuggerNonUserCode]
	Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
		get { return Descriptor; }
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public CostConfig Clone() {
		return new CostConfig(this);
	}

	public const int IdFieldNumber = 1;
	private int id_;
	[System.Diagnostics.DebuggerNonUserCode]
	public int Id {
		get { return id_; }
		set {
			id_ = value;
		}
	}

	public const int ListFieldNumber = 2;
	/// <summary>
	/// Tag 18 is field 2 shifted left three bits with wire type 2, length-delimited, which is how
	/// each message element is encoded.
	/// </summary>
	private static readonly Google.Protobuf.FieldCodec<global::ObjectKeyCount> _repeated_list_codec
		= Google.Protobuf.FieldCodec.ForMessage(18, global::ObjectKeyCount.Parser);
	private readonly Google.Protobuf.Collections.RepeatedField<global::ObjectKeyCount> list_ = new Google.Protobuf.Collections.RepeatedField<global::ObjectKeyCount>();
	[System.Diagnostics.DebuggerNonUserCode]
	public Google.Protobuf.Collections.RepeatedField<global::ObjectKeyCount> List {
		get { return list_; }
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public override bool Equals(object other) {
		return Equals(other as CostConfig);
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public bool Equals(CostConfig other) {
		if (global::System.Object.ReferenceEquals(other, null)) {
			return false;
		}
		if (global::System.Object.ReferenceEquals(other, this)) {
			return true;
		}
		if (Id != other.Id) return false;
		// RepeatedField equality compares the entries in order, so the same costs in a different
		// order are unequal.
		if(!list_.Equals(other.list_)) return false;
		return Equals(_unknownFields, other._unknownFields);
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public override int GetHashCode() {
		int hash = 1;
		if (Id != 0) hash ^= Id.GetHashCode();
		hash ^= list_.GetHashCode();
		if (_unknownFields != null) {
			hash ^= _unknownFields.GetHashCode();
		}
		return hash;
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public override string ToString() {
		return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public void WriteTo(Google.Protobuf.CodedOutputStream output) {
		// A zero Id is the proto3 default and is not written, so it reads back as 0 either way.
		if (Id != 0) {
			output.WriteRawTag(8);
			output.WriteInt32(Id);
		}
		list_.WriteTo(output, _repeated_list_codec);
		if (_unknownFields != null) {
			_unknownFields.WriteTo(output);
		}
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public int CalculateSize() {
		int size = 0;
		if (Id != 0) {
			// One byte for tag 8 plus the varint size of Id.
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Id);
		}
		size += list_.CalculateSize(_repeated_list_codec);
		if (_unknownFields != null) {
			size += _unknownFields.CalculateSize();
		}
		return size;
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public void MergeFrom(CostConfig other) {
		if (other == null) {
			return;
		}
		if (other.Id != 0) {
			Id = other.Id;
		}
		// Entries are appended, not replaced: merging two configs that each hold one entry yields
		// two entries.
		list_.Add(other.list_);
		_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public void MergeFrom(Google.Protobuf.CodedInputStream input) {
		uint tag;
		while ((tag = input.ReadTag()) != 0) {
			switch(tag) {
			default:
				// Any tag other than 8 or 18 is kept here so that a round trip through WriteTo
				// preserves it.
				_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
				break;
			case 8: {
					Id = input.ReadInt32();
					break;
				}
			case 18: {
					list_.AddEntriesFrom(input, _repeated_list_codec);
					break;
				}
			}
		}
	}
}
