/*
 * One manto row in a visit. Assigning mantoVisitData shows a decoration, the manto id, an icon for
 * the ore being produced, and a looping Spine foreman. The decoration is a Spine effect in
 * decorationAniGraph when its config has one, and a loader image otherwise. A decoration or
 * foreman id of 0 means none is shown.
 */
using UIWidgets;
using FairyGUI;
using EducationUI;
using CommonUI;
using ConfigData;
using GameLib.NotificationCenter;
using Spine.Unity;

namespace VisitUI
{
	public class VisitMantoCellNode : GComponent
	{
		MantoVisitData _mantoVisitData;
		/// <summary>
		/// Spine animations are created in Reload and are only held in these fields.
		/// </summary>
		SkeletonAnimation _decorationSa;
		SkeletonAnimation _sa;
		public MantoVisitData mantoVisitData { 
			get {
				return _mantoVisitData;
			}
			set{
				_mantoVisitData = value;
				Reload ();
			}
		}

		public const string URL = "ui://a7hat09kejct25";

		public GImage montoBackground;
		public GImage mantoTop;
		public GImage mantoDown;
		public GLoader mantoDecoraiton;
		public GGraph decorationAniGraph;
		public GImage mantoLayerBg;
		public GTextField mantoLayerLabel;
		public GGraph foremanGraph;
		public GLoader mantoLayerIcon;

		void Reload()
		{
			int decorationId = _mantoVisitData.decorationConfigId;
			if (decorationId != 0) {
				DecorationConfig decConfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData (decorationId);
				if (decConfig.HasEft) {
					// Decoration id 12 gives "eft_dec_12", which loops "dec1" on track 0.
					string name =  string.Format("eft_dec_{0}",decConfig.Id);
					_decorationSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(name, 2f, decorationAniGraph);
					_decorationSa.setAnimationForTrack(0, "dec1", true,0f);
				} else {
					mantoDecoraiton.url = decConfig.BackGroundUrl;
				}
			}
			mantoLayerLabel.text = ObjectConvert.toString (_mantoVisitData.id);
			// The layer label shows the manto id, and the same id reads the cached MantoData.
			MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData (_mantoVisitData.id);

			OreData oreData = mantoData.productOreData;
			if (oreData != null) {
				OreConfig oreConfig = DataHandler<OreDataHandler>.Instance.GetConfigData (oreData.id);
				mantoLayerIcon.url = oreConfig.LayerUrl;
			} else {
				// When no ore is produced, a fixed default layer icon is shown.
				mantoLayerIcon.url = "ui://OreIconUI/MantoLayerIcon0";
			}
				
			int foremanId = _mantoVisitData.foremanConfigId;
			if (foremanId != 0) {
				// Foreman config id 5 gives "Foreman5", which loops watch_hold1.
				string name =  "Foreman" + _mantoVisitData.foremanConfigId;
				_sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(name, 2f, foremanGraph);
				_sa.setAnimation("watch_hold1",true);
			}
			}

		public static VisitMantoCellNode CreateInstance ()
		{
			return (VisitMantoCellNode)UIPackage.CreateObject("VisitUI", "VisitMantoCellNode");
		} 

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices follow the child order of the package layout; reordering the children there
			// breaks these casts.
			montoBackground = (GImage)GetChildAt(0);
			mantoTop = (GImage)GetChildAt(1);
			mantoDown = (GImage)GetChildAt(2);
			mantoDecoraiton = (GLoader)GetChildAt(3);
			decorationAniGraph = (GGraph)GetChildAt(4);
			mantoLayerBg = (GImage)GetChildAt(5);
			mantoLayerLabel = (GTextField)GetChildAt(6);
			foremanGraph = (GGraph)GetChildAt(7);
			mantoLayerIcon = (GLoader)GetChildAt(8);
		}
	}
}
