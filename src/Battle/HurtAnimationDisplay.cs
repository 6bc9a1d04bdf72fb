/*
 * Plays hurt animations on an extra Spine track of a skeleton each time its unit is hit or a mix
 * animation is added, then fades them out. HurtAnimationDisplay keeps one HurtAnimationObject per
 * skeleton and block name, chooses the animation name and starts it. Each object runs a small
 * state machine of Stay, Mix and MixOver, driven by update. Objects that fall back to Stay are
 * stopped and dropped on the next update, and stop or removeAllMixAnimation clear them all. Only
 * the default block name is gated by the limit setting and the unit's UnitHurtAnimation flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Battle
{
	public class HurtAnimationDisplay : SkillInterval
	{
		/// <summary>
		/// Block name used when neither the skill nor the request names one; only this block goes
		/// through checkMixAnimation and posts the start notification.
		/// </summary>
		public static string HurtAnimationBlockName = "HurtAnimationDisplay";
		
		private bool _normalOver;
		
		/// <summary>
		/// Either a list of animation names played in turn, or another value from which no name is
		/// chosen.
		/// </summary>
		private object _animationNames;
		private int _animationNameIndex;
		
		private ExtendList<HurtAnimationObject> _hurtObjs;
		
		private bool _limit;
		private string _blockName;
		
		private int _hurtCount;
		/// <summary>
		/// Spine track the hurt animations play on; defaults to 1.
		/// </summary>
		private int _trackIndex;

		public HurtAnimationDisplay ()
		{
		}

		#region implemented abstract members of SkillInterval

		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			_animationNames = DictionaryConvert.objectValue (parameters, "animationName");
			_animationNameIndex = 0;
			_hurtObjs = new ExtendList<HurtAnimationObject> ();
			_limit = DictionaryConvert.boolValue (parameters, "limit", true);
			_blockName = DictionaryConvert.stringValue (parameters, "blockName");
			_hurtCount = DictionaryConvert.intValue (parameters, "hurtCount");
			_trackIndex = DictionaryConvert.intValue (parameters, "trackIndex", 1);
		}

		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			// Turns on the flag that checkMixAnimation reads when limit is on.
			this.unit.otherData.UnitHurtAnimation = true;
		}

		public override void update (float dt)
		{
			base.update (dt);
			
			bool exist = false;
			
			// Advances every object. Those that have returned to Stay have their track cleared and
			// are then removed in one pass.
			foreach (HurtAnimationObject obj in _hurtObjs.ToArray) {
				obj.update (dt);
				if (obj.isDone ()) {
					obj.stop ();
					exist = true;
				}
			}
			
			if (exist) {
				_hurtObjs.RemoveAll (x => {
					return x.isDone ();
				});
			}
		}

		public override void stop ()
		{
			// Clears each object's track before dropping the objects, so no hurt animation keeps
			// playing after the skill stops.
			foreach (HurtAnimationObject obj in _hurtObjs.ToArray) {
				obj.stop ();
			}
			_hurtObjs.Clear ();
			base.stop ();
		}

		public override bool isDone ()
		{
			return _normalOver;
		}
		
		private bool checkMixAnimation (UnitHurtType type)
		{
			// Inner hurts never trigger the default animation. With limit off, every other hurt
			// does; with it on, the unit's UnitHurtAnimation flag decides.
			if (type == UnitHurtType.Inner) {
				return false;
			}
			
			if (!_limit) {
				return true;
			}
			
			bool result = unit.otherData.UnitHurtAnimation;
			
			if (!result) {
				return false;
			}
			
			return true;
		}

		public override void unitUnderAttack (UnitUnderAttackObject obj)
		{
			string blockName = HurtAnimationBlockName;
			
			if (_blockName != null) {
				blockName = _blockName;
			}

			unitUnderAttack (obj.sa, obj.type, blockName);
		}

		public override void addMixAnimation (UnitMixAnimationObject obj)
		{
			base.addMixAnimation (obj);
			
			SkeletonAnimation sa = obj.sa;
			
			if (sa == null) {
				return;
			}
			
			string blockName = HurtAnimationBlockName;
			
			// The request's own block name wins, then the skill's configured name, then the
			// default; a request that carries its own name is ignored when the skill has a
			// configured name.
			if (_blockName != null && obj.blockNameExist) {
				return;
			}
			
			if (_blockName != null) {
				blockName = _blockName;
			}
			
			if (obj.blockNameExist) {
				blockName = obj.blockName;
			}
			
			unitUnderAttack (sa, obj.type, blockName, obj.loop, obj.animationName);
		}

		private void unitUnderAttack (SkeletonAnimation sa, UnitHurtType type, string blockName = null, bool loop = false, string animation = null)
		{
			// Only the default block is gated by checkMixAnimation.
			if (blockName == HurtAnimationDisplay.HurtAnimationBlockName) {
				bool canMix = checkMixAnimation (type);
				
				if (!canMix) {
					return;
				}
			}
			
			HurtAnimationObject obj = null;
			
			// Reuses the object for this skeleton and block name, so each pair has at most one
			// object.
			foreach (HurtAnimationObject hurtObj in _hurtObjs.ToArray) {
				if (hurtObj.sa == sa && hurtObj.blockName == blockName) {
					obj = hurtObj;
					break;
				}
			}
			
			if (obj == null) {
				// A new object starts in Stay, which clears its track; if no name is found below,
				// it stays in Stay and the next update removes it.
				obj = new HurtAnimationObject ();
				obj.blockName = blockName;
				obj.mixLoop = loop;
				obj.hurtCount = _hurtCount;
				obj.trackIndex = _trackIndex;
				obj.startWithSa (sa);
				_hurtObjs.Add (obj);
			} else if (obj.mixLoop) {
				return;
			}
			
			// checkStatus succeeds only when the object is in Stay, so a hit during Mix or MixOver
			// does not restart the animation.
			if (obj.checkStatus ()) {
				string animationName = animation;
				
				if (animationName == null) {
					List<object> animations = null;
					
					if (_animationNames is List<object>) {
						animations = ObjectConvert.toList (_animationNames);
					} 
					
					if (animations != null && animations.Count > 0) {
						// Goes round-robin over the names, clamped in case the list got shorter:
						// with three names, successive hits play index 0, 1, 2, 0.
						_animationNameIndex = Mathf.Min (_animationNameIndex, animations.Count - 1);
						animationName = ObjectConvert.toString (animations [_animationNameIndex]);
						_animationNameIndex++;
						
						if (_animationNameIndex >= animations.Count) {
							_animationNameIndex = 0;
						}
					}
				}
				
				if (animationName == null) {
					return;
				}
				
				Hero hero = (Hero)this.unit;
				
				if (hero.instanceData.isBoss) {
					// Boss heroes use the name with the boss_ prefix, so hurt becomes boss_hurt.
					animationName = string.Format ("boss_{0}", animationName);
				}
				
				obj.resetWithAnimationName (animationName);
				
				if (blockName == HurtAnimationDisplay.HurtAnimationBlockName) {
					// Observers are told only about default-block animations, with the unit as the
					// posted object.
					noticeCenter.Post ("HurtAnimationDisplayStartMixNotification", unit);
				}
			}
		}

		public override void removeMixAnimation (UnitMixAnimationObject obj)
		{
			base.removeMixAnimation (obj);
			
			SkeletonAnimation sa = obj.sa;
			
			if (sa == null) {
				return;
			}
			
			string blockName = HurtAnimationBlockName;
			
			if (_blockName != null && obj.blockNameExist) {
				return;
			}
			
			if (_blockName != null) {
				blockName = _blockName;
			}
			
			if (obj.blockNameExist) {
				blockName = obj.blockName;
			}
			
			HurtAnimationObject targetObj = null;
			
			foreach (HurtAnimationObject hurtObj in _hurtObjs) {
				if (hurtObj.sa == sa && hurtObj.blockName == blockName) {
					targetObj = hurtObj;
					break;
				}
			}
			
			if (targetObj != null) {
				// Clearing mixLoop lets the object return to Stay at the end of its current fade
				// instead of starting again; the object is not stopped here.
				targetObj.mixLoop = false;
			}
		}

		public override void removeAllMixAnimation ()
		{
			foreach (HurtAnimationObject obj in _hurtObjs.ToArray) {
				obj.stop ();
			}
			
			_hurtObjs.Clear ();
		}

		#endregion
	}

	/// <summary>
	/// Playback state for one skeleton and block. Mix plays the animation for 80% of its length and
	/// MixOver fades its alpha to zero over the remaining 20%. The object then returns to Stay, or
	/// to Mix when mixLoop is set.
	/// </summary>
	class HurtAnimationObject
	{
		#region definitions of blocking

		public SkeletonAnimation sa;
		public string blockName;
		/// <summary>
		/// When true, a finished fade restarts the animation, and new hits on this object are
		/// ignored.
		/// </summary>
		public bool mixLoop;

		#endregion

		private float _currentMixDelay;
		private float _currentDelay;
		private float _mixDelay;
		private float _mixOverDelay;
		private string _animationName;
		private int _currentHurtCount;
		private int _hurtCount;

		private HurtAnimationDisplayStatus _status;

		internal int trackIndex = 1;

		public HurtAnimationObject ()
		{
			_currentHurtCount = 0;
			_hurtCount = 6;
			
			blockName = HurtAnimationDisplay.HurtAnimationBlockName;
			mixLoop = false;
		}

		internal int hurtCount {
			get {
				return _hurtCount;
			}
			set {
				_hurtCount = value;
				
				// Zero falls back to 6, the constructor's default.
				if (_hurtCount == 0) {
					_hurtCount = 6;
				}
			}
		}

		private HurtAnimationDisplayStatus status {
			get {
				return _status;
			}
			// Every status change resets the phase timer, and entering Mix or Stay also clears the
			// track.
			set {
				_status = value;
				_currentDelay = 0;
				
				if (_status == HurtAnimationDisplayStatus.Mix) {
					sa.clearTrack (trackIndex);
					
					Spine.TrackEntry entry = sa.setAnimationForTrack (trackIndex, _animationName, mixLoop);
					
					if (entry == null) {
						// If the animation cannot be set, this falls straight back to Stay through
						// the same setter, which clears the track again.
						status = HurtAnimationDisplayStatus.Stay;
					} else {
						// For a 1 s animation, it plays at full weight for 0.8 s and then fades
						// over 0.2 s.
						_mixDelay = entry.Animation.Duration * 0.8f;
						_mixOverDelay = entry.Animation.Duration * 0.2f;
					}
					
					_currentMixDelay = 0;
					_currentHurtCount = 0;
				} else if (_status == HurtAnimationDisplayStatus.Stay) {
					sa.clearTrack (trackIndex);
				}
			}
		}

		public void startWithSa (SkeletonAnimation sa)
		{
			this.sa = sa;
			status = HurtAnimationDisplayStatus.Stay;
		}
		
		public void update (float dt)
		{
			if (_status == HurtAnimationDisplayStatus.Mix) {
				_currentDelay += dt;
				_currentMixDelay += dt;
				
				if (_currentDelay >= _mixDelay) {
					status = HurtAnimationDisplayStatus.MixOver;
				}
			} else if (_status == HurtAnimationDisplayStatus.MixOver) {
				// Alpha falls linearly from 1 to 0 and is computed before dt is added, so 0.1 s
				// into a 0.2 s fade it is 0.5.
				float alpha = Mathf.Max (1 - _currentDelay / _mixOverDelay, 0f);
				
				Spine.TrackEntry current = sa.state.GetCurrent (trackIndex);
				
				if (current != null) {
					current.Alpha = alpha;
				}
				
				_currentDelay += dt;
				_currentMixDelay += dt;
				
				if (_currentDelay >= _mixOverDelay) {
					if (mixLoop) {
						status = HurtAnimationDisplayStatus.Mix;
					} else {
						status = HurtAnimationDisplayStatus.Stay;
					}
				}
			}
		}

		public void stop ()
		{
			sa.clearTrack (trackIndex);
			sa = null;
		}

		public bool checkStatus ()
		{
			// For the default block, a call made outside Stay counts a hit toward hurtCount; the
			// counter resets when Mix starts.
			if (blockName == HurtAnimationDisplay.HurtAnimationBlockName) {
				bool flag = false;
				
				if (_status == HurtAnimationDisplayStatus.Stay) {
					flag = true;
				} else {
					_currentHurtCount++;
					
					if (_currentHurtCount >= _hurtCount) {
						flag = true;
					}
				}
				
				if (!flag) {
					return false;
				}
			}
			
			return _status == HurtAnimationDisplayStatus.Stay;
		}

		public void resetWithAnimationName (string animationName)
		{
			_animationName = animationName;
			status = HurtAnimationDisplayStatus.Mix;
		}
		
		public bool isDone ()
		{
			return _status == HurtAnimationDisplayStatus.Stay;
		}
	}
}
