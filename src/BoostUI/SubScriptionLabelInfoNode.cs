/*
 * Shows the subscription's legal text. The first label is filled with the subscription price, and
 * link clicks in two labels open the auto-subscription page, the terms of use or the privacy
 * policy. Awake runs once, after the base construction has bound the label fields in
 * ConstructFromXML.
 */
namespace BoostUI
{
	using FairyGUI;
	using GameLib.NotificationCenter;
	using UnityEngine;
	using UnityEngine.Purchasing;

	public class SubScriptionLabelInfoNode : GComponent
	{
		private VipData _vipData;

		public const string URL = "ui://i66vpns0l9z347";
		public GRichTextField infoLabel1;
		public GRichTextField infoLabel2;
		public GRichTextField infoLabel3;
		public GRichTextField infoLabel4;
		public GRichTextField infoLabel5;
		public GRichTextField infoLabel6;

		public SubScriptionLabelInfoNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		private void Awake()
		{
			_vipData = DataHandler<VipDataHandler>.Instance.GetVip4Data();
            var shopConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(5);
            // The price comes from the store's localized string when the IAP manager returns the
            // product, else from "$ " plus the price in the shop config.
            var product = SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(shopConfig.ProductIdentifier);
            string buyPrice = product.isNull() ? string.Format(Common.LocalizedStringForKey("$ {0}"), shopConfig.Price) : product.metadata.localizedPriceString;
            infoLabel1.text = string.Format(Common.LocalizedStringForKey("subscriptioninfodesc1"), buyPrice);
            infoLabel2.onClickLink.Add(Link2Event);
            infoLabel6.onClickLink.Add(Link6Event);
        }

		private void Link2Event()
		{
            Application.OpenURL(CommonConfig.GameAutoSubUrl);
        }

        /// <summary>
        /// The clicked link's data is compared with each configured URL wrapped in ‘ ’ quotes. A
        /// match opens that URL, and any other link data is ignored.
        /// </summary>
        private void Link6Event(EventContext context)
        {
            var TermsOfUseUrlStr = string.Format("‘{0}’", CommonConfig.GameTermsOfUseUrl);
            var GamePrivacyPolicyUrlStr = string.Format("‘{0}’", CommonConfig.GamePrivacyPolicyUrl);
            if (context.data.toString().CompareTo(TermsOfUseUrlStr) == 0)
                Application.OpenURL(CommonConfig.GameTermsOfUseUrl);
            if (context.data.toString().CompareTo(GamePrivacyPolicyUrlStr) == 0)
                Application.OpenURL(CommonConfig.GamePrivacyPolicyUrl);
        }

        public static SubScriptionLabelInfoNode CreateInstance()
        {
            return (SubScriptionLabelInfoNode)UIPackage.CreateObject("BoostUI", nameof(SubScriptionLabelInfoNode));
		}

		/// <summary>
		/// The six rich-text labels are the first six children, in order.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			infoLabel1 = (GRichTextField)GetChildAt(0);
			infoLabel2 = (GRichTextField)GetChildAt(1);
			infoLabel3 = (GRichTextField)GetChildAt(2);
			infoLabel4 = (GRichTextField)GetChildAt(3);
			infoLabel5 = (GRichTextField)GetChildAt(4);
			infoLabel6 = (GRichTextField)GetChildAt(5);
		}
	}
}
