/*
 * Resource badge that shows an amount, an icon and an exp or resource style. reload takes either a
 * production line config, shown as an amount per formatted time span, or an ObjectKeyCount. The
 * DateTimeFormatter is created in ConstructFromResource and disposed in Dispose.
 */
using System;
using FairyGUI;

namespace PVEUI
{
	public class PVEResNode:GComponent
	{
		public ObjectKeyCount objKeyCount;

		private DateTimeFormatter _dateTimeFormatter;

		public Controller status;
		public GImage background;
		public GTextField count;
		public GLoader resourceIcon;
		public const string URL = "ui://m8hjm7w9hhzan";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			Awake ();
		}

		/// <summary>
		/// OnDestroy runs before base.Dispose and disposes the formatter, so ConstructFromResource
		/// must have run.
		/// </summary>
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

		/// <summary>
		/// The text reads "+count/duration", using the formatter's string for data.Time. The page
		/// is "exp" only for the key resourceExp and "resource" for any other key.
		/// </summary>
		public void reload(ProductLineConfig data)
		{
			this.count.text = "+" + data.ObjectCount + "/" + _dateTimeFormatter.GetFormatString (data.Time);

			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (data.ObjectKey);
			resourceIcon.icon = config.FullUrl;

			status.selectedPage = config.Key == "resourceExp"?"exp":"resource";
		}

		/// <summary>
		/// Stores obj and formats the count with ObjectConvert.toMPString; no time part is shown.
		/// </summary>
		public void reload(ObjectKeyCount obj)
		{
			this.objKeyCount = obj;
			this.count.text = "+" + ObjectConvert.toMPString (obj.Count) ;

			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (obj.Key);
			resourceIcon.icon = config.FullUrl;

			status.selectedPage = config.Key == "resourceExp"?"exp":"resource";
		}

		public new static PVEResNode CreateInstance()
		{
			return (PVEResNode)UIPackage.CreateObject("PVEUI","PVEResNode");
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
