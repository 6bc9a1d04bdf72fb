/*
 * Records a hero's actions for replay. writeProtocol stamps each action with the round's elapsed
 * delay and appends it to the current round. writeBytes encodes every round into one
 * HeroReplayObject tagged with the hero's type, in the layout ReadSkill reads.
 */
using UnityEngine;
using System.IO;

namespace Battle
{
	public class WriteSkill : ReplaySkill
	{
		public WriteSkill ()
		{
		}

		#region implemented abstract members of ReplaySkill

		public override void writeProtocol (ProtocolObject protocolObj)
		{
			base.writeProtocol (protocolObj);
			
			protocolObj.time = battleData.roundData.delay;
			// Needs an active round, since _protocolObjects is null outside one.
			_protocolObjects.Add (protocolObj);
		}
		
		public override void writeBytes (ExtendList<HeroReplayObject> writeObjects)
		{
			base.writeBytes (writeObjects);
			
			Hero hero = (Hero)unit;
			
			HeroReplayObject obj = new HeroReplayObject ();
			obj.type = (int)hero.type;
			writeObjects.Add (obj);
			
			MemoryStream ms = new MemoryStream ();
			BinaryWriter writer = new BinaryWriter (ms);
			
			int count = battleData.roundData.max;
			
			writer.Write (ProtocolConvert.toProByte (count));
			
			for (int i = 0; i < count; i ++) {
				int round = i + 1;
				// Every round from 1 to max must have a list; getProtocolObjects creates one when
				// the round starts.
				ExtendList<ProtocolObject> objs = _totalProtocolObjects [round];
				
				writer.Write (ProtocolConvert.toProByte (round));
				
				HeroInstanceData data;
				
				if (hero.type == HeroType.Self) {
					// Team data is indexed by round position, matching the read side.
					data = hero.battleData.heroTeamData.selfTeamData [i];
				} else {
					data = hero.battleData.heroTeamData.enemyTeamData [i];
				}
				
				writer.Write (ObjectConvert.toInt (data.maxHealth));
				writer.Write (ObjectConvert.toInt (data.maxDamage));
				
				writer.Write (ProtocolConvert.toProByte (objs.Count));
				
				foreach (ProtocolObject protocolObj in objs) {
					writer.Write (protocolObj.type);
					byte[] bs = protocolObj.writeBytes ();
					writer.Write (bs);
				}
			}
			
			obj.bytes = ms.ToArray ();
			
			Common.Log ("replayObj.bytes.Length " + obj.bytes.Length);
			
			writer.Close ();
			ms.Close ();
		}

		#endregion
	}
}
