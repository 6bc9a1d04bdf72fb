/*
 * Protocol Buffers message for a cowboy piece (id, foreman id, grade, cost id), extended with
 * display and cost data worked out after parsing. ReloadData must run before the derived members
 * are used: it fills ObjectConfig, NeedCount, NeedGold and ForemanConfig from other handlers, and
 * ShowGrade, ShowName and ShowDesc read those values. ShowName and ShowDesc cache their localized
 * text until ChangeLanguage clears it. The derived fields are not part of the wire format, Clone,
 * Equals or GetHashCode.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using com.google.protobuf.datum;
using Shop;
using UnityEngine;

public sealed class CowboyPieceConfig : Google.Protobuf.IMessage<CowboyPieceConfig>
{

	[System.Diagnostics.DebuggerNonUserCode]
	public CowboyPieceConfig() {

	}

	[System.Diagnostics.DebuggerNonUserCode]
	public CowboyPieceConfig(CowboyPieceConfig other) : this()
	{
		// The copy takes only the four message fields and the unknown fields. NeedCount, NeedGold,
		// ObjectConfig, ForemanConfig and the cached text start empty, so call ReloadData on a
		// clone before using them.
		id_ = other.id_;
		foremanId_ = other.foremanId_;
		grade_ = other.grade_;
		costId_ = other.costId_;
		_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
	}

	private static readonly Google.Protobuf.MessageParser<CowboyPieceConfig> _parser = new Google.Protobuf.MessageParser<CowboyPieceConfig>(() => new CowboyPieceConfig());
	private Google.Protobuf.UnknownFieldSet _unknownFields;

	[System.Diagnostics.DebuggerNonUserCode]
	public static Google.Protobuf.MessageParser<CowboyPieceConfig> Parser { get { return _parser; } }

	[System.Diagnostics.DebuggerNonUserCode]
	public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
		get { return global::CowboyPieceConfigReflection.Descriptor.MessageTypes[0]; }
	}

	[System.Diagnostics.DebuggerNonUserCode]
	Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
		get { return Descriptor; }
	}

    /// <summary>
    /// ReloadData fills these from the cost entries rather than from the message, so they stay 0 or
    /// null until it runs.
    /// </summary>
    public long NeedCount;
    public ObjectConfig ObjectConfig;
	public ForemanConfig ForemanConfig;
    public long NeedGold;

	/// <summary>
	/// A piece is grade-only when it names no foreman but has a grade. ForemanId 0 with Grade 3 is
	/// true; ForemanId 12 is false whatever the grade.
	/// </summary>
	public bool IsGradePiece {
		get {
			return ForemanId == 0 && Grade > 0;
		}
	}

	public int ShowGrade {
		get {
			if (IsGradePiece) {
				return Grade;
			}
			// Pieces that are not grade pieces take their grade from the foreman, so ForemanConfig
			// must already be loaded.
			return ForemanConfig.DefaultGrade;
		}
	}

	private string _showName;

	public string ShowName {
		get {
			// The text is built once and reused; a null cache marks it for rebuilding, which
			// ChangeLanguage triggers.
			if (_showName == null) {
				if (IsGradePiece) {
					_showName = string.Format(Common.LocalizedStringForKey("{0}-star cowboy pieces"), Grade);
				} else {
					string config = Common.LocalizedStringForKey(ForemanConfig.GetObjectData.Title);
                    _showName = string.Format(Common.LocalizedStringForKey("{0} pieces"), config);
				}
			}
			return _showName;
		}
	}

	private string _showDesc;

	public string ShowDesc {
		get {
			if (_showDesc == null) {
				// NeedCount is captured when the text is first built, so later ReloadData calls do
				// not change this text until ChangeLanguage clears the cache.
				_showDesc = string.Format(Common.LocalizedStringForKey("collect [color=#FF7007]{0}[/color] pieces to hire this cowboy."), NeedCount);
			}
			return _showDesc;
		}
	}

    public void ReloadData()
    {
        this.ObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("cowboyPiece", this.Id);
        // Each cost entry is classified by its object type. A cowboyPiece entry sets NeedCount, a
        // resource entry sets NeedGold, and other types are ignored. A later entry of the same
        // type overwrites an earlier one.
        Google.Protobuf.Collections.RepeatedField<global::ObjectKeyCount> costRepeatField = ConfigHandler<CostDataHandler>.Instance.GetCostRepeatField(this.CostId);
        foreach (global::ObjectKeyCount objectKeyCount in costRepeatField)
        {
            ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
            if (objectConfig.Type == "cowboyPiece")
            {
                NeedCount = objectKeyCount.Count;
            }
            else if (objectConfig.Type == "resource")
            {
                NeedGold = objectKeyCount.Count;
            }
        }
        // Loaded last; ShowGrade and ShowName use it for pieces that are not grade pieces.
        this.ForemanConfig = DataHandler<ForemanDataHandler>.Instance.GetConfigData(this.ForemanId);
    }

	public void ChangeLanguage() {
        this._showName = null;
        this._showDesc = null;
    }

    [System.Diagnostics.DebuggerNonUserCode]
    public CowboyPieceConfig Clone()
    {
        return new CowboyPieceConfig(this);
    }
    /// <summary>
    /// Field numbers 1 to 4 map to tags 8, 16, 24 and 32 in WriteTo and MergeFrom: the field number
    /// times eight, with wire type 0 for varints.
    /// </summary>
    public const int IdFieldNumber = 1;
    [System.Diagnostics.DebuggerNonUserCode]
    public int Id
    {
        get
        {
            return this.id_;
        }
        set
        {
            this.id_ = value;
        }
    }

    public const int ForemanIdFieldNumber = 2;
    [System.Diagnostics.DebuggerNonUserCode]
    public int ForemanId
    {
        get
        {
            return this.foremanId_;
        }
        set
        {
            this.foremanId_ = value;
        }
    }

    public const int GradeFieldNumber = 3;
    [System.Diagnostics.DebuggerNonUserCode]
    public int Grade
    {
        get
        {
            return this.grade_;
        }
        set
        {
            this.grade_ = value;
        }
    }

    public const int CostIdFieldNumber = 4;
    [System.Diagnostics.DebuggerNonUserCode]
    public int CostId
    {
        get
        {
            return this.costId_;
        }
        set
        {
            this.costId_ = value;
        }
    }
    private int id_;

    private int foremanId_;

    private int grade_;

    private int costId_;
    [System.Diagnostics.DebuggerNonUserCode]
	public override bool Equals(object other) {
		return Equals(other as CowboyPieceConfig);
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public bool Equals(CowboyPieceConfig other) {
		if (global::System.Object.ReferenceEquals(other, null)) {
			return false;
		}
		if (global::System.Object.ReferenceEquals(other, this)) {
			return true;
		}
		// Only the four message fields and the unknown fields decide equality; derived data is
		// ignored.
		if (Id != other.Id) return false;
		if (ForemanId != other.ForemanId) return false;
		if (Grade != other.Grade) return false;
		if (CostId != other.CostId) return false;
		return Equals(_unknownFields, other._unknownFields);
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public override int GetHashCode() {
		int hash = 1;
		if (Id != 0) hash ^= Id.GetHashCode();
		if (ForemanId != 0) hash ^= ForemanId.GetHashCode();
		if (Grade != 0) hash ^= Grade.GetHashCode();
		if (CostId != 0) hash ^= CostId.GetHashCode();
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
		// Zero fields are proto3 defaults and are skipped, so CalculateSize must skip the same
		// ones to match the written length.
		if (Id != 0) {
			output.WriteRawTag(8);
			output.WriteInt32(Id);
		}
		if (ForemanId != 0) {
			output.WriteRawTag(16);
			output.WriteInt32(ForemanId);
		}
		if (Grade != 0) {
			output.WriteRawTag(24);
			output.WriteInt32(Grade);
		}
		if (CostId != 0) {
			output.WriteRawTag(32);
			output.WriteInt32(CostId);
		}
		if (_unknownFields != null) {
			_unknownFields.WriteTo(output);
		}
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public int CalculateSize() {
		int size = 0;
		if (Id != 0) {
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Id);
		}
		if (ForemanId != 0) {
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ForemanId);
		}
		if (Grade != 0) {
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Grade);
		}
		if (CostId != 0) {
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(CostId);
		}
		if (_unknownFields != null) {
			size += _unknownFields.CalculateSize();
		}
		return size;
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public void MergeFrom(CowboyPieceConfig other) {
		if (other == null) {
			return;
		}
		// A zero in other means unset, so it never clears a value already held here.
		if (other.Id != 0) {
			Id = other.Id;
		}
		if (other.ForemanId != 0) {
			ForemanId = other.ForemanId;
		}
		if (other.Grade != 0) {
			Grade = other.Grade;
		}
		if (other.CostId != 0) {
			CostId = other.CostId;
		}
		_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	[System.Diagnostics.DebuggerNonUserCode]
	public void MergeFrom(Google.Protobuf.CodedInputStream input) {
		uint tag;
		while ((tag = input.ReadTag()) != 0) {
			switch(tag) {
			default:
				// Unknown tags are kept so WriteTo emits them again.
				_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
				break;
			case 8: {
					Id = input.ReadInt32();
					break;
				}
			case 16: {
					ForemanId = input.ReadInt32();
					break;
				}
			case 24: {
					Grade = input.ReadInt32();
					break;
				}
			case 32: {
					CostId = input.ReadInt32();
					break;
				}
			}
		}
	}
}
