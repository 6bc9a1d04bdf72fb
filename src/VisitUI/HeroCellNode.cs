/*
 * A list cell that shows one foreman. Assigning ForemanData fills the avatar, star count,
 * localized title and four stat labels from the foreman's config. The view button asks the owning
 * VisitHeroWindow to show that foreman.
 */
using UIWidgets;
using FairyGUI;
using EducationUI;
using CommonUI;
using ConfigData;
using GameLib.NotificationCenter;
using ConfigData;

namespace VisitUI
{
    public class HeroCellNode : GComponent
	{
		public VisitHeroWindow heroWindow { get; set;}
		public VisitData VisitData;
		private ForemanData _foremanData;
		/// <summary>
		/// Every assignment reloads the whole cell, even when the value is unchanged.
		/// </summary>
		public ForemanData ForemanData {
			get { return _foremanData;}
			set {
				_foremanData = value;
				Reload();
			}
		}

		public const string URL = "ui://a7hat09kyfk61g";

		public GImage background;
		public GComponent heroIconNode;
		public GTextField heroNameLabel;
		public GButton viewButton;
		public GComponent armorIconNode;
		public GComponent weaponIconNode;
		public GComponent healthNode;
		public GComponent damageNode;
		public GComponent bulletCountNode;
		public GComponent bulletFillNode;
		/// <summary>
		/// Awake runs after the base construction has bound the child fields, so viewButton is
		/// already set when its click handler is added.
		/// </summary>
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake ();
		}
		public override void Dispose ()
		{
			OnDestroy ();
			base.Dispose ();
		}



		void Awake ()
		{
			viewButton.onClick.Add(ViewBtnEvent);
		}

		void OnDestroy ()
		{

		}
				
		void Reload()
		{
			// The casts require the icon and stat children to be created as these specific
			// component classes.
			BattlePrepareHeroCellHeroIconNode node = heroIconNode as BattlePrepareHeroCellHeroIconNode;
			ForemanAvatarNode avatarNode = node.iconNode as ForemanAvatarNode;
			avatarNode.avatarIcon.url = _foremanData.FullHeadUrl;
			StarGradeNode starNode = avatarNode.starNode;
			// One star list item per grade point; grade 3 shows three stars.
			starNode.list.numItems = _foremanData.Grade;
			heroNameLabel.text = Common.LocalizedStringForKey(_foremanData.GetObjectData.Title);
			int Damage = _foremanData.Config.Damage;    
			int Health = _foremanData.Config.Health;
			int BulletCount = _foremanData.Config.BulletCount; 
			float FillTime = (float)_foremanData.Config.FillTime;
			AttributeNode damageNode1 = damageNode as AttributeNode;
			AttributeNode healthNode1 = healthNode as AttributeNode;
			AttributeNode bulletCountNode1 = bulletCountNode as AttributeNode;
			AttributeNode bulletFillNode1 = bulletFillNode as AttributeNode;
			damageNode1.valueLabel.text = ObjectConvert.toString (Damage);
			healthNode1.valueLabel.text = ObjectConvert.toString (Health);
			bulletCountNode1.valueLabel.text = ObjectConvert.toString(BulletCount);
			// Fill time is followed by a space and the TimeUnitS text.
			bulletFillNode1.valueLabel.text = ObjectConvert.toString(FillTime) + " " +ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
		}

		void ViewBtnEvent()
		{
			// heroWindow must be set by the owner before the button is clicked.
			heroWindow.ReloadForeman (_foremanData);
		}

		public static HeroCellNode CreateInstance ()
		{
			return (HeroCellNode)UIPackage.CreateObject("VisitUI", "HeroCellNode");
		} 

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices follow the child order of the package layout; reordering the children there
			// breaks these casts.
			background = (GImage)GetChildAt(0);
			heroIconNode = (GComponent)GetChildAt(1);
			heroNameLabel = (GTextField)GetChildAt(2);
			viewButton = (GButton)GetChildAt(3);
			armorIconNode = (GComponent)GetChildAt(4);
			weaponIconNode = (GComponent)GetChildAt(5);
			healthNode = (GComponent)GetChildAt(6);
			damageNode = (GComponent)GetChildAt(7);
			bulletCountNode = (GComponent)GetChildAt(8);
			bulletFillNode = (GComponent)GetChildAt(9);
		}
	}
}
