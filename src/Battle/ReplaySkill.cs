/*
 * Holds a hero's replay actions per round. _totalProtocolObjects maps round numbers to action
 * lists, and _protocolObjects points at the current round's list from startRound or aheadStopRound
 * until stopRound, and is null otherwise. getProtocolObjects reuses a round's list or creates and
 * stores an empty one, so anything appended to it is kept for that round. isDone returns false, so
 * the skill lasts the whole battle.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
	public class ReplaySkill : SkillInterval
	{
		protected Dictionary<int, ExtendList<ProtocolObject>> _totalProtocolObjects;
		protected ExtendList<ProtocolObject> _protocolObjects;
		
		public ReplaySkill ()
		{
		}
		
		#region implemented abstract members of SkillInterval
		
		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			_totalProtocolObjects = new Dictionary<int, ExtendList<ProtocolObject>> ();
		}

		public override void stop ()
		{
			_protocolObjects = null;
			base.stop ();
		}
		
		#endregion
		
		#region implemented abstract members of ReplaySkill
		
		public override bool isDone ()
		{
			return false;
		}
		
		public override void startGame ()
		{
			base.startGame ();
			_totalProtocolObjects.Clear ();
		}
		
		public override void startRound (int round)
		{
			base.startRound (round);
			getProtocolObjects (round);
		}

		public override void aheadStopRound (int round)
		{
			base.aheadStopRound (round);
			getProtocolObjects (round);
		}
		
		public override void stopRound ()
		{
			_protocolObjects = null;
			base.stopRound ();
		}
		
		#endregion
		
		private void getProtocolObjects (int round)
		{
			_protocolObjects = null;
			_totalProtocolObjects.TryGetValue (round, out _protocolObjects);
			
			if (_protocolObjects != null) {
				return;
			}
			
			_protocolObjects = new ExtendList<ProtocolObject> ();
			_totalProtocolObjects [round] = _protocolObjects;
		}
	}
}
