/*
 * Binds the battle screen's FairyGUI controller, children and transition to typed fields once the
 * component is built from package XML, and creates the component from the "Battle" package. Each
 * field is looked up by position, so the field order here follows the child order of the designed
 * component. Moving, adding or removing a child in the editor shifts every later index. The casts
 * then either throw InvalidCastException or bind the wrong node.
 */
using UnityEngine;
using FairyGUI;

namespace Battle
{
	public partial class BattleNode : GComponent
	{

		/** 逻辑状态控制器 */
		public FairyGUI.Controller bgStatus;
		/** 右滑动节点    // 倾斜>  */
		public Battle.SwingNode rightSwingNode;
		/** 背景图2 */
		public FairyGUI.GLoader bg2;
		/** 效果B- 底图 */
		public Battle.EffectSkeletonNode effectBottomNode;
		/** 左 ---- 英雄 */
		public Battle.HeroNode leftHeroNode;
		/** 右 ---- 英雄 */
		public Battle.HeroNode rightHeroNode;
		/** 效果A - 人物/英雄死亡 */
		public Battle.EffectSkeletonNode effectHeroNode;
		/** 效果C 火花等 */
		public Battle.EffectSkeletonNode effectMiddleNode;
		/** 效果B - 火花等 */
		public Battle.EffectSkeletonNode effectTopNode;
		/** 己方 玩家信息 */
		public Battle.UserInfoNode leftUserInfoNode;
		/** 敌方 玩家信息 */
		public Battle.UserInfoNode rightUserInfoNode;
		/** time */
		public FairyGUI.GTextField timeLabel;
		/** label on the center top of the screen */
		public FairyGUI.GTextField roundLabel;
		/** 上RoundB - Group层 */
		public Battle.TopRoundNode topRoundNode;
		/** 上Group层 */
		public FairyGUI.GGroup topGrounp;
		/** 背景图1 */
		public FairyGUI.GImage bg1;
		/** 左滑动节点  <  倾斜 */
		public Battle.SwingNode leftSwingNode;
		/** 装备技能点击图 */
		public Battle.EquipmentSkillButtonNodes equipmentSkillButtonNode;
		/** 射击英雄技能节点 */
		public Battle.ShootAndSkillNode shootAndSkillNode;
		/** 效果D - 提示 */
		public Battle.EffectSkeletonNode tipsNode;
		/** 引导遮罩节点 */
		public Battle.GuideMaskNode guideMaskNode;
		/** 震动动画 横向 */
		public FairyGUI.Transition shakeAnimation;


		public const string URL = "ui://14mji3uqe7i30";

		public static BattleNode CreateInstance()
		{
			
			// The cast succeeds only when the package is loaded and creates a BattleNode for this
			// item; otherwise the returned object is another GObject type and the cast throws.
			return (BattleNode)UIPackage.CreateObject("Battle","BattleNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// The base call must come first: it builds the children, controllers and transitions
			// that the index lookups below read.
			base.ConstructFromXML(xml);

			bgStatus = GetControllerAt(0);
			// Child indexes follow display order from back to front, so rightSwingNode at 0 is
			// drawn lowest and guideMaskNode at 19 is drawn over everything else.
			rightSwingNode = (Battle.SwingNode)GetChildAt(0);
			bg2 = (FairyGUI.GLoader)GetChildAt(1);
			effectBottomNode = (Battle.EffectSkeletonNode)GetChildAt(2);
			leftHeroNode = (Battle.HeroNode)GetChildAt(3);
			rightHeroNode = (Battle.HeroNode)GetChildAt(4);
			effectHeroNode = (Battle.EffectSkeletonNode)GetChildAt(5);
			effectMiddleNode = (Battle.EffectSkeletonNode)GetChildAt(6);
			effectTopNode = (Battle.EffectSkeletonNode)GetChildAt(7);
			leftUserInfoNode = (Battle.UserInfoNode)GetChildAt(8);
			rightUserInfoNode = (Battle.UserInfoNode)GetChildAt(9);
			timeLabel = (FairyGUI.GTextField)GetChildAt(10);
			roundLabel = (FairyGUI.GTextField)GetChildAt(11);
			topRoundNode = (Battle.TopRoundNode)GetChildAt(12);
			topGrounp = (FairyGUI.GGroup)GetChildAt(13);
			bg1 = (FairyGUI.GImage)GetChildAt(14);
			leftSwingNode = (Battle.SwingNode)GetChildAt(15);
			equipmentSkillButtonNode = (Battle.EquipmentSkillButtonNodes)GetChildAt(16);
			shootAndSkillNode = (Battle.ShootAndSkillNode)GetChildAt(17);
			tipsNode = (Battle.EffectSkeletonNode)GetChildAt(18);
			guideMaskNode = (Battle.GuideMaskNode)GetChildAt(19);
			shakeAnimation = GetTransitionAt(0);
		}
	}
}
