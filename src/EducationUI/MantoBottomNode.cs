/*
 * Sets the three bottom-strip loaders to background images chosen from the count of Manto configs.
 * The first index matches what a cell with id count + 1 gets in MantoCellNode: count 30 gives 5
 * here and (31 - 1) % 26 + 1 = 5 there. The other two loaders take the next indices in the cycle.
 */
using FairyGUI;

namespace EducationUI
{
	public class MantoBottomNode : GComponent
	{
		public GLoader bottomBg1;
		public GLoader bottomBg2;
		public GLoader bottomBg3;

		public const string URL = "ui://i5c3g3lsdgef1q";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.Awake();
		}

		private void Awake()
		{
			int i = DataHandler<MantoDataHandler>.Instance.MantoConfigs.Count;
			// With 26 backgrounds cycling, count 26 gives j = 1 and count 30 gives j = 5; the next
			// two indices wrap back to 1 past 26.
			int j = i % 26 + 1;
			this.bottomBg1.icon = System.String.Format("ui://MantoBgUI/MantoBg{0}", j);
			// Each following index is the previous one % 26 + 1, so j = 26 gives 1 here and 2 on
			// the next line, and j = 25 gives 26 then 1.
			this.bottomBg2.icon = System.String.Format("ui://MantoBgUI/MantoBg{0}", j % 26 + 1);
			this.bottomBg3.icon = System.String.Format("ui://MantoBgUI/MantoBg{0}", (j + 1) % 26 + 1);
		}

		public static MantoBottomNode CreateInstance()
		{
			return (MantoBottomNode)UIPackage.CreateObject("EducationUI", "MantoBottomNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// base.ConstructFromResource builds the children and runs this method before Awake is
			// called, so the three loaders are set by the time Awake reads them.
			this.bottomBg1 = (GLoader)this.GetChildAt(0);
			this.bottomBg2 = (GLoader)this.GetChildAt(1);
			this.bottomBg3 = (GLoader)this.GetChildAt(2);
		}
	}
}
