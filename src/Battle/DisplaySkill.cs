/*
 * Base for buff and debuff displays shown on a hero. initialize reads an optional status type and
 * a duration. startWithUnit draws a buff id from battle input, picks the hero that carries the
 * buff, and adds a buff under that id. stop resets that buff. Subclasses end the skill by setting
 * _normalOver.
 */
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

using FairyGUI;

namespace Battle
{
	public class DisplaySkill : SkillInterval
	{
		protected string _buffStatusType;
		
		protected Hero _buffAddHeroNode;
		protected int _buffId;
		
		// 子类继承的 valiable
		protected bool _normalOver;
		
		public DisplaySkill()
		{
		}
		
		public override void initialize (Dictionary<string, object> parameters)
		{
			base.initialize (parameters);
			
			_buffStatusType = DictionaryConvert.stringValue(parameters, "buffStatusType" , null);
			_duration = DictionaryConvert.floatValue(parameters, "duration", 0f);
		}
		
		public override void startWithUnit (Unit unit)
		{
			base.startWithUnit (unit);
			
			Hero unitHero = (Hero)this.unit;
			
			// A new id on each start lets stop reset exactly this buff instance.
			_buffId = unitHero.battleData.battleInput.GetBuffId();
			
			getBuffAddHeroNode();
			
			if (_buffStatusType != null)
			{
				_buffAddHeroNode.heroNode.addBuff(_buffId , _buffStatusType , _duration);
			}
		}
		
		// target 增益 还是 自已加成状态
		protected virtual void getBuffAddHeroNode()
		{
			Hero unitHero = (Hero)unit;
			_buffAddHeroNode = unitHero;
		}
		
		public override void stop ()
		{
			// A null status type means startWithUnit added nothing, so there is nothing to reset.
			if (_buffStatusType != null)
			{
				_buffAddHeroNode.heroNode.resetBuff(_buffId);
			}
		}
		
		public override bool isDone ()
		{
			return _normalOver;
		}
	}
}
