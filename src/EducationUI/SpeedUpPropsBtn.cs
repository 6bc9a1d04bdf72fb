/*
 * Button that opens SpeedUpPropsWindow, shows a red point while any unlocked speed-up prop has a
 * count above zero, and lists the speed-ups now in effect as icons. Reload recomputes both the red
 * point and the list. Awake assigns the list renderer before the first Reload, then registers four
 * notifications that call Reload; OnDestroy removes all four when Dispose runs. The list holds an
 * optional all-ore icon first, then one icon per single-ore prop, and ListItemRenderer maps
 * indexes using the flags Reload stores.
 */
using GameLib.NotificationCenter;
using FairyGUI;
using GameHTTP;
using System.Collections.Generic;
namespace EducationUI
{
	public partial class SpeedUpPropsBtn : GButton
	{
        public GTextField speedup;
        public GImage redPoint;
        public GList statusList;
        public const string URL = "ui://i5c3g3lsgqjrtadis8";
		public SpeedUpPropsBtn()
		{}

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

        private bool _hasAllSpeedUp;
        private bool _hasProps;
        private List<SpeedUpPropsData> _speedUpProps;
        private void Awake()
        {
            onClick.Add(SpeedUpPropsBtnEvent);
            statusList.itemRenderer = ListItemRenderer;
            Reload();

            NotificationCenter.Default.Register("SpeedUpPropsUseResult", this, (NotificationMessage msg) =>
            {
                WebSocketMessage message = msg.UserInfo as WebSocketMessage;
                // A failed use reply leaves the display unchanged. Only NO_ERROR triggers Reload.
                if (message.ErrorCode != ServerErrorCode.NO_ERROR)
                {
                    return;
                }
                Reload();
            });

            NotificationCenter.Default.Register("TimeRewardGetRewardNotification", this, (NotificationMessage msg) =>
            {
                Reload();
            });

            NotificationCenter.Default.Register("SpeedUpEndNotification", this, (NotificationMessage msg) =>
            {
                Reload();
            });

            NotificationCenter.Default.Register("UnlockSystemReloadData", this, (NotificationMessage msg) =>
            {
                string id = ObjectConvert.toString(msg.Source, null);
                // Unlock messages for other systems are ignored. Only a Source that converts to
                // "speedupPropsItem" reloads.
                if (id == "speedupPropsItem")
                {
                    Reload();
                }
            });
		}

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("SpeedUpPropsUseResult", this, null);
            NotificationCenter.Default.RemoveRegister("TimeRewardGetRewardNotification", this, null);
            NotificationCenter.Default.RemoveRegister("SpeedUpEndNotification", this, null);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this, null);
        }

        private void Reload()
        {
            _hasProps = false;
            List<SpeedUpPropsData> allSpeedUp = DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverDataList();
            // Stops at the first unlocked prop with stock. An empty list leaves _hasProps false
            // and hides the red point.
            foreach (SpeedUpPropsData speedUpProp in allSpeedUp)
            {
                if (speedUpProp.Config.isUnlocked && speedUpProp.TotalCount > 0)
                {
                    _hasProps = true;
                    break;
                }
            }
            ReloadRedPoint();

            statusList.numItems = 0;
            // _hasAllSpeedUp and _speedUpProps are set before numItems because ListItemRenderer
            // reads them for each item.
            _hasAllSpeedUp = DataHandler<SpeedUpPropsDataHandler>.Instance.AllOreSpeed > 1;
            _speedUpProps = DataHandler<SpeedUpPropsDataHandler>.Instance.GetSingleOrePropDataListInEffect();
            // Example: AllOreSpeed 2 with three single-ore props gives 4 items. With AllOreSpeed 1
            // the same props give 3.
            statusList.numItems = (_hasAllSpeedUp ? 1 : 0) + _speedUpProps.Count;
        }

        private void ReloadRedPoint()
        {
            redPoint.visible = _hasProps;
        }

        private void SpeedUpPropsBtnEvent()
        {
            PopupManager.Instance.ShowWindow<SpeedUpPropsWindow>();
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            SpeedUpIconNode node = obj as SpeedUpIconNode;
            // With the all-ore icon present, indexes shift by one: index 0 renders the all-ore
            // icon and index 2 shows _speedUpProps[1]. Without it, index 2 shows _speedUpProps[2].
            if (index == 0 && _hasAllSpeedUp)
            {
                node.ReloadAll();
            }
            else
            {
                node.ReloadOre(_hasAllSpeedUp ? _speedUpProps[index - 1] : _speedUpProps[index]);
            }
        }

		public static SpeedUpPropsBtn CreateInstance()
		{
			return (SpeedUpPropsBtn)UIPackage.CreateObject("EducationUI", "SpeedUpPropsBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			speedup = (GTextField)GetChildAt(2);
			redPoint = (GImage)GetChildAt(3);
			statusList = (GList)GetChildAt(5);
		}
	}
}
