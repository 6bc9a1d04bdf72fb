/*
 * A progress bar with an overlay bar and a text label. reloadExp sets both bars to the same value
 * and maximum and writes "exp/max", so the overlay only extends past the main bar when other code
 * raises its value alone, as relodExp does.
 */
using FairyGUI;

namespace EquipmentForgeUI
{
	/// <summary>
	/// ForgeExpBar
	/// </summary>
	public class ForgeExpBar : GProgressBar
	{
		public FairyGUI.GProgressBar addExpBar;
		public GTextField titleLabel;

		public const string URL = "ui://2yjnquunmgwbk";

		public ForgeExpBar()
		{
		}

		public void reloadExp(int exp, int maxExp)
		{
			this.value = exp;
			this.max = maxExp;
			addExpBar.value = exp;
			addExpBar.max = maxExp;
			titleLabel.text = ObjectConvert.toMPString(exp) + "/" + ObjectConvert.toMPString(maxExp);
		}

		public static ForgeExpBar CreateInstance()
		{
			return (ForgeExpBar)UIPackage.CreateObject("EquipmentForgeUI", "ForgeExpBar");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			addExpBar = (FairyGUI.GProgressBar)GetChildAt(1);
			titleLabel = (GTextField)GetChildAt(3);
		}
	}
}
