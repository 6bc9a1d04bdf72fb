/*
 * Loops tntBtnAni while the bound entry's id is above 2 and stops it for lower ids or null data;
 * every assignment to MantoData reapplies this, and Dispose drops the reference.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class MantoUnlockedNode : FairyGUI.GButton
	{
		MantoData _mantoData;

		public GTextField tipsLabel;
		public GImage tntBtn;
		public Transition tntBtnAni;
		public const string URL = "ui://i5c3g3lsc3lw29";

		public MantoData MantoData
		{
			get
			{
				return _mantoData;
			}
			set
			{
				_mantoData = value;
				Reload();
			}
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		void Awake()
		{
			
		}

		void OnDestroy()
		{
			_mantoData = null;
		}

		void Reload()
		{
			// Null data, including a cleared binding, stops the transition.
			if (_mantoData == null)
			{
				tntBtnAni.Stop();
				return;
			}
			
			if (_mantoData.id > 2)
			{
				// A repeat count of -1 keeps it looping.
				tntBtnAni.Play(-1, 0, null);
			}
			else
			{
				tntBtnAni.Stop();
			}
		}

		public static MantoUnlockedNode CreateInstance()
		{
			return (MantoUnlockedNode)UIPackage.CreateObject("EducationUI", "MantoUnlockedNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			tipsLabel = (GTextField)GetChildAt(0);
			tntBtn = (GImage)GetChildAt(1);
			tntBtnAni = GetTransitionAt(0);
		}
	}
}
