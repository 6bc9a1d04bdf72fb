/*
 * Shows an equipment item's name, icon, stars, level and experience, and plays Spine effects for
 * upgrades. ConstructFromResource loads three skeleton animations into their graphs and records
 * the level node's background page. playUpgradeEffect compares that recorded page with the current
 * one to decide whether the level animation plays too. reload must run before
 * playUpgradeStarAnimation or relodExp, because both read the stored data.
 */
using Spine.Unity;
using Spine;
using FairyGUI;
using DG.Tweening;

namespace EquipmentForgeUI
{
	/// <summary>
	/// EquipmentInfoNode
	/// </summary>
	public class EquipmentInfoNode : GComponent
	{
		public bool isPlayEffect = false;
		private SkeletonAnimation _levelSa;
		private SkeletonAnimation _upgradeSa;
		private SkeletonAnimation _upgradeStarSa;

		private IEquipmentData _equipmentData;
		public ForgeNode forgeNode;
		public FairyGUI.GTextField equeipmentName;
		public GLoader equipmentIcon;
		public GComponent starNode;
		public GLabel levelNode;
		public GGraph saGraph;
		public GGraph equipmentGraph;
		public ForgeExpBar expBar;
		public GGraph starSaGraph;
		private CommonUI.EquipmentLevelNode _levelNode;
		private float _saTime;
		/// <summary>
		/// Holds the level background page seen at the last upgrade effect, so a different current
		/// page means the background changed since then.
		/// </summary>
		private string _oldPage;


		public const string URL = "ui://2yjnquunl8x15";

		public EquipmentInfoNode()
		{

		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}

		void awake()
		{
            _levelSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_268", 2, saGraph);
			_upgradeSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_231", 2, equipmentGraph);
            _upgradeStarSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_265", 2, starSaGraph);
			_levelNode = levelNode as CommonUI.EquipmentLevelNode;

			_oldPage = _levelNode.bgStatus.selectedPage;
		}

		public void reload(IEquipmentData data)
		{
			_equipmentData = data;

			// The star effect graph is hidden on every reload until a star animation starts.
			starSaGraph.visible = false;

			equeipmentName.text = Common.LocalizedStringForKey(data.Config.GetObjectData.Title);
			equipmentIcon.url = data.Config.GetObjectData.FullUrl;
			CommonUI.StarGradeNode node = starNode as CommonUI.StarGradeNode;
			node.reload(data.Grade);
			
			_levelNode.reload(data.Level);
			
			// Both bars are reset to the stored experience, which clears any preview left by
			// relodExp.
			expBar.addExpBar.visible = true;
			expBar.reloadExp(data.Exp, data.MaxExp);
		}

		public void playUpgradeEffect()
		{
			_upgradeSa.setAnimation("ui1",false);

			if(_oldPage != _levelNode.bgStatus.selectedPage)
			{
				// The level animation name is the level node's index minus one, so index 3 plays
				// ui2.
				_levelSa.setAnimation("ui" + (_levelNode.index - 1), false);
			}
		_oldPage = _levelNode.bgStatus.selectedPage;
		}

		public void playUpgradeStarAnimation()
		{
			// Animation names are grade minus one, so grade 4 plays ui3.
			string name = "ui" + (_equipmentData.Grade - 1);
			starSaGraph.visible = true;
			float time = _upgradeStarSa.setAnimation(name, false);
			starNode.visible = false;
			Sequence seq = this.CreateSequence();
			// The static stars stay hidden for the animation length plus 1.5 seconds. After that,
			// forgeNode reloads with the data and the stars return, so forgeNode must be set
			// before this runs.
			seq.AppendInterval(time + 1.5f);
			seq.OnComplete(()=>{
				forgeNode.reload(_equipmentData);
				starNode.visible = true;
				starSaGraph.visible = false;
			});
		}

		public void relodExp(int addExp)
		{
			// Previews gained experience without changing the data. With exp 300 and addExp 50,
			// the overlay bar and the label show 350, while the main bar keeps 300.
			int afterAddExp = _equipmentData.Exp + addExp;
			expBar.addExpBar.value = afterAddExp;
			expBar.titleLabel.text = ObjectConvert.toMPString(afterAddExp) + "/" + ObjectConvert.toMPString(_equipmentData.MaxExp);
		}

		public static EquipmentInfoNode CreateInstance()
		{
			return (EquipmentInfoNode)UIPackage.CreateObject("EquipmentForgeUI", "EquipmentInfoNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			equeipmentName = (GTextField)GetChildAt(0);
			equipmentIcon = (GLoader)GetChildAt(1);
			starNode = (GComponent)GetChildAt(2);
			levelNode = (GLabel)GetChildAt(3);
			saGraph = (GGraph)GetChildAt(4);
			equipmentGraph = (GGraph)GetChildAt(5);
			expBar = (ForgeExpBar)GetChildAt(6);
			starSaGraph = (GGraph)GetChildAt(8);
		}
	}
}
