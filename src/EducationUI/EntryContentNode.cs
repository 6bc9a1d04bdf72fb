/*
 * Builds the list of entry buttons shown inside EntryComboBox. reloadData turns the fixed
 * EntryUnlockList into EntryBtnData records for unlocked systems only. reloadView rebuilds the
 * GList, choosing each item's resource by system name, and fits the node's height to it. The combo
 * box reads nodeHeight for its open tween and btnList for the entry count. Systems waiting to be
 * unlocked render at scale 0 until playUnlockBtn pops them in with a scale tween and a Spine
 * effect.
 */
namespace EducationUI{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Assertions;
    using DG.Tweening;
    using FairyGUI;
    using Spine.Unity;
    using UnityEngine.Purchasing;

    /// <summary>
    /// order is the system's index in EntryUnlockList, counting locked systems too, so the values
    /// can have gaps.
    /// </summary>
    public class EntryBtnData {
        public string   systemName;
        public int      order;

        public EntryBtnData(string systemName, int order)
        {
            this.systemName = systemName;
            this.order = order;
        }
    }

    public class EntryContentNode : GComponent {
        public const string URL = "ui://i5c3g3lsmavatadio7";

        /// <summary>
        /// The order of this list sets display order and the names that ReloadBtns visits.
        /// </summary>
        private static List<string> EntryUnlockList = new List<string>
        {
            "cowboy",
            "bag",
            "challenge",
            "raidEntry",
            "dailyQuestsEntry"
        };

        /// <summary>
        /// Fitted height saved by reloadView before the combo box may force height to 0; boxShow
        /// tweens back to this value.
        /// </summary>
        public float nodeHeight;
        public float nodeWidth;
        private EntryComboBox _comboBoxNode;
        private Dictionary<string, object> _unlockDic;

        public GList list;
        public List<EntryBtnData> btnList = new List<EntryBtnData>();
        #region life cycle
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
            list.itemProvider   = ListItemProvider;
            list.itemRenderer   = ListItemRenderer;
        }

        private void OnDestroy()
        {
        }
        #endregion
        /// <summary>
        /// Example: with only cowboy and challenge unlocked, btnList becomes (cowboy, 0),
        /// (challenge, 2). The records are added in ascending order, so the sort keeps that order.
        /// </summary>
        private void reloadData()
        {
            btnList.Clear();
            int order = 0;
            foreach (string systemName in EntryUnlockList)
            {
                if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(systemName))
                {
                    btnList.Add(new EntryBtnData(systemName, order));
                }
                order ++;
            }
            btnList.Sort(delegate(EntryBtnData x, EntryBtnData y)
            {
                return x.order.CompareTo(y.order);
            });
        }

        /// <summary>
        /// Stores the combo box first, because reloadView writes to its bools. reloadUnlock relies
        /// on an earlier reload having set it.
        /// </summary>
        public void reload(EntryComboBox node)
        {
            _comboBoxNode = node;
            reloadData();
            reloadView();
        }

        /// <summary>
        /// Keeps the dictionary itself, so the combo box and this node share one object until
        /// playUnlockBtn drops it.
        /// </summary>
        public void reloadUnlock(Dictionary<string, object> unlockDic)
        {
            _unlockDic = unlockDic;
            reloadData();
            reloadView();
        }

        private void reloadView()
        {
            // Setting numItems to 0 and then to total rebuilds every item through
            // ListItemProvider, so an entry that moved position gets the right resource.
            int total = btnList.Count;
            // 重置状态
            _comboBoxNode.bools.Clear();
            // 先清空
            list.numItems = 0;
            // 然后加
            list.numItems = total;
            // 重新自适应
            list.ResizeToFit(total);
            // With no entries the node collapses to 0 rather than keeping the list's own height.
            height = (total == 0) ? 0 : list.height;
            // 排版同步
            list.y = 0;

            nodeHeight = height;
            nodeWidth = width;
            ReloadBtns();
        }

        /// <summary>
        /// Locked systems have no record in btnList, so getBtn returns null for them and they are
        /// skipped.
        /// </summary>
        private void ReloadBtns()
        {
            foreach(string name in EntryUnlockList)
            {
                IEntryButton btn = getBtn(name);
                if (!ObjectConvert.isNull(btn))
                {
                    btn.Reload(_comboBoxNode);
                }
            }
        }

        /// <summary>
        /// Only items that are GButtons get the pop-in. Setting _unlockDic to null afterwards makes
        /// later renders use full scale.
        /// </summary>
        public void playUnlockBtn()
        {
            if (DictionaryConvert.isEmpty(_unlockDic))
            {
                return;
            }
            foreach(var item in _unlockDic)
            {
                var button = getBtn(item.Key) as GButton;
                if (button != null)
                {
                    BtnAni(button);
                }
            }
            _unlockDic = null;
        }

        #region util
        /// <summary>
        /// A system's position in btnList is also its child index, because list items are created
        /// in btnList order. Returns null when the system is absent, when the child is missing, or
        /// when the child is not an IEntryButton.
        /// </summary>
        public IEntryButton getBtn(string systemName)
        {
            int index = btnList.FindIndex(delegate (EntryBtnData x) {
                return x.systemName == systemName;
            });
            if (index == IC.NotFound)
            {
                return null;
            }
            GObject[] items = list.GetChildren();
            if (index < items.Length)
            {
                return items[index] as IEntryButton;
            }
            return null;
        }
        #endregion

        #region tableView
        string ListItemProvider(int index)
        {
            var btncfg = ListConvert.objectValue<EntryBtnData>(btnList, index);
            string systemName = btncfg.systemName;
            switch(systemName)
            {
                case "cowboy":
                    return "ui://i5c3g3lso69ttadirn";
                case "bag":
                    return "ui://i5c3g3lsp9a2o";
                case "challenge":
                    return "ui://i5c3g3lsmavatadiod";
                case "raidEntry":
                    return "ui://i5c3g3lso69ttadirp";
                // dailyQuestsEntry and any other name fall through to this resource.
                default:
                    return "ui://i5c3g3lsdw85adify";
            }
        }

        void ListItemRenderer(int index, GObject obj)
        {
            var btncfg = ListConvert.objectValue<EntryBtnData>(btnList, index);
            string systemName = btncfg.systemName;
            // Systems waiting to be unlocked start at scale 0, so BtnAni can grow them from
            // nothing.
            if(!DictionaryConvert.isEmpty(_unlockDic) && _unlockDic.ContainsKey(systemName))
            {
                obj.scale = new Vector2(0, 0);
            }
            else
            {
                obj.scale = new Vector2(1, 1);
            }
        }
        #endregion

        #region aniamtion
        /// <summary>
        /// Adds a Spine effect centered on the button and plays its ui1 animation once without
        /// looping.
        /// </summary>
        private void addSaAni(GButton obj)
        {
            var sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_276", 2, null);
            ((GComponent)obj).AddChild(sa.graph);
            sa.graph.SetPivot(0.5f, 0.5f, true);
            sa.graph.xy = new Vector2(obj.actualWidth * 0.5f, obj.actualHeight * 0.5f);
            sa.setAnimationForTrack(0, "ui1", false);
        }

        /// <summary>
        /// Snaps to scale 0, grows to 1.1 over 1/6 second, adds the effect, then settles to 1 over
        /// another 1/6 second.
        /// </summary>
        private void BtnAni(GButton obj)
        {
            Sequence sequence = FairyGUIAction.CreateSequence(obj);
            sequence.Append(obj.DoTweenScale(new Vector2(0.0f, 0.0f), 0f)).Append(obj.DoTweenScale(new Vector2(1.1f, 1.1f), 0.33333333f / 2.0f)).AppendCallback(delegate() {
                addSaAni(obj);
            }).Append(obj.DoTweenScale(new Vector2(1f, 1f), 0.33333333f / 2.0f));
        }
        
        /// <summary>
        /// A pulse from 1 to 1.2 and back to 1, taking 0.2 seconds in total.
        /// </summary>
        private void ResourceAni(GObject obj)
        {
            Sequence sequence = FairyGUIAction.CreateSequence(obj);
            sequence.Append(obj.DoTweenScale((new Vector2(1f, 1f)), 0.0f)).Append(obj.DoTweenScale(new Vector2(1.2f, 1.2f), 0.1f))
                            .Append(obj.DoTweenScale(new Vector2(1f, 1f), 0.1f));
        }
        #endregion

        public static new EntryContentNode CreateInstance()
        {
            return (EntryContentNode)UIPackage.CreateObject("EducationUI", "EntryContentNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 of the component's layout is the list.
            this.list = (GList)this.GetChildAt(0);
        }
    }
}
