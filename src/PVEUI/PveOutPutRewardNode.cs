/*
 * Output or reward badge whose style page depends on the object type: "food" for food, and "exp"
 * or "gold" for resources. reload takes either a production line, shown as an amount per formatted
 * time, or an ObjectKeyCount. The formatter lives from ConstructFromResource until Dispose.
 */
using System;
using FairyGUI;

namespace PVEUI
{
	public class PveOutPutRewardNode:GComponent
	{
		public ObjectKeyCount objKeyCount;

		public Controller status;
		public GImage background;
		public GTextField count;
		public GLoader resourceIcon;
		public const string URL = "ui://m8hjm7w97zxj29";

		private DateTimeFormatter _dateTimeFormatter;

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			Awake ();
		}

		public override void Dispose()
		{
			OnDestroy ();
			base.Dispose ();
		}

		void OnDestroy()
		{
			_dateTimeFormatter.Dispose ();
			_dateTimeFormatter = null;
		}

		void Awake()
		{
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter (DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 1);
		}

		public void reload(ProductLineConfig data)
		{
			this.count.text = "+" + data.ObjectCount + "/" + _dateTimeFormatter.GetFormatString (data.Time);

			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (data.ObjectKey);
			setReward (config);
		}

		/// <summary>
		/// Unlike the production-line overload, this shows the raw count with no time span, e.g.
		/// "+120".
		/// </summary>
		public void reload(ObjectKeyCount obj)
		{
			this.objKeyCount = obj;
			this.count.text = "+"+ obj.Count;

			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (obj.Key);
			
			setReward (config);
		}

		/// <summary>
		/// For types other than food and resource, the page stays unchanged and only the icon
		/// updates.
		/// </summary>
		void setReward(ObjectConfig objectData)
		{
			if (objectData.Type == "food") {
				status.selectedPage = "food";
			} else if (objectData.Type == "resource") {
				status.selectedPage = objectData.Key == "resourceExp"?"exp":"gold";
			}

			resourceIcon.icon = objectData.FullUrl;
		}

		public new static PveOutPutRewardNode CreateInstance()
		{
			return (PveOutPutRewardNode)UIPackage.CreateObject("PVEUI","PveOutPutRewardNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = base.GetControllerAt(0);
			background = (GImage)base.GetChildAt(0);
			count = (GTextField)base.GetChildAt(1);
			resourceIcon = (GLoader)base.GetChildAt(2);
		}
	}
}
