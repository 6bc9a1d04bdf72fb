/*
 * Describes one weapon type. Five fields travel in the protocol buffers binary format (Id,
 * DefaultGrade, SkillId and the Health and Damage mode strings); the other properties are runtime
 * values that ReloadData fills from other handlers. ReloadData must run before the display and
 * stat methods, because it computes the default-grade, level-1 damage and health figures and looks
 * up the object data, icon URL and skill data. Each stat is additive or a rate depending on
 * whether its mode string equals "add", and GetValue forwards every lookup to WeaponDataHandler.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using UnityEngine;

#region Generated code

#region Messages
public sealed class WeaponConfig : IEquipmentConfig, pb::IMessage<WeaponConfig> {
	/// <summary>
	/// Filled only by ReloadData and null until then.
	/// </summary>
	private ObjectConfig _objectData;
	private pb::UnknownFieldSet _unknownFields;
	public const int IdFieldNumber = 1;
	private int id_;
	public const int DefaultGradeFieldNumber = 2;
	private int defaultGrade_;
	public const int SkillIdFieldNumber = 3;
	private int skillId_;
	public const int HealthFieldNumber = 4;
	public const int DamageFieldNumber = 5;
	/// <summary>
	/// Not a wire field; set by ReloadData and normalized on every read of HeadFGUIUrl.
	/// </summary>
	private string _headFGUIUrl = string.Empty; 
	private string health_ = string.Empty;
	private string damage_ = string.Empty;

	public WeaponConfig() {
	}

	/// <summary>
	/// Copies only the wire fields and unknown fields. The runtime properties start at their
	/// defaults in the copy, so ReloadData has to run on it again before use.
	/// </summary>
	public WeaponConfig(WeaponConfig other) : this() {
		id_ = other.id_;
		defaultGrade_ = other.defaultGrade_;
		skillId_ = other.skillId_;
		health_ = other.health_;
		damage_ = other.damage_;
		_unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
	}

	public int DefaultLevel { get; set; }
	public EquipmentType Type { get; set; }

	public string HeadFGUIUrl { get { return FairyGUI.UIPackage.NormalizeURL(_headFGUIUrl); } }

	public ObjectConfig GetObjectData { get { return _objectData; } }
	public EquipmentSkillEduConfig SkillConfig { get; set; }
	public bool HadSkill { get { return SkillConfig != null; } }

	public float DamageValue { get; set; }
	public float DamageRate { get; set; }
	public float HealthValue { get; set; }
	public float HealthRate { get; set; }
	public int SkillCount { get; set; }
	public int SkillLevel { get; set; }
	public void ReloadData()
	{
		// DefaultLevel must be set before the GetValue calls below, which pass it as the level.
		Type = EquipmentType.Weapon;
		DefaultLevel = 1;
		// The mode check is an exact, case-sensitive match, and any other string, including empty,
		// selects the rate lookup. Only one of the value and rate properties is written for each
		// stat; the other keeps whatever it held.
		if(Damage == "add"){
			DamageValue = GetValue(DefaultGrade, DefaultLevel, "damage", Damage);
		}
		else
		{
			DamageRate = GetValue(DefaultGrade, DefaultLevel, "damage",  "multiply");
		}
		if(Health == "add"){
			HealthValue = GetValue(DefaultGrade, DefaultLevel, "health",  "add");
		}
		else
		{
			HealthRate = GetValue(DefaultGrade, DefaultLevel, "health",  "multiply");
		}
		// Object data is looked up under the "weapon" category by this weapon's Id.
		_objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("weapon", Id);

		_headFGUIUrl = $"ui://BattlePrepareCellUI/WeaponIcon{Id}";

		// Looked up only while unset, so a SkillConfig assigned earlier is kept and repeated
		// reloads skip the lookup.
		if(SkillConfig == null)
			SkillConfig = ConfigHandler<EquipmentSkillDataHandler>.Instance.getEquipmentSkillData(SkillId);
		if(HadSkill)
		{
			// The skill level comes from the default grade, and SkillCount is the "count" entry of
			// the skill config at that level.
			SkillLevel = DataHandler<WeaponDataHandler>.Instance.GetGaradeSkill(Id,DefaultGrade);
			EquipmentSkillEduConfig skillConfig = ConfigHandler<EquipmentSkillDataHandler>.Instance.getEquipmentSkillData(SkillId);
			var config = ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(skillConfig.SkillId, SkillLevel);
			SkillCount = config.intValue("count");
		}
		else
		{
			SkillLevel = 1;
			SkillCount = 0;
		}
	}

	//获取当前等级的某个战力属性
	public float GetValue(int grade, int level, string type, string valueType)
	{
		// Id and DefaultGrade go with every lookup, alongside the requested grade and level.
		return DataHandler<WeaponDataHandler>.Instance.GetAttributeValue(Id, DefaultGrade, grade, level,type,valueType);
	}

	public string GetShowDamage()
	{
		// Shows the flat value when it is non-zero, otherwise the rate as a rounded percentage:
		// DamageValue 12.6 shows "13" and DamageRate 0.25 shows "25%". A stat in add mode whose
		// value is zero therefore displays through the percentage branch.
		if(!DamageValue.isZero())
		{
			return $"{Mathf.RoundToInt(DamageValue)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(DamageRate * 100)}%";
		}
	}
	public string GetShowHealth()
	{
		if(!HealthValue.isZero())
		{
			return $"{Mathf.RoundToInt(HealthValue)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(HealthRate * 100)}%";
		}
	}
	/// <summary>
	/// Recomputes the bonus for the given grade and level instead of using the values cached by
	/// ReloadData. A flat bonus is truncated toward zero before adding, and a rate is applied with
	/// a ceiling: damage 100 with value 20.7 gives 120, damage 100 with rate 0.25 gives 125, and
	/// damage 50 with rate 0.125 gives 50 + ceil(6.25) = 57.
	/// </summary>
	public int GetDamage(int damage, int grade, int level)
	{
		float rate = 0f;
		float value = 0f;
		if (Damage == "add")
		{
			value = GetValue(grade, level, "damage", "add");
		}
		else
		{
			rate = GetValue(grade, level, "damage", "multiply");
		}
		
		if (!value.isZero())
		{
			return (int)(value) + damage;
		}
		else
		{
			return damage + Mathf.CeilToInt( damage * rate);
		}
	}
	/// <summary>
	/// Same rule as GetDamage, applied to health.
	/// </summary>
	public int GetHealth(int health, int grade, int level)
	{
		float rate = 0f;
		float value = 0f;
		if (Health == "add")
		{
			value = GetValue(grade, level, "health", "add");
		}
		else
		{
			rate = GetValue(grade, level, "health", "multiply");
		}

		if (!value.isZero())
		{
			return (int)(value) + health;
		}
		else
		{
			return health + Mathf.CeilToInt(health * rate);
		}
	}

	public static pb::MessageParser<WeaponConfig> Parser { get { return _parser; } }

	public static pbr::MessageDescriptor Descriptor {
		// Index 1 selects the second message type declared in WeaponConfigReflection's descriptor.
		get { return global::WeaponConfigReflection.Descriptor.MessageTypes[1]; }
	}

	pbr::MessageDescriptor pb::IMessage.Descriptor {
		get { return Descriptor; }
	}

	public WeaponConfig Clone() {
		return new WeaponConfig(this);
	}

	public int Id {
		get { return id_; }
		set {
			id_ = value;
		}
	}

	public int DefaultGrade {
		get { return defaultGrade_; }
		set {
			defaultGrade_ = value;
		}
	}

	public int SkillId {
		get { return skillId_; }
		set {
			skillId_ = value;
		}
	}

	public string Health {
		get { return health_; }
		set {
			health_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	public string Damage {
		get { return damage_; }
		set {
			damage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	public override bool Equals(object other) {
		return Equals(other as WeaponConfig);
	}

	/// <summary>
	/// Compares only the wire fields and unknown fields; the runtime properties and SkillConfig
	/// take no part.
	/// </summary>
	public bool Equals(WeaponConfig other) {
		if (ReferenceEquals(other, null)) {
			return false;
		}
		if (ReferenceEquals(other, this)) {
			return true;
		}
		if (Id != other.Id) return false;
		if (DefaultGrade != other.DefaultGrade) return false;
		if (SkillId != other.SkillId) return false;
		if (Health != other.Health) return false;
		if (Damage != other.Damage) return false;
		return Equals(_unknownFields, other._unknownFields);
	}

	public override int GetHashCode() {
		int hash = 1;
		if (Id != 0) hash ^= Id.GetHashCode();
		if (DefaultGrade != 0) hash ^= DefaultGrade.GetHashCode();
		if (SkillId != 0) hash ^= SkillId.GetHashCode();
		if (Health.Length != 0) hash ^= Health.GetHashCode();
		if (Damage.Length != 0) hash ^= Damage.GetHashCode();
		if (_unknownFields != null) {
			hash ^= _unknownFields.GetHashCode();
		}
		return hash;
	}

	public override string ToString() {
		return pb::JsonFormatter.ToDiagnosticString(this);
	}

	/// <summary>
	/// Each tag is field number &lt;&lt; 3 | wire type: 16 and 24 are fields 2 and 3 as varints,
	/// and 34 and 42 are fields 4 and 5 as length-delimited strings. Zero and empty values are not
	/// written.
	/// </summary>
	public void WriteTo(pb::CodedOutputStream output) {
		if (Id != 0) {
			output.WriteRawTag(8);
			output.WriteInt32(Id);
		}
		if (DefaultGrade != 0) {
			output.WriteRawTag(16);
			output.WriteInt32(DefaultGrade);
		}
		if (SkillId != 0) {
			output.WriteRawTag(24);
			output.WriteInt32(SkillId);
		}
		if (Health.Length != 0) {
			output.WriteRawTag(34);
			output.WriteString(Health);
		}
		if (Damage.Length != 0) {
			output.WriteRawTag(42);
			output.WriteString(Damage);
		}
		if (_unknownFields != null) {
			_unknownFields.WriteTo(output);
		}
	}

	public int CalculateSize() {
		int size = 0;
		if (Id != 0) {
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
		}
		if (DefaultGrade != 0) {
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefaultGrade);
		}
		if (SkillId != 0) {
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillId);
		}
		if (Health.Length != 0) {
			size += 1 + pb::CodedOutputStream.ComputeStringSize(Health);
		}
		if (Damage.Length != 0) {
			size += 1 + pb::CodedOutputStream.ComputeStringSize(Damage);
		}
		if (_unknownFields != null) {
			size += _unknownFields.CalculateSize();
		}
		return size;
	}

	/// <summary>
	/// Fields left at 0 or empty in other do not overwrite this message's values.
	/// </summary>
	public void MergeFrom(WeaponConfig other) {
		if (other == null) {
			return;
		}
		if (other.Id != 0) {
			Id = other.Id;
		}
		if (other.DefaultGrade != 0) {
			DefaultGrade = other.DefaultGrade;
		}
		if (other.SkillId != 0) {
			SkillId = other.SkillId;
		}
		if (other.Health.Length != 0) {
			Health = other.Health;
		}
		if (other.Damage.Length != 0) {
			Damage = other.Damage;
		}
		_unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	public void MergeFrom(pb::CodedInputStream input) {
		uint tag;
		while ((tag = input.ReadTag()) != 0) {
			switch(tag) {
				default:
					// Unrecognised tags are kept and written back out by WriteTo.
					_unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
					break;
				case 8: {
					Id = input.ReadInt32();
					break;
				}
				case 16: {
					DefaultGrade = input.ReadInt32();
					break;
				}
				case 24: {
					SkillId = input.ReadInt32();
					break;
				}
				case 34: {
					Health = input.ReadString();
					break;
				}
				case 42: {
					Damage = input.ReadString();
					break;
				}
			}
		}
	}

	private static readonly pb::MessageParser<WeaponConfig> _parser = new pb::MessageParser<WeaponConfig>(() => new WeaponConfig());
}
#endregion

#endregion Generated code
