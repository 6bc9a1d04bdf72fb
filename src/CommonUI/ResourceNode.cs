/*
 * Shows one resource's count next to a plus button that opens the shop window. Assigning
 * ResourceData redraws the count and re-evaluates the button's red point. Three notification
 * handlers registered in Awake repeat those refreshes later, and Dispose removes all of them. Red
 * point visibility follows a stored user-defaults flag. Clicking the button clears that flag and
 * posts a notification, so every live ResourceNode re-reads it.
 */
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using ButtonUI;

namespace CommonUI
{
	public class ResourceNode : GComponent
	{
        /// <summary>
        /// 刷新资源红点通知
        /// </summary>
        private const string RefreshResourceNodeRedPointNotification = "RefreshResourceNodeRedPointNotification";

        private ResourceData _resourceData;
		/// <summary>
		/// Typed view of shopBtn, needed for its redPoint child. Awake requires the child at index
		/// 3 to be a GreenPlusButton, because the as-cast gives null otherwise.
		/// </summary>
		private GreenPlusButton _shopBtn;

		public Controller status;
		public Controller plusBtnStatus;
		public GImage background;
		public GLoader resourceIcon;
		public GTextField count;
		public GButton shopBtn;

		public const string URL = "ui://qplaitbvqklxtaeg";

		public ResourceData ResourceData
		{
			get { return _resourceData; }
			set
            {
                // Both refreshes run on every assignment. With null data, Reload returns early and
                // leaves the previous count text in place.
                _resourceData = value;
                Reload ();
                ReloadRedPoint();
            }
		}

		public override void ConstructFromResource()
		{
			// The base call builds the children and calls ConstructFromXML, so the public fields
			// are filled before Awake reads shopBtn.
			base.ConstructFromResource();
			Awake();
		}

		private void Awake()
		{
			_shopBtn = shopBtn as GreenPlusButton;
			_shopBtn.onClick.Add(ShowShopWindowEvent);

			// Registering with this as the owner lets OnDestroy remove each handler by name and
			// owner.
			NotificationCenter.Default.Register ("ResourceDataReload", this, (msg) => {
				Reload ();
			});

            NotificationCenter.Default.Register ("RefreshPackResult", this, (msg) => {
                // UserInfo is converted to a string, and only the "gold" id refreshes the red
                // point.
                var id = ObjectConvert.toString(msg.UserInfo);
                if (id == "gold")
                {
                    ReloadRedPoint();
                }
            });

			NotificationCenter.Default.Register (RefreshResourceNodeRedPointNotification, this, (msg) => {
				ReloadRedPoint();
			});
		}
        
		public void Reload()
		{
			if (ObjectConvert.isNull (_resourceData)) {
				return;
			}
			count.text = ObjectConvert.toMPString(_resourceData.ShowCount);
		}

		private void ReloadRedPoint()
		{
			// Skips work when the node has no display object or it is already disposed.
			if(displayObject == null || displayObject.isDisposed)
			{
				return;
			}

			// Only the node whose data has Id 1 shows this red point; StatusBarNode binds key 1 to
			// its gold node.
			if (ObjectConvert.isNull (_resourceData) || _resourceData.Id != 1) {
				return;
			}

			// Until guide 51 is complete, the red point keeps whatever visibility it already had;
			// it is not hidden.
			if (!DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51))
			{
				return;
			}

			_shopBtn.redPoint.visible = Common.BoolFromUserDefaults ("IsRefreshPackRefreshTimegold");
		}

		public override void Dispose ()
		{
			// Handlers are removed before the base teardown, so no notification reaches a disposed
			// node.
			OnDestroy ();
			base.Dispose ();
		}

		private void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister ("ResourceDataReload", this);
            NotificationCenter.Default.RemoveRegister("RefreshPackResult", this);
            NotificationCenter.Default.RemoveRegister(RefreshResourceNodeRedPointNotification, this);
        }


		private void ShowShopWindowEvent()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<ShopWindow> ();

			// The flag is cleared before posting, so every node that re-reads it in ReloadRedPoint
			// hides its red point.
			Common.SetBoolToUserDefaults(false, "IsRefreshPackRefreshTimegold");
			NotificationCenter.Default.Post(RefreshResourceNodeRedPointNotification);
		}

		public static ResourceNode CreateInstance()
		{
			return (ResourceNode)UIPackage.CreateObject("CommonUI", "ResourceNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			plusBtnStatus = GetControllerAt(1);
			background = (GImage)GetChildAt(0);
			resourceIcon = (GLoader)GetChildAt(1);
			count = (GTextField)GetChildAt(2);
			shopBtn = (GButton)GetChildAt(3);
		}
	}
}
