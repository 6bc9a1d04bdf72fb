/*
 * Hosts the cowboy package screen: resource counters, the package list and the embedded cowboy
 * list. Awake sets the list renderer, binds cached resource records, fills the package list and
 * hides the friendship counter unless "matesTab" is unlocked. When "inviteEntry" is unlocked the
 * package list gets one extra leading item, and the renderer shifts every later index down by one.
 * A buy-result notification opens the package window right away when the request's userData marks
 * the purchase free. Two lookup methods search the rendered list children by id.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using GameLib;
using GameHTTP;
using GameLib.NotificationCenter;

namespace CowboyPackUI
{
    public class CowboyNode : GComponent
    {
        public const string URL = "ui://gb6c1bmsdw85n";

        /// <summary>
        /// Cached by ReloadPackageList and read by ListItemRenderer; the two must agree so that
        /// item indices line up.
        /// </summary>
        private bool _isInviteUnlocked;
        private List<CowboyPackageData> _packDatas;

        public CowboyListNode cowboyListNode;
        public GButton closeButton;

        //about resource
        public GComponent goldNode;
        public GComponent dollarNode;

        //package
        public GList cowboyPackageList;
        public GTextField cardLabel;
        public GComponent friendshipNode;
        public SiphonRewardProgressNode siphonRewardNode;
        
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

        private void Awake()
        {
            cowboyPackageList.itemRenderer = ListItemRenderer;

            //ResourceNode
            ReloadResourceNode();

            //PackageList
            ReloadPackageList();

            //Friendship
            friendshipNode.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("matesTab");

            //Notifications
            NotificationCenter.Default.Register("CowboyPackageBuyResult", this, delegate (NotificationMessage msg)
            {
                // The request's userData carries the free flag; only then is the package id read
                // back from the request params, defaulting to 0.
                HTTPRequest result = msg.Source as HTTPRequest;
                bool isFree = ObjectConvert.toBool(result.userData, false);
                if (isFree)
                {
                    int id = ObjectConvert.toInt(DictionaryConvert.objectValue<string, object>(result.Params, "cowboyPackageId", null), 0);
                    OpenPackageWindow window = new OpenPackageWindow(id, 0);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            });
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("CowboyPackageBuyResult", this);
        }

        private void ReloadResourceNode()
        {
            // Each counter node receives its cached resource record, looked up by resource id.
            CommonUI.ResourceNode friendPointNode = friendshipNode as CommonUI.ResourceNode;
            friendPointNode.ResourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(5);

            CommonUI.ResourceNode goldRes = goldNode as CommonUI.ResourceNode;
            goldRes.ResourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1);

            CommonUI.ResourceNode dollarRes = dollarNode as CommonUI.ResourceNode;
            dollarRes.ResourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(2);

        }

        private void ReloadPackageList()
        {
            // Setting zero first empties the list before it is refilled.
            cowboyPackageList.numItems = 0;

            //Count
            _isInviteUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("inviteEntry");
            _packDatas = DataHandler<CowboyPackageDataHandler>.Instance.GetShowPackDatas();
            // E.g. 3 shown packages with invite unlocked give 4 list items.
            int count = _isInviteUnlocked ? _packDatas.Count + 1 : _packDatas.Count;
            cowboyPackageList.numItems = count;

        }


        private void ListItemRenderer(int index, GObject obj)
        {
            CowboyPackageBtn showNode = obj as CowboyPackageBtn;

            // With invite unlocked, item 0 shows the cached package with id 1 in free mode, and
            // items 1..n map to _packDatas[0..n-1]; e.g. index 2 renders _packDatas[1].
            if (_isInviteUnlocked && index == 0)
            {
                CowboyPackageData data = DataHandler<CowboyPackageDataHandler>.Instance.GetCacheData(1);
                showNode.Reload(data, true);
            }
            else
            {
                if (_isInviteUnlocked)
                {
                    index--;
                }

                showNode.Reload(_packDatas[index]);
            }
        }

        /// <summary>
        /// Scans the rendered buttons for the package whose Id is 2; returns null if none matches.
        /// </summary>
        public CowboyPackageBtn getJuniorPackageBtn()
        {
            foreach (GObject item in cowboyPackageList.GetChildren())
            {
                CowboyPackageBtn packageBtn = item as CowboyPackageBtn;
                if (packageBtn.cowboyPackageData.Id == 2)
                {
                    return packageBtn;
                }
            }

            return null;
        }

        /// <summary>
        /// Scans the rendered piece nodes of the embedded list; returns null when no piece has the
        /// id.
        /// </summary>
        public CommonUI.CowboyPieceNode getCowboyPieceNode(int id)
        {
            foreach (GObject item in cowboyListNode.pieceList.GetChildren())
            {
                CommonUI.CowboyPieceNode node = item as CommonUI.CowboyPieceNode;
                if (node.pieceConfigData.Id == id)
                {
                    return node;
                }
            }

            return null;
        }

        public static CowboyNode CreateInstance()
        {
            return (CowboyNode)UIPackage.CreateObject("CowboyPackUI", "CowboyNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.cowboyListNode = (CowboyListNode)GetChildAt(1);
            this.closeButton = (GButton)GetChildAt(4);
            this.goldNode = (GComponent)GetChildAt(5);
            this.dollarNode = (GComponent)GetChildAt(6);
            this.cowboyPackageList = (GList)GetChildAt(7);
            this.cardLabel = (GTextField)GetChildAt(8);
            this.friendshipNode = (GComponent)GetChildAt(9);
            this.siphonRewardNode = (SiphonRewardProgressNode)GetChildAt(10);
        }
    }
}
