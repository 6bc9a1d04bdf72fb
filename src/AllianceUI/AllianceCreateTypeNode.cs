/*
 * Lets a player step through one alliance setting with a left and a right button and shows the
 * current value in a single label. The setType field picks what is stepped: a join-type index that
 * wraps around, a level kept between 1 and the number of user level configs, or a trophy count
 * that cannot go below zero. The fields bound in ConstructFromXML are used by the click handlers,
 * and the handlers are attached in ConstructFromResource and removed in Dispose. Callers read the
 * chosen join type back through getType.
 */
using FairyGUI;
using System;

namespace AllianceUI
{
	public class AllianceCreateTypeNode : GComponent
	{
		public const string URL = "ui://r7qfpu7elw7h6";

		public AllianceSetType setType;

		private AllianceJoinType _joinType;

		/// <summary>
		/// Index into AllianceCommon.DescDic. The lookups cast it to AllianceJoinType, so every
		/// value from 0 to Count-1 must be a key in that dictionary.
		/// </summary>
		public int desIndex;

		public int level;

		public int trophiesCount;

		public GImage bg;

		public GButton rightBtn;

		public GButton leftBtn;

		public GTextField desLabel;




		public AllianceCreateTypeNode()
		{
		}



		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.leftBtn.onClick.Add(new EventCallback0(this.leftBtnEvent));
			this.rightBtn.onClick.Add(new EventCallback0(this.rightBtnEvent));
			// Level starts at 1, the lowest value the left button allows.
			this.level = 1;
		}



		public override void Dispose()
		{
			// A new delegate to the same method compares equal to the one added in
			// ConstructFromResource, so this detaches that handler.
			this.leftBtn.onClick.Remove(new EventCallback0(this.leftBtnEvent));
			this.rightBtn.onClick.Remove(new EventCallback0(this.rightBtnEvent));
			base.Dispose();
		}



		private void leftBtnEvent()
		{
			string text = string.Empty;
			switch (this.setType)
			{
			case AllianceSetType.Join:
				// Wraps forward. With three descriptions, index 2 goes to 0 and index 0 goes to 1.
				if (this.desIndex < AllianceCommon.DescDic.Count - 1)
				{
					this.desIndex++;
				}
				else
				{
					this.desIndex = 0;
				}
				text = Common.LocalizedStringForKey(AllianceCommon.DescDic[(AllianceJoinType)this.desIndex], true);
				break;
			case AllianceSetType.NeedLevel:
				if (this.level > 1)
				{
					this.level--;
				}
				text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), this.level);
				break;
			default:
				// Floors at zero, while the right button raises the count with no upper bound.
				if (this.trophiesCount > 0)
				{
					this.trophiesCount--;
				}
				text = this.trophiesCount.toString(null);
				break;
			}
			this.desLabel.text = text;
		}



		private void rightBtnEvent()
		{
			string text = string.Empty;
			switch (this.setType)
			{
			case AllianceSetType.Join:
				// Steps the other way from the left button. With three descriptions, index 0 wraps
				// to 2.
				if (this.desIndex > 0)
				{
					this.desIndex--;
				}
				else
				{
					this.desIndex = AllianceCommon.DescDic.Count - 1;
				}
				text = Common.LocalizedStringForKey(AllianceCommon.DescDic[(AllianceJoinType)this.desIndex], true);
				break;
			case AllianceSetType.NeedLevel:
				// The number of level config entries sets the highest level that can be chosen.
				if (this.level < DataHandler<UserDataHandler>.Instance.GetUserLevelConfig().Count)
				{
					this.level++;
				}
				text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), this.level);
				break;
			default:
				this.trophiesCount++;
				text = this.trophiesCount.toString(null);
				break;
			}
			this.desLabel.text = text;
		}



		public AllianceJoinType getType()
		{
			return (AllianceJoinType)this.desIndex;
		}



		public void setDesType(string type)
		{
			this.desLabel.text = type;
		}



		public void setLevel(int lv)
		{
			this.level = lv;
			this.desLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), this.level);
		}



		/// <summary>
		/// Only changes the label text and leaves desIndex as it is, so getType does not follow
		/// this call.
		/// </summary>
		public void changeTypeCopy(AllianceJoinType joinType)
		{
			this.desLabel.text = Common.LocalizedStringForKey(AllianceCommon.DescDic[joinType], true);
		}



		public new static AllianceCreateTypeNode CreateInstance()
		{
			return (AllianceCreateTypeNode)UIPackage.CreateObject("AllianceUI", "AllianceCreateTypeNode");
		}



		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Binds fields by child index, so the order must match the component's layout in the
			// package.
			this.bg = (GImage)base.GetChildAt(0);
			this.rightBtn = (GButton)base.GetChildAt(1);
			this.leftBtn = (GButton)base.GetChildAt(2);
			this.desLabel = (GTextField)base.GetChildAt(3);
		}
	}
}
