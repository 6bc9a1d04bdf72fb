/*
 * Replays a hero's recorded actions. readBytes decodes the record written by WriteSkill into
 * per-round lists sorted by time, and copies each round's recorded max health and damage into the
 * team data. startRound selects the round's list, update fires each action once the round's
 * elapsed delay reaches its time, and readProtocol maps the action type to a hero call. When a
 * round has no actions left, the hero switches to AI control.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace Battle
{
	public class ReadSkill : ReplaySkill
	{
		public ReadSkill ()
		{
		}

		#region implemented abstract members of ReplaySkill

		public override void startRound (int round)
		{
			base.startRound (round);
			
			Hero hero = (Hero)unit;

			// A round with nothing recorded goes to AI at once.
			if (_protocolObjects.Count == 0) {
				hero.setHeroSmartType (HeroSmartType.AI);
			}
		}
		
		public override void update (float dt)
		{
			base.update (dt);
		
			if (!battleNode.inRound) {
				return;
			}
			
			if (_protocolObjects == null || _protocolObjects.Count == 0) {
				return;
			}
			
			ProtocolObject obj = _protocolObjects [0]; 

			// The list is sorted by time, so only its head needs checking; at most one action
			// fires per update.
			if (battleData.roundData.delay < obj.time) {
				return;
			}

			_protocolObjects.RemoveAt (0);
			
			float maxDelay = obj.time;
			
			if (_protocolObjects.Count > 0) {
				maxDelay = _protocolObjects [_protocolObjects.Count - 1].time;
			}
			
			// Type 1 actions repeat: each is re-queued at the last pending time plus its initTime,
			// so a last time of 5 and an initTime of 1.5 give 6.5. This keeps the list in time
			// order when initTime is non-negative. If no actions remain, the action's own time is
			// the base, so a type 1 action never empties the list.
			if (obj.type == 1 ) {
				obj.time = maxDelay + obj.initTime;
				_protocolObjects.Add (obj);
			}

			Hero hero = (Hero)unit;
			
			if (_protocolObjects.Count == 0) {
				hero.setHeroSmartType (HeroSmartType.AI);
			}
			
			readProtocol (obj);
		}
		
		public override void readBytes (ExtendList<HeroReplayObject> readObjects, ReplayState state)
		{
			base.readBytes (readObjects, state);
			
			_totalProtocolObjects.Clear ();
			_protocolObjects = null;
			
			Hero hero = (Hero)unit;
			
			HeroReplayObject targetObject = null;
			
			// RecordOnly reads nothing. ReplayOnly takes the record whose type matches this hero,
			// and RecordAndReplay takes the type 1 record, only for a replay enemy.
			if (state == ReplayState.RecordOnly) {
				
			} else if (state == ReplayState.ReplayOnly) {
				int type = (int)hero.type;
				targetObject = readObjects.Find (x => {
					return x.type == type;
				});
			} else if (state == ReplayState.RecordAndReplay && hero.isReplayEnemy) {
				targetObject = readObjects.Find (x => {
					return x.type == 1;
				});
			}
			
			if (targetObject == null) {
				return;
			}
			
			Common.Log ("obj.bytes.Length " + targetObject.bytes.Length);
			
			MemoryStream ms = new MemoryStream (targetObject.bytes);
			BinaryReader reader = new BinaryReader (ms);

			// The layout is a round count byte, then per round its number byte, max health and max
			// damage as Int32, and an action count byte; each action is a type byte followed by
			// the payload it reads itself.
			int count = ProtocolConvert.toProInt (reader.ReadByte ());
			
			for (int i = 0; i < count; i ++) {
				// Rounds are keyed from 1 to count, and each round number read below must fall in
				// that range.
				_totalProtocolObjects [i + 1] = new ExtendList<ProtocolObject> ();
			}
			
			for (int i = 0; i < count; i ++) {
				int round = ProtocolConvert.toProInt (reader.ReadByte ());
				ExtendList<ProtocolObject> objs = _totalProtocolObjects [round];
				
				int maxHealth = ObjectConvert.toInt (reader.ReadInt32 ());
				int maxDamage = ObjectConvert.toInt (reader.ReadInt32 ());
				
				HeroInstanceData data;

				if (hero.type == HeroType.Self) {
					// Team data is indexed by round position i, and health is reset to the
					// recorded max.
					data = hero.battleData.heroTeamData.selfTeamData [i];
				} else {
					data = hero.battleData.heroTeamData.enemyTeamData [i];
				}
				
				data.health = maxHealth;
				data.maxHealth = maxHealth;
				data.maxDamage = maxDamage;
				
				int len = ProtocolConvert.toProInt (reader.ReadByte ());
				
				for (int j = 0; j < len; j ++) {
					byte type = reader.ReadByte ();
					ProtocolObject obj = SingletonData<DataUtils>.Instance.getProtocolObjectByType (type);
					obj.readBytes (reader);
					objs.Add (obj);
				}
			}
			
			foreach (KeyValuePair<int, ExtendList<ProtocolObject>> pair in _totalProtocolObjects) {
				// Sorts each round by time, which the head-only check in update relies on.
				pair.Value.Sort (delegate(ProtocolObject x, ProtocolObject y) {
					return x.time.CompareTo (y.time);
				});
			}
			
			reader.Close ();
			ms.Close ();
		}

		#endregion

		private void readProtocol (ProtocolObject protocolObject)
		{
			Hero hero = (Hero)unit;
			
			switch (protocolObject.type) {
			case 1:
				IntProtocolObject shootObj = (IntProtocolObject)protocolObject;
				hero.shoot(true, shootObj.obj);
				break;
			case 2:
				IntProtocolObject equipmentObj2 = (IntProtocolObject)protocolObject;
				hero.triggerEquipmentSkill(equipmentObj2.obj);
				break;
			case 3:
				IntProtocolObject equipmentObj3 = (IntProtocolObject)protocolObject;
				hero.stopEquipmentSkill(equipmentObj3.obj);
				break;
			case 4:
				IntProtocolObject skillObj = (IntProtocolObject)protocolObject;
				hero.triggerHeroSkill(skillObj.obj);
				break;
			default:break;
			}
		}
	}
}
