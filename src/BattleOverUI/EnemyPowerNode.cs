/*
 * Wraps a small enemy panel component and exposes its start, win and lose transitions as play
 * methods, leaving the caller to pick which one runs.
 */
using FairyGUI;

namespace BattleOverUI
{
	public class EnemyPowerNode : GComponent
	{
		public const string URL = "ui://0b5tx5ogkew130";

		public GComponent PowerNode;
		public GTextField nameLabel;
		public Transition WinAnimation;
		public Transition LoseAnimation;
		public Transition StartAnimation;

		public static EnemyPowerNode CreateInstance()
		{
			return (EnemyPowerNode) UIPackage.CreateObject("BattleOverUI","EnemyPowerNode");
		}

		/// <summary>
		/// Binds children and transitions by index, so the package layout order must match these
		/// calls.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			PowerNode = (GComponent)GetChildAt(0);
			nameLabel = (GTextField)GetChildAt(1);
			WinAnimation = GetTransitionAt(0);
			LoseAnimation = GetTransitionAt(1);
			StartAnimation = GetTransitionAt(2);
		}

		public void playStartAni()
		{
			StartAnimation.Play();
		}

		public void playWinAni()
		{
			WinAnimation.Play();
		}

		public void playLoseAni()
		{
			LoseAnimation.Play();
		}
	}
}
